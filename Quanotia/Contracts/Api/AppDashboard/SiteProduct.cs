namespace Quanotia.Contracts.Api.AppDashboard
{
    /// <summary>
    /// One entry of the product picker: the site summary or a product of the site.
    /// </summary>
    public class SiteProduct
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public bool IsSelected { get; set; }
        public bool IsOnline { get; set; }
        public string InverterModel { get; set; }
        public string BatteryCapacity { get; set; }
        public string PvCapacity { get; set; }
        public string DisplayModelName { get; set; }
        public string ProductFriendlyName { get; set; }
    }
}
