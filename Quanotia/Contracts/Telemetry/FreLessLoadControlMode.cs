namespace Quanotia.Contracts.Telemetry
{
    /// <summary>
    /// Standard codes, not flags: one value picks a single load-shedding standard. 2 has no member.
    /// </summary>
    public enum FreLessLoadControlMode : ushort // Frequency load shedding mode
    {
        NoRequest = 0, // No request
        AustraliaOverfrequencyLoadSheddingUnderfrequency = 1, // Australian overfrequency load shedding + underfrequency
        /// <summary>
        /// One code covers several standards, so this value alone cannot tell which of the listed
        /// standards is active.
        /// </summary>
        VDE4105_Spain_NTS631_RD1699_VDE4110_EN50438_Poland_NC_RFG_PN_50549OverfrequencyLoadShedding = 3, // VDE4105，Spain NTS631，RD1699/VDE4110，EN50438 Poland NC，RFG，PN。，，50549 Frequency load shedding
        USARule21RequiredOverfrequencyLoadShedding = 4,       // USA Rule21 Required frequency load shedding
        BrazilOverfrequencyLoadShedding = 5,                  // Brazil frequency load shedding
        SouthAfricaOverfrequencyLoadShedding = 6,             // South Africa frequency load shedding
        USARule21Phase1OverfrequencyLoadShedding = 7,         // USA Rule21 Phase 1 frequency load shedding
        USARule21Phase3OverfrequencyLoadShedding = 8,         // USA Rule21 Phase 3 frequency load shedding
        OverfrequencyLoadSheddingDubaiStandards = 9,          // overfrequency load shedding-Dubai standards
        UKG98_G99OverfrequencyLoadShedding = 10,              // UK G98/G99 overfrequency load shedding
        Germany_BDEWOverfrequencyLoadShedding = 11,           // Germany BDEW overfrequency load shedding
        Danish_VietnameseOverfrequencyLoadShedding = 12,      // Danish Vietnamese overfrequency load shedding
        China2018OverfrequencyLoadShedding = 13,              // China 2018 overfrequency load shedding
        EN50549_C10_11_Belgium_Norway_REN342OverfrequencyLoadReductionSwedishStandards = 14,// EN50549-C10/11/Belgium, Norway, REN342 overfrequency load reduction - Swedish standards
        OverfrequencyLoadSheddingItalianStandards = 15,       // overfrequency load shedding - Italian standards
        SouthAfricaOverfrequencyUnderfrequencyControl = 16,   // South Africa overfrequency + underfrequency control
        OverfrequencyLoadSheddingFrenchStandards = 17,        // overfrequency load shedding - French standards
        OverfrequencyLoadSheddingAustrianStandards = 18,      // overfrequency load shedding - Austrian standards
        OverfrequencyLoadSheddingHawaiianStandards = 19,      // Overfrequency load shedding - Hawaiian standards
        /// <summary>
        /// The highest defined code is 20; other values show as plain numbers.
        /// </summary>
        AustraliaFCASRequested = 20 // Australia FCAS requested
    }
}
