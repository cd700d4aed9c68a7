/*
 * Data-transfer shapes for relay settings: three relay descriptions and the schedule entry they
 * all carry as a sequence. RelayDto is filled through its setters, while SmartRelayDto and
 * RelayScheduleDto take every value in a constructor and UnifiedRelayDto exposes get-only
 * properties set once there. Relay numbering is zero-based in two classes and one-based in
 * UnifiedRelayDto. Nothing here converts between these shapes or validates values.
 */
using System;
using System.Collections.Generic;
using Quanotia.Contracts.DeviceSettings;

namespace Quanotia.Contracts.Api.Settings.Builders
{
	public class RelayDto
	{
		/// <summary>
		/// OBSOLETE - Shouldn't be used, it is here for back-compatibility purpose ONLY
		/// </summary>
		[Obsolete]
		public string ObsoleteId { get; set; }
		public int RelayNumber0Based { get; set; }
		public string RelayName { get; set; }
		public RelayMode Mode { get; set; }
		public IEnumerable<RelayScheduleDto> Schedules { get; set; }
		public bool Installed { get; set; }
		/// <summary>
		/// Nullable, so null stays distinct from false for BaseState and Override.
		/// </summary>
		public bool? BaseState { get; set; }
		public bool? Override { get; set; }
	}

	public class SmartRelayDto
	{
		public string RelayName { get; set; }
		public RelayMode Mode { get; set; }
		public IEnumerable<RelayScheduleDto> Schedules { get; set; }
		public bool Installed { get; set; }

		public bool IsSmartRelayEnabled { get; set; }
		public int? NominatedRelay0Based { get; set; }
		public bool NominatedRelayStartsFromTwo { get; set; }
		public bool IsNormallyOpen { get; set; }

		/// <summary>
		/// Each argument is stored as given with no checks, so a null nominatedRelay stays null in
		/// NominatedRelay0Based.
		/// </summary>
		public SmartRelayDto(string relayName, RelayMode mode, IEnumerable<RelayScheduleDto> schedules, bool installed, bool isSmartRelayEnabled, int? nominatedRelay, bool nominatedRelayStartsFromTwo, bool isNormallyOpen)
		{
			RelayName = relayName;
			Mode = mode;
			Schedules = schedules;
			Installed = installed;
			IsSmartRelayEnabled = isSmartRelayEnabled;
			NominatedRelay0Based = nominatedRelay;
			NominatedRelayStartsFromTwo = nominatedRelayStartsFromTwo;
			IsNormallyOpen = isNormallyOpen;
		}
	}

	public class UnifiedRelayDto
	{
		/// <summary>
		/// The get-only properties are assigned only here, so an instance cannot change after
		/// construction.
		/// </summary>
		public UnifiedRelayDto(
			int relayNumber1Based,
			string relayName,
			RelayMode mode,
			IEnumerable<RelayScheduleDto> schedules,
			bool installed,
			bool normallyOpen,
			bool isSmartEnabled)
		{
			RelayNumber1Based = relayNumber1Based;
			RelayName = relayName;
			Mode = mode;
			// Only the reference to the sequence is kept, so later changes to a mutable collection
			// passed in show through Schedules.
			Schedules = schedules;
			Installed = installed;
			NormallyOpen = normallyOpen;
			IsSmartEnabled = isSmartEnabled;
		}

		public int RelayNumber1Based { get; }
		public string RelayName { get; }
		public RelayMode Mode { get; }
		public IEnumerable<RelayScheduleDto> Schedules { get; }
		public bool Installed { get; }
		public bool NormallyOpen { get; }
		public bool IsSmartEnabled { get; }
	}

	public class RelayScheduleDto
	{
		public string Id { get; set; }
		public ScheduleDays? DaysOfWeekActive { get; set; }
		public DateTime? StartUtc { get; set; }
		public DateTime? EndUtc { get; set; }
		public TimeSpan? StartDaily { get; set; }
		public TimeSpan? DurationDaily { get; set; }

		/// <summary>
		/// Every value is nullable and stored unchecked, so no rule ties StartUtc to EndUtc or
		/// requires a positive DurationDaily.
		/// </summary>
		public RelayScheduleDto(string id, ScheduleDays? daysOfWeekActive, DateTime? startUtc, DateTime? endUtc, TimeSpan? startDaily, TimeSpan? durationDaily)
		{
			Id = id;
			DaysOfWeekActive = daysOfWeekActive;
			StartUtc = startUtc;
			EndUtc = endUtc;
			StartDaily = startDaily;
			DurationDaily = durationDaily;
		}
	}
}
