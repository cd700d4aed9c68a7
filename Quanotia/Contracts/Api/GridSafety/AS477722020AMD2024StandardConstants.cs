/*
 * Pairs a configuration key, named for a yyyy-MM-dd active-as-of date, with a fixed default
 * mandated LocalDate.
 */
using NodaTime;

namespace Quanotia.Contracts.Api.GridSafety
{
	public static class AS477722020AMD2024StandardConstants
	{
		public const string AS477722020AMD2024OptionsActiveAsOfDateyyyyMMdd = "AS477722020AMD2024Options.ActiveAsOfDateyyyy-MM-dd";
		public static readonly LocalDate DefaultAS477722020AMD2024MandatedDate =
			new LocalDate(2025, 8, 23); // 2025-08-23
	}
}
