/*
 * Constant package family name strings for the product's app packages.
 */
namespace Quanotia
{
    public static class PackageInformation
    {
        /// <summary>
        /// These are compile-time constants, so any code using them embeds the values at build
        /// time.
        /// </summary>
        public const string Ross1And2PackageFamilyName = "QuanotiaTechnologies.ROSS_3ym0hckg60t6j";
        public const string Ross2PackageFamilyNameV1 = "QuanotiaTechnologies.ROSS_00xfq0dct0ttr";
        public const string Watchdog18PackageFamilyName = "Quanotia.Watchdog_twdrxseeygaem";
        public const string Watchdog20AndAbovePackageFamilyName = "QuanotiaTechnologies.Watchdog_00xfq0dct0ttr";
        public const string WindStdAppPackageFamilyName = "IoTUAPOOBE_cw5n1h2txyewy";
    }
}
