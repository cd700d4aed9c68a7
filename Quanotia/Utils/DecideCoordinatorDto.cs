using System;

namespace Quanotia.Utils
{
    /// <summary>
    /// One device of a site as SiteCoordinatorHelper.DecideCoordinator weighs it.
    /// </summary>
    public class DecideCoordinatorDto
    {
        public string RossSerialNumber { get; set; }
        public bool IsConnected { get; set; }
        public Version RossVersion { get; set; }
        public string Model { get; set; }
        public DateTime ManufactureDate { get; set; }
        public int ManufactureSerialNumber { get; set; }
        public string SiteRole { get; set; }
        public bool IsGridTie { get; set; }
    }
}
