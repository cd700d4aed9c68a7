/*
 * Central table of Bluetooth LE identifiers: GUIDs for the GATT services a device may expose and
 * for the characteristics inside them, plus a reverse map from characteristic GUID to its field
 * name. Callers pick the service through GetServiceId and address reads or writes by the
 * characteristic fields, while Map turns a GUID back into a readable name. Everything is static
 * and set once by the type initializer, so the values are shared and fixed for the life of the
 * process.
 */
using System;
using System.Collections.Generic;

namespace Quanotia.Contracts.Bluetooth
{
	public static class BleCatalogue
	{
		/// <summary>
		/// Static readonly fields are initialised in text order, which lets Map below read GUID
		/// fields that are already set; moving Map above them would leave its keys as unassigned
		/// defaults that collide as duplicates.
		/// </summary>
		public static class ConfigurationService
		{
			/// <summary>
			/// Service GUID returned by GetServiceId for installations that are not online-API
			/// ones.
			/// </summary>
			public static readonly Guid Id  = Guid.Parse("f3c9b733-e512-4590-ba98-6b7d4d27e966");
			/// <summary>
			/// Guid.Parse ignores letter case, so upper-case strings like this one equal the same
			/// value written in lower case.
			/// </summary>
			public static readonly Guid RossOneServiceId  = Guid.Parse("3B8D9532-ABD4-4F22-B1A5-717589EE84CB");
			/// <summary>
			/// Has the Bluetooth base-UUID shape, 0000xxxx-0000-1000-8000-00805F9B34FB, used for
			/// 16-bit short UUIDs.
			/// </summary>
			public static readonly Guid SmartInverterAdvertServiceId  = Guid.Parse("0000F3C9-0000-1000-8000-00805F9B34FB");
			public static readonly Guid EmsInverterServiceId  = Guid.Parse("30140356-fd95-40c7-8f6c-c257612e0ce9");
			/// <summary>
			/// Every field from here down is also a key in Map; the four service GUIDs above are
			/// not, so Map lookups for them miss.
			/// </summary>
			public static readonly Guid ProtocolVersionId  = Guid.Parse("951A87A5-5DE0-4A06-B846-871B0C0CCAEF");
			public static readonly Guid RossVersionId  = Guid.Parse("0E531536-1FA2-4867-AD78-DFD4949731DF");
			public static readonly Guid NetworkStatus = Guid.Parse("31c2faa2-674d-427d-babf-fc16ed17f8e7");
			public static readonly Guid Ssid = Guid.Parse("24b76875-d362-417f-9909-ffd09f51398b");
			public static readonly Guid WifiScanAndRead = Guid.Parse("e47bed2e-b0b9-4163-a6b3-1c8d57668504");
			public static readonly Guid WifiPassword = Guid.Parse("69e51ee8-c3d6-431e-8d2d-65ccc1b5fcf7");
			public static readonly Guid BatteryDetection = Guid.Parse("3f738985-d09f-459e-9bc0-b152fea36b0f");
			public static readonly Guid SerialNumber = Guid.Parse("c6a1802b-8a77-4675-968b-0934c131872b");
			public static readonly Guid DeviceId = Guid.Parse("9f98c655-53b5-4ffb-9336-b737af9f08f0");
			public static readonly Guid MinimalSystemStatus = Guid.Parse("73f84d29-af7b-4376-9fee-654f614676ba");
			public static readonly Guid LimitExportPower  = Guid.Parse("e72abb80-edbb-4b37-ad40-0f7cc227f866");
			public static readonly Guid GoodWeLimitExportPower = Guid.Parse("28e4acca-22e0-4859-ba92-0b8c70916e9e");
			public static readonly Guid Shading = Guid.Parse("50353c85-26f4-48fc-b9bb-2f6cf2f84ca8");
			public static readonly Guid SafetyCountry = Guid.Parse("1e5c78bf-64b3-40a8-ae13-54f3fb52cc8a");
			public static readonly Guid OSVersion = Guid.Parse("747a7b87-aaca-409d-97db-6ad58b05119b");
			public static readonly Guid FirmwareVersion  = Guid.Parse("75303754-f67c-4613-a458-c2cbcb334466");
			public static readonly Guid InverterModel  = Guid.Parse("22e3b9ed-3a7e-44d4-a9c5-56337b0808f8");
			public static readonly Guid GridStatus  = Guid.Parse("c34724ee-8632-40dd-945e-83beb03e72a7\n");
			public static readonly Guid PowerFactor  = Guid.Parse("88152d1f-847d-4449-9719-7e02963407e8");
			public static readonly Guid Capabilities  = Guid.Parse("49a1e141-007b-412e-9900-05deb4ba91ca");
			public static readonly Guid SolarStatus  = Guid.Parse("97a2f791-a4cf-460a-88b8-f70937838c14");
			public static readonly Guid BatteryStatus  = Guid.Parse("10d9e40b-7329-4b65-b0c4-a768df4d2e42");
			public static readonly Guid PhaseStatus = Guid.Parse("a6a006ff-94b6-45d7-b707-4ec412d65c2f");
			public static readonly Guid InverterStatus  = Guid.Parse("fc1f1441-65fd-4195-abbe-57de55de1a0a");
			public static readonly Guid InverterCommsStatus = Guid.Parse("b12bc1e8-9a1a-4e4b-a198-44121bd5df3c");
			public static readonly Guid GeneralErrorCodes  = Guid.Parse("188c3760-3a0c-4835-9b44-6a3ef4688a49");
			public static readonly Guid BandHMeterCheckFlag = Guid.Parse("c0f6bd77-6708-4b49-bad6-615d5bfe8773");
			public static readonly Guid BandProvider = Guid.Parse("2e2f8fad-0414-4bb8-b2a6-d279c3061891");
			public static readonly Guid BandList = Guid.Parse("e9688ee8-9293-428d-82b4-c2c3593edbc1");
			public static readonly Guid RelaySettings = Guid.Parse("7105d1d2-35c2-490b-adaf-2d509bf0b73c");
			public static readonly Guid ScheduleSettings = Guid.Parse("328d0f04-9df3-4b8e-8979-9c232b4cbbfa");
			public static readonly Guid ManagedSettings = Guid.Parse("9aeabf6d-7600-4520-8bc7-ddae01411c59");
			public static readonly Guid ArbitraryRead = Guid.Parse("9db4dbb0-7890-49ce-b282-59aff5270267");
			public static readonly Guid AcCoupledMode  = Guid.Parse("f5d7d9f1-3cdf-4e99-ba45-0905fa460508");
			public static readonly Guid WorkMode  = Guid.Parse("3b96b8d0-f7b3-46ad-b869-a4e26071045f");
			public static readonly Guid FrameProvider = Guid.Parse("0b5b7b01-369d-4df7-a210-c7978c774271");
			public static readonly Guid MeterTestStatus = Guid.Parse("c878dd47-9873-435f-b985-511fdf840b08");
			public static readonly Guid CancelMeterTest = Guid.Parse("f4b19769-2b12-4664-b58d-efc13bf24936");

			/// <summary>
			/// True yields EmsInverterServiceId and false yields Id; RossOneServiceId and
			/// SmartInverterAdvertServiceId are never returned here.
			/// </summary>
			public static Guid GetServiceId(bool isOnlineApiInstallation) => isOnlineApiInstallation ? EmsInverterServiceId : Id;

			/// <summary>
			/// Entries are built with nameof, so renaming a field renames its entry. The collection
			/// initializer calls Add, so two fields sharing a GUID would throw during type
			/// initialization and make every member of the class unusable. The indexer throws
			/// KeyNotFoundException for a GUID outside the 38 entries.
			/// </summary>
			public static readonly IDictionary<Guid, string> Map = new Dictionary<Guid, string>
				{
					{ CancelMeterTest, nameof(CancelMeterTest) },
					{ WorkMode, nameof(WorkMode) },
					{ FrameProvider, nameof(FrameProvider) },
					{ AcCoupledMode, nameof(AcCoupledMode) },
					{ RelaySettings, nameof(RelaySettings) },
					{ ScheduleSettings, nameof(ScheduleSettings) },
					{ ManagedSettings, nameof(ManagedSettings) },
					{ ArbitraryRead, nameof(ArbitraryRead) },
					{ BandList, nameof(BandList) },
					{ BandProvider, nameof(BandProvider) },
					{ GeneralErrorCodes, nameof(GeneralErrorCodes) },
					{ InverterCommsStatus, nameof(InverterCommsStatus) },
					{ PhaseStatus, nameof(PhaseStatus) },
					{ PowerFactor, nameof(PowerFactor) },
					{ SafetyCountry, nameof(SafetyCountry) },
					{ NetworkStatus, nameof(NetworkStatus) },
					{ Shading, nameof(Shading) },
					{ LimitExportPower, nameof(LimitExportPower) },
					{ WifiPassword, nameof(WifiPassword) },
					{ WifiScanAndRead, nameof(WifiScanAndRead) },
					{ Ssid, nameof(Ssid) },
					{ MinimalSystemStatus, nameof(MinimalSystemStatus) },
					{ SerialNumber, nameof(SerialNumber) },
					{ DeviceId, nameof(DeviceId) },
					{ RossVersionId, nameof(RossVersionId) },
					{ ProtocolVersionId, nameof(ProtocolVersionId) },
					{ OSVersion, nameof(OSVersion) },
					{ FirmwareVersion, nameof(FirmwareVersion) },
					{ InverterModel, nameof(InverterModel) },
					{ GridStatus, nameof(GridStatus) },
					{ SolarStatus, nameof(SolarStatus) },
					{ InverterStatus, nameof(InverterStatus) },
					{ BatteryStatus, nameof(BatteryStatus) },
					{ BatteryDetection, nameof(BatteryDetection) },
					{ Capabilities, nameof(Capabilities) },
					{ BandHMeterCheckFlag, nameof(BandHMeterCheckFlag) },
					{ MeterTestStatus, nameof(MeterTestStatus) },
					{ GoodWeLimitExportPower, nameof(GoodWeLimitExportPower) }
				};
		}
	}
}
