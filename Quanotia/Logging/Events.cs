/*
 * Defines a static catalogue of named, numbered logging event identifiers, so that log calls can
 * tag entries with a fixed EventId instead of building one inline. Each field pairs an integer Id
 * with a Name from nameof, so the logged name is always the field's own identifier. Entries are
 * grouped into numeric bands by feature: analytics, NMI variants, operating envelopes,
 * serial-number variants, configuration, the 2_19 and 2_21 suffixed sets, relays and
 * subscriptions. The class holds no mutable state; each value is set once when the type is
 * initialized, and no field depends on another.
 */
using Microsoft.Extensions.Logging;

namespace Quanotia.Logging
{
    /// <summary>
    /// The class is static, so it cannot be instantiated. The fields are static readonly rather
    /// than const because C# does not allow a struct such as EventId as a constant. A value is
    /// passed as the eventId argument of ILogger calls, for example
    /// logger.LogInformation(Events.GetSites, ...). Unknown takes Id 0 with the literal name
    /// "Unknown"; a default EventId also has Id 0, but its Name is null.
    /// </summary>
    public static class Events
    {
        // Analytics
        public static readonly EventId SandboxGetForEach = new EventId(202, nameof(SandboxGetForEach));
        /// <summary>
        /// Because every Name comes from nameof, renaming a field here changes the name written to
        /// logs while its number stays the same. Queries or dashboards keyed on the name would then
        /// stop matching, while queries keyed on the number would not be affected.
        /// </summary>
        public static readonly EventId RegisterInverter = new EventId(203, nameof(RegisterInverter));
        public static readonly EventId GetEnergyData = new EventId(204, nameof(GetEnergyData));
        public static readonly EventId GetSystemStatusLegacy = new EventId(205, nameof(GetSystemStatusLegacy));
        /// <summary>
        /// The numbers in this first block run consecutively in declaration order, from 202 for
        /// SandboxGetForEach to 224 for DeleteSchedule.
        /// </summary>
        public static readonly EventId Alive = new EventId(206, nameof(Alive));
        public static readonly EventId GetEnergyDataBySerialNumber = new EventId(207, nameof(GetEnergyDataBySerialNumber));
        public static readonly EventId GetSites = new EventId(208, nameof(GetSites));
        public static readonly EventId CreateInverter = new EventId(209, nameof(CreateInverter));
        public static readonly EventId GetSitesWithLayout = new EventId(210, nameof(GetSitesWithLayout));
        public static readonly EventId GetToken = new EventId(211, nameof(GetToken));
        public static readonly EventId GetIdBySerialNumber = new EventId(212, nameof(GetIdBySerialNumber));
        /// <summary>
        /// The Ensure form has its own Id, 213, so a log filter can tell it apart from the plain
        /// GetIdBySerialNumber at 212.
        /// </summary>
        public static readonly EventId GetIdBySerialNumberEnsure = new EventId(213, nameof(GetIdBySerialNumberEnsure));
        /// <summary>
        /// The dynamic queries take 214 to 217 and 219 to 220, with GetEnergyDataFull placed
        /// between them at 218. Numbers follow declaration order, not the name pattern.
        /// </summary>
        public static readonly EventId GetEnergyDataDynamic = new EventId(214, nameof(GetEnergyDataDynamic));
        public static readonly EventId GetEnergyDataDynamicAt = new EventId(215, nameof(GetEnergyDataDynamicAt));
        public static readonly EventId GetEnergyDataDynamicBetween = new EventId(216, nameof(GetEnergyDataDynamicBetween));
        public static readonly EventId GetEnergyDataDynamicPeriodBefore = new EventId(217, nameof(GetEnergyDataDynamicPeriodBefore));
        public static readonly EventId GetEnergyDataFull = new EventId(218, nameof(GetEnergyDataFull));
        public static readonly EventId GetEnergyDataDynamicPeriod = new EventId(219, nameof(GetEnergyDataDynamicPeriod));
        public static readonly EventId GetEnergyDataDynamicLatestBefore = new EventId(220, nameof(GetEnergyDataDynamicLatestBefore));
        /// <summary>
        /// The schedule entries take 221 to 224, one each for create, info, list-by-site and
        /// delete.
        /// </summary>
        public static readonly EventId CreateSchedule = new EventId(221, nameof(CreateSchedule));
        public static readonly EventId GetScheduleInfo = new EventId(222, nameof(GetScheduleInfo));
        public static readonly EventId GetSchedulesForSite = new EventId(223, nameof(GetSchedulesForSite));
        public static readonly EventId DeleteSchedule = new EventId(224, nameof(DeleteSchedule));

        // Rate limiting events
        public static readonly EventId GetIpRateLimitOptions = new EventId(225, nameof(GetIpRateLimitOptions));

        // Additional Quanotia Events
        public static readonly EventId GetSchedulesForSn = new EventId(226, nameof(GetSchedulesForSn));

        // General
        public static readonly EventId Unknown = new EventId(0, "Unknown");

        // Analytics NMIs
        public static readonly EventId GetEnergyDataByNmi = new EventId(231, nameof(GetEnergyDataByNmi));
        /// <summary>
        /// The NMI entries start at 231 with GetEnergyDataByNmi. Most of them mirror an analytics
        /// name with a ByNmi suffix.
        /// </summary>
        public static readonly EventId GetDynamicByNmi = new EventId(232, nameof(GetDynamicByNmi));
        public static readonly EventId GetEnergyDataDynamicByNmi = new EventId(233, nameof(GetEnergyDataDynamicByNmi));
        public static readonly EventId GetEnergyDataDynamicAtByNmi = new EventId(234, nameof(GetEnergyDataDynamicAtByNmi));
        public static readonly EventId GetEnergyDataDynamicLatestBeforeByNmi = new EventId(235, nameof(GetEnergyDataDynamicLatestBeforeByNmi));
        public static readonly EventId GetEnergyDataDynamicPeriodByNmi = new EventId(236, nameof(GetEnergyDataDynamicPeriodByNmi));
        public static readonly EventId GetEnergyDataDynamicBetweenByNmi = new EventId(237, nameof(GetEnergyDataDynamicBetweenByNmi));
        public static readonly EventId GetEnergyDataFullByNmi = new EventId(238, nameof(GetEnergyDataFullByNmi));
        public static readonly EventId GetSchedulesForSiteByNmi = new EventId(239, nameof(GetSchedulesForSiteByNmi));
        public static readonly EventId GetScheduleInfoByNmi = new EventId(240, nameof(GetScheduleInfoByNmi));
        public static readonly EventId DeleteScheduleByNmi = new EventId(241, nameof(DeleteScheduleByNmi));
        /// <summary>
        /// GetIdByNmi, at 242, is the NMI counterpart of GetIdBySerialNumber at 212.
        /// </summary>
        public static readonly EventId GetIdByNmi = new EventId(242, nameof(GetIdByNmi));
        public static readonly EventId CreateScheduleByNmi = new EventId(243, nameof(CreateScheduleByNmi));
        /// <summary>
        /// GetEnergyDataDynamicMultiple has no entry in the 202–226 block; it is numbered 244 here
        /// among the NMI entries.
        /// </summary>
        public static readonly EventId GetEnergyDataDynamicMultiple = new EventId(244, nameof(GetEnergyDataDynamicMultiple));
        public static readonly EventId GetEnergyDataDynamicMultipleByNmi = new EventId(244, nameof(GetEnergyDataDynamicMultipleByNmi));
        
        // OperatingEnvelopes
        public static readonly EventId CreateOperatingEnvelopeBySiteId = new EventId(250, nameof(CreateOperatingEnvelopeBySiteId));
        /// <summary>
        /// Operating envelope entries span 250 to 264 and are keyed by site id, NMI, group, event
        /// id or user.
        /// </summary>
        public static readonly EventId CreateOperatingEnvelopeByNmi = new EventId(251, nameof(CreateOperatingEnvelopeByNmi));
        public static readonly EventId CreateOperatingEnvelopeByGroup = new EventId(253, nameof(CreateOperatingEnvelopeByGroup));
        /// <summary>
        /// Here "EventId" is only a word inside the field name. The logged Name is the whole string
        /// "DeleteOperatingEnvelopeForEventId", and it has no tie to the EventId type.
        /// </summary>
        public static readonly EventId DeleteOperatingEnvelopeForEventId = new EventId(254, nameof(DeleteOperatingEnvelopeForEventId));
        public static readonly EventId DeleteOperatingEnvelopeForUser = new EventId(255, nameof(DeleteOperatingEnvelopeForUser));
        public static readonly EventId GetOperatingEnvelopesForSiteId = new EventId(256, nameof(GetOperatingEnvelopesForSiteId));
        public static readonly EventId GetOperatingEnvelopesForNmi = new EventId(257, nameof(GetOperatingEnvelopesForNmi));
        public static readonly EventId GetOperatingEnvelopeForGroup = new EventId(258, nameof(GetOperatingEnvelopeForGroup));
        public static readonly EventId GetOperatingEnvelopeForEventId = new EventId(259, nameof(GetOperatingEnvelopeForEventId));
        /// <summary>
        /// The Multiple create variants, 261 and 262, are logged separately from the single create
        /// entries at 250 and 251.
        /// </summary>
        public static readonly EventId CreateOperatingEnvelopeMultipleByNmi = new EventId(261, nameof(CreateOperatingEnvelopeMultipleByNmi));
        public static readonly EventId CreateOperatingEnvelopeMultipleBySiteId = new EventId(262, nameof(CreateOperatingEnvelopeMultipleBySiteId));
        /// <summary>
        /// Requesting and fetching a report are two distinct events, 263 and 264.
        /// </summary>
        public static readonly EventId RequestOperatingEnvelopeReport = new EventId(263, nameof(RequestOperatingEnvelopeReport));
        public static readonly EventId GetOperatingEnvelopeReport = new EventId(264, nameof(GetOperatingEnvelopeReport));

        // Analytics by Serial Number (SN)
        public static readonly EventId GetEnergyDataDynamicForSn = new EventId(270, nameof(GetEnergyDataDynamicForSn));
        /// <summary>
        /// The serial-number forms of the dynamic queries take 270 to 275, and each name ends in
        /// ForSn.
        /// </summary>
        public static readonly EventId GetEnergyDataDynamicMultipleForSn = new EventId(271, nameof(GetEnergyDataDynamicMultipleForSn));
        public static readonly EventId GetEnergyDataDynamicAtForSn = new EventId(272, nameof(GetEnergyDataDynamicAtForSn));
        public static readonly EventId GetEnergyDataDynamicLatestBeforeForSn = new EventId(273, nameof(GetEnergyDataDynamicLatestBeforeForSn));
        public static readonly EventId GetEnergyDataDynamicPeriodForSn = new EventId(274, nameof(GetEnergyDataDynamicPeriodForSn));
        public static readonly EventId GetEnergyDataDynamicBetweenForSn = new EventId(275, nameof(GetEnergyDataDynamicBetweenForSn));

        /// <summary>
        /// At 276, this entry follows directly after the ForSn block, but it uses the
        /// BySerialNumber suffix instead.
        /// </summary>
        public static readonly EventId GetStaticEnergyDataBySerialNumber = new EventId(276, nameof(GetStaticEnergyDataBySerialNumber));

        /// <summary>
        /// The configuration lookups take 277 to 279, in the order plain, by NMI, by serial number.
        /// </summary>
        public static readonly EventId GetConfiguration = new EventId(277, nameof(GetConfiguration));
        public static readonly EventId GetConfigurationByNmi = new EventId(278, nameof(GetConfigurationByNmi));
        public static readonly EventId GetConfigurationBySerialNumber = new EventId(279, nameof(GetConfigurationBySerialNumber));

        // Versioned
        public static readonly EventId GetConfigurationMultiple = new EventId(280, nameof(GetConfigurationMultiple));
        /// <summary>
        /// The Multiple configuration set, 280 to 282, keeps the same plain, NMI, serial-number
        /// order as 277 to 279.
        /// </summary>
        public static readonly EventId GetConfigurationByNmiMultiple = new EventId(281, nameof(GetConfigurationByNmiMultiple));
        public static readonly EventId GetConfigurationBySerialNumberMultiple = new EventId(282, nameof(GetConfigurationBySerialNumberMultiple));

        // Analytics 2.19
        public static readonly EventId GetEnergyDataDynamic2_19 = new EventId(283, nameof(GetEnergyDataDynamic2_19));
        /// <summary>
        /// The 2_19 set holds 23 entries, from 283 to 305. Each repeats an earlier name with the
        /// suffix added, and nameof keeps that suffix. Logs therefore tell the sets apart by name
        /// as well as by number: GetEnergyDataFull is 218, while GetEnergyDataFull2_19 is 287.
        /// </summary>
        public static readonly EventId GetEnergyDataDynamicAt2_19 = new EventId(284, nameof(GetEnergyDataDynamicAt2_19));
        public static readonly EventId GetEnergyDataDynamicBetween2_19 = new EventId(285, nameof(GetEnergyDataDynamicBetween2_19));
        public static readonly EventId GetEnergyDataDynamicPeriodBefore2_19 = new EventId(286, nameof(GetEnergyDataDynamicPeriodBefore2_19));
        public static readonly EventId GetEnergyDataFull2_19 = new EventId(287, nameof(GetEnergyDataFull2_19));
        public static readonly EventId GetEnergyDataDynamicPeriod2_19 = new EventId(288, nameof(GetEnergyDataDynamicPeriod2_19));
        public static readonly EventId GetEnergyDataDynamicLatestBefore2_19 = new EventId(289, nameof(GetEnergyDataDynamicLatestBefore2_19));
        /// <summary>
        /// From 290 the 2_19 names switch to the NMI forms. The Multiple pair takes 298 and 299.
        /// </summary>
        public static readonly EventId GetEnergyDataByNmi2_19 = new EventId(290, nameof(GetEnergyDataByNmi2_19));
        public static readonly EventId GetDynamicByNmi2_19 = new EventId(291, nameof(GetDynamicByNmi2_19));
        public static readonly EventId GetEnergyDataDynamicByNmi2_19 = new EventId(292, nameof(GetEnergyDataDynamicByNmi2_19));
        public static readonly EventId GetEnergyDataDynamicAtByNmi2_19 = new EventId(293, nameof(GetEnergyDataDynamicAtByNmi2_19));
        public static readonly EventId GetEnergyDataDynamicLatestBeforeByNmi2_19 = new EventId(294, nameof(GetEnergyDataDynamicLatestBeforeByNmi2_19));
        public static readonly EventId GetEnergyDataDynamicPeriodByNmi2_19 = new EventId(295, nameof(GetEnergyDataDynamicPeriodByNmi2_19));
        public static readonly EventId GetEnergyDataDynamicBetweenByNmi2_19 = new EventId(296, nameof(GetEnergyDataDynamicBetweenByNmi2_19));
        public static readonly EventId GetEnergyDataFullByNmi2_19 = new EventId(297, nameof(GetEnergyDataFullByNmi2_19));
        public static readonly EventId GetEnergyDataDynamicMultiple2_19 = new EventId(298, nameof(GetEnergyDataDynamicMultiple2_19));
        public static readonly EventId GetEnergyDataDynamicMultipleByNmi2_19 = new EventId(299, nameof(GetEnergyDataDynamicMultipleByNmi2_19));
        /// <summary>
        /// The ForSn entries in this set, 300 to 305, follow the same order as 270 to 275.
        /// </summary>
        public static readonly EventId GetEnergyDataDynamicForSn2_19 = new EventId(300, nameof(GetEnergyDataDynamicForSn2_19));
        public static readonly EventId GetEnergyDataDynamicMultipleForSn2_19 = new EventId(301, nameof(GetEnergyDataDynamicMultipleForSn2_19));
        public static readonly EventId GetEnergyDataDynamicAtForSn2_19 = new EventId(302, nameof(GetEnergyDataDynamicAtForSn2_19));
        public static readonly EventId GetEnergyDataDynamicLatestBeforeForSn2_19 = new EventId(303, nameof(GetEnergyDataDynamicLatestBeforeForSn2_19));
        public static readonly EventId GetEnergyDataDynamicPeriodForSn2_19 = new EventId(304, nameof(GetEnergyDataDynamicPeriodForSn2_19));
        public static readonly EventId GetEnergyDataDynamicBetweenForSn2_19 = new EventId(305, nameof(GetEnergyDataDynamicBetweenForSn2_19));

        // Analytics 2.21
        public static readonly EventId GetEnergyDataDynamic2_21 = new EventId(306, nameof(GetEnergyDataDynamic2_21));
        /// <summary>
        /// The 2_21 set repeats the 2_19 layout exactly, offset by 23. GetEnergyDataDynamic2_19 is
        /// 283 and GetEnergyDataDynamic2_21 is 306; likewise GetEnergyDataDynamicBetweenForSn2_19
        /// is 305 and its 2_21 form is 328.
        /// </summary>
        public static readonly EventId GetEnergyDataDynamicAt2_21 = new EventId(307, nameof(GetEnergyDataDynamicAt2_21));
        public static readonly EventId GetEnergyDataDynamicBetween2_21 = new EventId(308, nameof(GetEnergyDataDynamicBetween2_21));
        public static readonly EventId GetEnergyDataDynamicPeriodBefore2_21 = new EventId(309, nameof(GetEnergyDataDynamicPeriodBefore2_21));
        public static readonly EventId GetEnergyDataFull2_21 = new EventId(310, nameof(GetEnergyDataFull2_21));
        public static readonly EventId GetEnergyDataDynamicPeriod2_21 = new EventId(311, nameof(GetEnergyDataDynamicPeriod2_21));
        public static readonly EventId GetEnergyDataDynamicLatestBefore2_21 = new EventId(312, nameof(GetEnergyDataDynamicLatestBefore2_21));
        /// <summary>
        /// As in the 2_19 set, the NMI forms begin here, at 313, which is 290 plus 23.
        /// </summary>
        public static readonly EventId GetEnergyDataByNmi2_21 = new EventId(313, nameof(GetEnergyDataByNmi2_21));
        public static readonly EventId GetDynamicByNmi2_21 = new EventId(314, nameof(GetDynamicByNmi2_21));
        public static readonly EventId GetEnergyDataDynamicByNmi2_21 = new EventId(315, nameof(GetEnergyDataDynamicByNmi2_21));
        public static readonly EventId GetEnergyDataDynamicAtByNmi2_21 = new EventId(316, nameof(GetEnergyDataDynamicAtByNmi2_21));
        public static readonly EventId GetEnergyDataDynamicLatestBeforeByNmi2_21 = new EventId(317, nameof(GetEnergyDataDynamicLatestBeforeByNmi2_21));
        public static readonly EventId GetEnergyDataDynamicPeriodByNmi2_21 = new EventId(318, nameof(GetEnergyDataDynamicPeriodByNmi2_21));
        public static readonly EventId GetEnergyDataDynamicBetweenByNmi2_21 = new EventId(319, nameof(GetEnergyDataDynamicBetweenByNmi2_21));
        public static readonly EventId GetEnergyDataFullByNmi2_21 = new EventId(320, nameof(GetEnergyDataFullByNmi2_21));
        /// <summary>
        /// The Multiple pair in this set takes 321 and 322, matching 298 and 299 in the 2_19 set.
        /// </summary>
        public static readonly EventId GetEnergyDataDynamicMultiple2_21 = new EventId(321, nameof(GetEnergyDataDynamicMultiple2_21));
        public static readonly EventId GetEnergyDataDynamicMultipleByNmi2_21 = new EventId(322, nameof(GetEnergyDataDynamicMultipleByNmi2_21));
        public static readonly EventId GetEnergyDataDynamicForSn2_21 = new EventId(323, nameof(GetEnergyDataDynamicForSn2_21));
        public static readonly EventId GetEnergyDataDynamicMultipleForSn2_21 = new EventId(324, nameof(GetEnergyDataDynamicMultipleForSn2_21));
        public static readonly EventId GetEnergyDataDynamicAtForSn2_21 = new EventId(325, nameof(GetEnergyDataDynamicAtForSn2_21));
        public static readonly EventId GetEnergyDataDynamicLatestBeforeForSn2_21 = new EventId(326, nameof(GetEnergyDataDynamicLatestBeforeForSn2_21));
        public static readonly EventId GetEnergyDataDynamicPeriodForSn2_21 = new EventId(327, nameof(GetEnergyDataDynamicPeriodForSn2_21));
        /// <summary>
        /// This is the last 2_21 entry, at 328. The relay get and set entries take the next two
        /// numbers, 329 and 330.
        /// </summary>
        public static readonly EventId GetEnergyDataDynamicBetweenForSn2_21 = new EventId(328, nameof(GetEnergyDataDynamicBetweenForSn2_21));

        // Get relays
        public static readonly EventId GetRelaysMultiple = new EventId(329, nameof(GetRelaysMultiple));

        //Set relays
        public static readonly EventId SetRelaysMultiple = new EventId(330, nameof(SetRelaysMultiple));

        //Subscription Events

        public static readonly EventId SubscriptionOnboardSerialNumber = new EventId(331, nameof(SubscriptionOnboardSerialNumber));

        /// <summary>
        /// The subscription events run from 331 to 339. They cover three operations (onboard, get
        /// state and offboard), each for serial number, site id and NMI, in that order. Here "NMI"
        /// is written in capitals, unlike ByNmi elsewhere, and nameof keeps that casing in the
        /// logged name.
        /// </summary>
        public static readonly EventId SubscriptionOnboardSiteId = new EventId(332, nameof(SubscriptionOnboardSiteId));

        public static readonly EventId SubscriptionOnboardNMI = new EventId(333, nameof(SubscriptionOnboardNMI));

        /// <summary>
        /// The get-state entries take 334 to 336, directly after the three onboard entries.
        /// </summary>
        public static readonly EventId SubscriptionGetStateSerialNumber = new EventId(334, nameof(SubscriptionGetStateSerialNumber));

        public static readonly EventId SubscriptionGetStateSiteId = new EventId(335, nameof(SubscriptionGetStateSiteId));

        public static readonly EventId SubscriptionGetStateNMI = new EventId(336, nameof(SubscriptionGetStateNMI));

        /// <summary>
        /// The offboard entries take 337 to 339 and close the numbered range of this class.
        /// </summary>
        public static readonly EventId SubscriptionOffboardSerialNumber = new EventId(337, nameof(SubscriptionOffboardSerialNumber));

        public static readonly EventId SubscriptionOffboardSiteId = new EventId(338, nameof(SubscriptionOffboardSiteId));

        public static readonly EventId SubscriptionOffboardNMI = new EventId(339, nameof(SubscriptionOffboardNMI));
    }
}
