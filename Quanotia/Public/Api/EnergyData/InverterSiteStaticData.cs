/*
 * Describes a site's fixed details, together with the types for its location and per-phase
 * electrical readings. InverterSiteStaticData hands its id, the literal "Site" and a metadata
 * dictionary to EnergyNodeStaticData and keeps the remaining values itself. That dictionary has
 * the type InverterSiteDynamicData.GetMetadata returns. Phase is the element type of the Phases
 * list in every site reading.
 */
using System;
using System.Collections.Generic;
using Quanotia.Public.Metadata;

namespace Quanotia.Public.Api.EnergyData
{
   public class InverterSiteStaticData : EnergyNodeStaticData
   {
      /// <summary>
      /// In the parameterless form, the base is built through its own parameterless constructor.
      /// Every value keeps its default except TechnologyProvider, whose initializer runs for both
      /// constructors.
      /// </summary>
      public InverterSiteStaticData() { }
      /// <summary>
      /// Location, connection, retailer and site details are stored by reference without checks.
      /// CommissioningDate is kept as a string rather than parsed, and LatestDynamicDataUtc may be
      /// null.
      /// </summary>
      public InverterSiteStaticData(
         string id, 
         DateTime timestampUtc,
         Location location,
         RemoteAccessConnection remoteAccessConnection,
         int? approvedCapacityW,
         SolarRetailer solarRetailer,
         SiteDetails siteDetails,
         string commissioningDate,
         string nmi,
         DateTime? latestDynamicDataUtc,
         SiteStatus status,
         Dictionary<string, EnergyValueMetadata> dynamicDataMetadata
      ) : base(id, "Site", dynamicDataMetadata)
      {
         TimestampUtc = timestampUtc;
         Location = location;
         RemoteAccessConnection = remoteAccessConnection;
         ApprovedCapacityW = approvedCapacityW;
         SolarRetailer = solarRetailer;
         SiteDetails = siteDetails;
         CommissioningDate = commissioningDate;
         NMI = nmi;
         LatestDynamicDataUtc = latestDynamicDataUtc;
         Status = status;
      }
      [DER(null, NotInDER = true)]
      public DateTime TimestampUtc { get; set; }
        
      [DER("Location", DERRegisterLevel = DERRegisterLevel.No)]
      public Location Location { get; set; }

      [DER("Remote access/ connection", DERRegisterLevel = DERRegisterLevel.No)]
      public RemoteAccessConnection RemoteAccessConnection { get; set; }

      [DER("Approved capacity", DERRegisterLevel = DERRegisterLevel.Level1)]
      public int? ApprovedCapacityW { get; set; }

      [DER("Solar Retailer", DERRegisterLevel = DERRegisterLevel.Level1)]
      public SolarRetailer SolarRetailer { get; set; }

      [DER("Site details", DERRegisterLevel = DERRegisterLevel.Level1)]
      public SiteDetails SiteDetails { get; set; }

      /// <summary>
      /// This value isn't a constructor argument, so every instance starts with the same literal,
      /// and only a later set changes it.
      /// </summary>
      [DER("Technology Provider", DERRegisterLevel = DERRegisterLevel.No)]
      public string TechnologyProvider { get; set; } = "RBT";
      
      [DER("Commissioning date", DERRegisterLevel = DERRegisterLevel.Level2)]
      public string CommissioningDate { get; set; }
      public string NMI { get; set; }
      public DateTime? LatestDynamicDataUtc { get; set; }

      [MelreRa("System Status")]
      public SiteStatus Status { get; set; }
   }

   public class Location : BaseAddress
   {
      /// <summary>
      /// Address lines, suburb, state, country and post code go to members inherited from
      /// BaseAddress. Latitude and longitude are the only values this class adds, and both are
      /// required and fixed after construction.
      /// </summary>
      public Location(decimal latitude, decimal longitude, string addressLineOne, string addressLineTwo, string suburb, string state, string country, string postCode)
      {
         Latitude = latitude;
         Longitude = longitude;
         AddressLineOne = addressLineOne;
         AddressLineTwo = addressLineTwo;
         Suburb = suburb;
         State = state;
         Country = country;
         PostCode = postCode;
      }
      public decimal Latitude { get; }
      public decimal Longitude { get;}
   }

   public class Phase
   {
      /// <summary>
      /// Stores one phase's readings without checks: the power factor isn't clamped to -1..1.
      /// Exported and imported power are kept as two separate values rather than one signed figure.
      /// </summary>
      public Phase(PhaseId id, decimal? activeExportedPowerInstantaneouskW, decimal? activeImportedPowerInstantaneouskW, decimal? voltageInstantaneousV, decimal? currentInstantaneousA, decimal? powerFactorInstantaneousMinus1to1)
      {
         Id = id;
         ActiveExportedPowerInstantaneouskW = activeExportedPowerInstantaneouskW;
         ActiveImportedPowerInstantaneouskW = activeImportedPowerInstantaneouskW;
         VoltageInstantaneousV = voltageInstantaneousV;
         CurrentInstantaneousA = currentInstantaneousA;
         PowerFactorInstantaneousMinus1to1 = powerFactorInstantaneousMinus1to1;
      }

      public PhaseId Id { get; set; }
      [MelreRa("Power to Grid")]
      public decimal? ActiveExportedPowerInstantaneouskW { get; set; }
      [MelreRa("Power from Grid")]
      public decimal? ActiveImportedPowerInstantaneouskW { get; set; }
      public decimal? VoltageInstantaneousV { get; set; }
      public decimal? CurrentInstantaneousA { get; set; }
      public decimal? PowerFactorInstantaneousMinus1to1 { get; set; }
   }
}
