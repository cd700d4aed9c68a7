/*
 * Pairs the AS477722020 options key, named for a yyyy-MM-dd active-as-of date, with a fixed
 * default mandated LocalDate.
 */
using NodaTime;

namespace Quanotia.Contracts.Api.GridSafety
{
	public static class AS477722020StandardConstants
	{
		public const string AS477722020OptionsActiveAsOfDateyyyyMMdd = "AS477722020Options.ActiveAsOfDateyyyy-MM-dd";
		public static readonly LocalDate DefaultAS477722020MandatedDate =
			new LocalDate(2021, 12, 19); // 2021-12-19
	}
}
