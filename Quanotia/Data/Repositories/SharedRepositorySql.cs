/*
 * Holds the SQL used to build cleansed daily energy figures for installed products, together with
 * the daily caps it applies: 240 kWh for consumption and import, 144 kWh for export and
 * generation, and 100 kWh for battery charge and discharge. Each cap appears as both an int
 * constant and a string constant, and the SQL repeats the same numbers as literals. One public CTE
 * chain is the private Start text and End text joined by a serial-number WHERE clause. A query
 * built from Start and End needs text inserted between them and a final SELECT after End, then
 * ProductDailyCleansedEnd. ProductDailyWithoutAdjustQuery is a complete query that returns raw
 * validated days with no averaging.
 */
using System;

namespace Quanotia.Data.Repositories
{
	/// <summary>
	/// Class to contain SQL <see langword="const"/> and <see langword="static"/> values for sharing with Data.Repositories classes.
	/// </summary>
	public static class SharedRepositorySql
	{
		/// <summary>
		/// Represents a maximum expected daily consumption value (in kWh). <br />
		/// Currently 4 Land Rovers with an average maximum possible consumption of 20kWh each, then doubled for safety.
		/// </summary>
		public const int MaxExpectedDailyConsumptionKwh = 240;

		/// <summary>
		/// Represents a maximum expected daily consumption value…<br />
		/// …as a string (in kWh). <br />
		/// Currently 4 Land Rovers with an average maximum possible consumption of 20kWh each, then doubled for safety.
		/// </summary>
		public const string MaxExpectedDailyConsumptionKwhString = "240";

		/// <summary>
		/// Represents a maximum expected daily export value (in kWh). <br />
		/// A new Quanotia system can export a maximum of 6kW. Doubled then for safety.
		/// </summary>
		public const int MaxExpectedDailyExportKwh = 144;

		/// <summary>
		/// Represents a maximum expected daily export value…<br />
		/// …as a string (in kWh). <br />
		/// A new Quanotia system can export a maximum of 6kW. Doubled then for safety.
		/// </summary>
		public const string MaxExpectedDailyExportKwhString = "144";

		/// <summary>
		/// Represents a maximum expected daily import value (in kWh). <br />
		/// Four Land Rovers charge max @ 10kWh each = 40kWh capped. Ten Teslas charge max @ 10kWh each = 100kWh capped. New baseline 40x each = 240kWh + 4 other houses = 290kWh (no change).
		/// </summary>
		public const int MaxExpectedDailyImportKwh = 240;

		/// <summary>
		/// Represents a maximum expected daily import value…<br />
		/// …as a string (in kWh). <br />
		/// Four Land Rovers charge max @ 10kWh each = 40kWh capped. Ten Teslas charge max @ 10kWh each = 100kWh capped. New baseline 40x each = 240kWh + 4 other houses = 290kWh (no change).
		/// </summary>
		public const string MaxExpectedDailyImportKwhString = "240";

		/// <summary>
		/// Represents a maximum expected daily generation value (in kWh). <br />
		/// A new Quanotia system can generate a maximum of 6kW. Doubled then for safety.
		/// </summary>
		public const int MaxExpectedDailySolarGenerationKwh = 144;

		/// <summary>
		/// Represents a maximum expected daily generation value…<br />
		/// …as a string (in kWh). <br />
		/// A new Quanotia system can generate a maximum of 6kW. Doubled then for safety.
		/// </summary>
		public const string MaxExpectedDailySolarGenerationKwhString = "144";

		/// <summary>
		/// Represents a maximum expected daily battery charge value (in kWh). </br>
		/// </summary>
		public const int MaxExpectedDailyBatteryChargeKwh = 100;

		/// <summary>
		/// Represents a maximum expected daily battery charge value (in kWh). </br>
		/// as a string (in kWh).
		/// </summary>
		public const string MaxExpectedDailyBatteryChargeKwhString = "100";


		/// <summary>
		/// Represents a maximum expected daily battery discharge value (in kWh). </br>
		/// </summary>
		public const int MaxExpectedDailyBatterDischargeKwh = 100;

		/// <summary>
		/// Represents a maximum expected daily battery discharge value…<br />
		/// …as a string (in kWh).
		/// </summary>
		public const string MaxExpectedDailyBatterDischargeKwhString = "100";

		/// <summary>
		/// Query to get data for yearly energy bill.
		/// </summary>
		public const string DeviceProductDailyCleansedWiths = @"
			WITH Parameters AS (
				SELECT 
                  CASE WHEN @PublicSiteId IS NULL OR @PublicSiteId = '' THEN NULL ELSE @PublicSiteId END AS PublicSiteId
				, CASE WHEN @SerialNumber IS NULL OR @SerialNumber = '' THEN NULL ELSE @SerialNumber END AS SerialNumber
				, @EndTimeIsToday AS EndTimeIsToday
				, @LocalStartTime AS LocalStartTime
				, Convert(DATE, @LocalStartTime) AS LocalStartDate
				, DateFromParts(Year(@LocalStartTime), Month(@LocalStartTime), 1) AS LocalStartMonth
				, @LocalEndTime AS LocalEndTime
				, Convert(DATE, @LocalEndTime) AS LocalEndDate
				, DateFromParts(Year(@LocalEndTime), Month(@LocalEndTime), 1) AS LocalEndMonth
				-- Make sure someone hasn't tried to supply both a PublicSiteId and SerialNumber. --
				WHERE (CASE WHEN @PublicSiteId IS NULL OR @PublicSiteId = '' THEN NULL ELSE @PublicSiteId END) IS NULL
				OR (CASE WHEN @SerialNumber IS NULL OR @SerialNumber = '' THEN NULL ELSE @SerialNumber END) IS NULL
			)
            -- CTE by Jordan from https://stackoverflow.com/questions/17529860/how-to-list-all-dates-between-two-dates
            , AllDaysLocal AS (  -- plus 'OPTION (MAXRECURSION 0)' at the end of the query
	            SELECT @LocalStartTime AS [Date], 1 AS [level]
	            UNION ALL
	            SELECT   DATEADD(DAY, 1, [Date]), [level] + 1
	            FROM     AllDaysLocal
				CROSS APPLY Parameters
	            WHERE    [Date] < Parameters.LocalEndTime
            ) 
            , LocalDaysWithCache AS ( 
	            SELECT 
				sit.SystemId AS PublicSiteId
				, ins.QuanotiaProductSn AS SerialNumber
				, ins.Id As InstallationId
				, DateFromParts(Year(AllDaysLocal.[Date]), Month(AllDaysLocal.[Date]), 1) AS 'Month'
	            , Convert(DATE, AllDaysLocal.[Date]) AS 'Day'
	            , AllDaysLocal.[Date] AS 'Date'
	            -- https://devops.example/_workitems/edit/52869
	            -- If any day in the past is outside of the safe bounds, specified in AC, or is null 
	            -- then it is given the average for that month 
	            -- and the monthly data is marked isAccurate: false
                --
                -- Maxes for consumption, export, import and generation are in stories #53060, #53075, #53070; 

                -- Null out ProductDailyCaches values that exceed expected maximums, are below zero, or are zero but after system went offline. For now (see averages below). --
	            , CASE WHEN pdc.TotalConsumption > 240 THEN NULL
                       ELSE CASE WHEN pdc.TotalConsumption < 0 THEN NULL
					             ELSE CASE WHEN pdc.TotalConsumption = 0
                                                AND (pro.LastSystemStatusReceived IS NULL
                                                     OR (pdc.[Time] AT TIME ZONE adr.TimeZoneId) > (DateAdd(MINUTE, 10, pro.LastSystemStatusReceived) AT TIME ZONE 'UTC'))
                                           THEN NULL
					                       ELSE pdc.TotalConsumption
									  END
							END
			      END AS ValidatedConsumptionkWh
	            , CASE WHEN pdc.TotalExport > 144 THEN NULL
				       ELSE CASE WHEN pdc.TotalExport < 0 THEN NULL
					             ELSE CASE WHEN pdc.TotalExport = 0
                                                AND (pro.LastSystemStatusReceived IS NULL
                                                     OR (pdc.[Time] AT TIME ZONE adr.TimeZoneId) > (DateAdd(MINUTE, 10, pro.LastSystemStatusReceived) AT TIME ZONE 'UTC'))
                                           THEN NULL
					                       ELSE pdc.TotalExport
									  END
							END
			      END AS ValidatedExportkWh
	            , CASE WHEN pdc.TotalImport > 240 THEN NULL
				       ELSE CASE WHEN pdc.TotalImport < 0 THEN NULL
					             ELSE CASE WHEN pdc.TotalImport = 0
                                                AND (pro.LastSystemStatusReceived IS NULL
                                                     OR (pdc.[Time] AT TIME ZONE adr.TimeZoneId) > (DateAdd(MINUTE, 10, pro.LastSystemStatusReceived) AT TIME ZONE 'UTC'))
                                           THEN NULL
					                       ELSE pdc.TotalImport
									  END
							END
			      END AS ValidatedImportkWh
	            , CASE WHEN pdc.TotalGeneration > 144 THEN NULL
				       ELSE CASE WHEN pdc.TotalGeneration < 0 THEN NULL
					             ELSE CASE WHEN pdc.TotalGeneration = 0
                                                AND (pro.LastSystemStatusReceived IS NULL
                                                     OR (pdc.[Time] AT TIME ZONE adr.TimeZoneId) > (DateAdd(MINUTE, 10, pro.LastSystemStatusReceived) AT TIME ZONE 'UTC'))
                                           THEN NULL
					                       ELSE pdc.TotalGeneration
									  END
							END
			      END AS ValidatedGenerationkWh
	            , CASE WHEN pdc.BatteryChargedkWh > 100 THEN NULL
				       ELSE CASE WHEN pdc.BatteryChargedkWh < 0 THEN NULL
					             ELSE CASE WHEN pdc.BatteryChargedkWh = 0
                                                AND (pro.LastSystemStatusReceived IS NULL
                                                     OR (pdc.[Time] AT TIME ZONE adr.TimeZoneId) > (DateAdd(MINUTE, 10, pro.LastSystemStatusReceived) AT TIME ZONE 'UTC'))
                                           THEN NULL
					                       ELSE pdc.BatteryChargedkWh
									  END
							END
			      END AS ValidatedBatteryChargedkWh
	            , CASE WHEN pdc.BatteryDischargedkWh > 100 THEN NULL
				       ELSE CASE WHEN pdc.BatteryDischargedkWh < 0 THEN NULL
					             ELSE CASE WHEN pdc.BatteryDischargedkWh = 0
                                                AND (pro.LastSystemStatusReceived IS NULL
                                                     OR (pdc.[Time] AT TIME ZONE adr.TimeZoneId) > (DateAdd(MINUTE, 10, pro.LastSystemStatusReceived) AT TIME ZONE 'UTC'))
                                           THEN NULL
					                       ELSE pdc.BatteryDischargedkWh
									  END
							END
			      END AS ValidatedBatteryDischargedkWh

	            , pdc.TotalConsumption AS OriginallConsumptionkWh
	            , pdc.TotalExport AS OriginalExportkWh
	            , pdc.TotalImport AS OriginalImportkWh
	            , pdc.TotalGeneration AS OriginalGenerationkWh
				, pdc.BatteryChargedkWh AS OriginalBatteryChargedkWh
				, pdc.BatteryDischargedkWh AS OriginalBatteryDischargedkWh

	            FROM AllDaysLocal
				CROSS APPLY Parameters
                JOIN dbo.QuanotiaProductInstallations ins WITH(NOLOCK) ON ins.InstallationEndDate IS NULL
                JOIN dbo.Site sit ON ins.SiteId = sit.Id
		        JOIN dbo.QuanotiaProducts pro WITH(NOLOCK) on pro.QuanotiaProductSn = ins.QuanotiaProductSn  
                -- security check removed in 2.18.2 + 2.19 because it has a significant performance impact 
                -- and this query is already protected by the security checks done by methods called before calling this query
                JOIN dbo.Addresses adr ON adr.Id = Coalesce(sit.AddressId, ins.AddressId)
                LEFT JOIN dbo.ProductDailyCaches pdc WITH(NOLOCK)
                    ON pdc.QuanotiaProductSn = ins.QuanotiaProductSn
                    -- Convert to DATETIMEOFFSET for date comparisons. --
                    AND (pdc.[Time] AT TIME ZONE adr.TimeZoneId) > (ins.InstallationStartDate AT TIME ZONE 'UTC')
                    AND pdc.[Time] >= Parameters.LocalStartMonth
                    AND pdc.[Time] < Parameters.LocalEndTime
                    AND AllDaysLocal.Date = CONVERT(DATE, pdc.[Time])
                WHERE ins.QuanotiaProductSn = Parameters.SerialNumber
                -- Switch installation date to local time, before converting to a date (without time), and then comparing it to our date range. --
	            AND AllDaysLocal.Date >= Convert(date, SwitchOffset((ins.InstallationStartDate AT TIME ZONE 'UTC'), DateName(TZOFFSET, (AllDaysLocal.Date AT TIME ZONE adr.TimeZoneId))))
                AND AllDaysLocal.Date < Parameters.LocalEndTime
	        )
            , Averages AS ( 
	            SELECT 
				c.PublicSiteId
				, c.SerialNumber
				, c.[Month]
				, Round(Avg(c.ValidatedConsumptionkWh), 3) as AverageConsumptionkWh
				, Round(Avg(c.ValidatedExportkWh), 3) as AverageExportkWh
				, Round(Avg(c.ValidatedImportkWh), 3) as AverageImportkWh
				, Round(Avg(c.ValidatedGenerationkWh), 3) as AverageGenerationkWh
				, Round(Avg(c.ValidatedBatteryChargedkWh), 3) as AverageBatteryChargedkWh
				, Round(Avg(c.ValidatedBatteryDischargedkWh), 3) as AverageBatteryDischargedkWh
                FROM LocalDaysWithCache c
				CROSS APPLY Parameters
                -- Sometimes we do not want to include end date (today's partial results) in averages. --
	            WHERE (Parameters.EndTimeIsToday = 0 OR c.[Date] < Parameters.LocalEndDate)
	            GROUP BY c.PublicSiteId, c.SerialNumber, c.[Month]
            )
            , AdjustedDailies AS (
	            SELECT ldc.*
	            , CASE WHEN ldc.ValidatedConsumptionkWh IS NOT NULL THEN ldc.ValidatedConsumptionkWh ELSE Averages.AverageConsumptionkWh END as ConsumptionkWh
	            , CASE WHEN ldc.ValidatedConsumptionkWh IS NOT NULL THEN 0 ELSE 1 END as ConsumptionAdjusted
	            , CASE WHEN ldc.ValidatedExportkWh IS NOT NULL THEN ldc.ValidatedExportkWh ELSE Averages.AverageExportkWh END as ExportkWh
	            , CASE WHEN ldc.ValidatedExportkWh IS NOT NULL THEN 0 ELSE 1 END as ExportAdjusted
	            , CASE WHEN ldc.ValidatedImportkWh IS NOT NULL THEN ldc.ValidatedImportkWh ELSE Averages.AverageImportkWh END as ImportkWh
	            , CASE WHEN ldc.ValidatedImportkWh IS NOT NULL THEN 0 ELSE 1 END as ImportAdjusted
	            , CASE WHEN ldc.ValidatedGenerationkWh IS NOT NULL THEN ldc.ValidatedGenerationkWh ELSE Averages.AverageGenerationkWh END as GenerationkWh
	            , CASE WHEN ldc.ValidatedGenerationkWh IS NOT NULL THEN 0 ELSE 1 END as GenerationAdjusted
				, CASE WHEN ldc.ValidatedBatteryChargedkWh IS NOT NULL THEN ldc.ValidatedBatteryChargedkWh ELSE Averages.AverageBatteryChargedkWh END as BatteryChargedkWh
	            , CASE WHEN ldc.ValidatedBatteryChargedkWh IS NOT NULL THEN 0 ELSE 1 END as BatteryChargedAdjusted
				, CASE WHEN ldc.ValidatedBatteryDischargedkWh IS NOT NULL THEN ldc.ValidatedBatteryDischargedkWh ELSE Averages.AverageBatteryDischargedkWh END as BatteryDischargedkWh
	            , CASE WHEN ldc.ValidatedBatteryDischargedkWh IS NOT NULL THEN 0 ELSE 1 END as BatteryDischargedAdjusted
				, Averages.AverageConsumptionkWh
				, Averages.AverageExportkWh
				, Averages.AverageImportkWh
				, Averages.AverageGenerationkWh
				, Averages.AverageBatteryChargedkWh
				, Averages.AverageBatteryDischargedkWh
	            FROM LocalDaysWithCache  ldc
		        JOIN Averages ON ldc.[Month] = Averages.Month
				CROSS APPLY Parameters
	            WHERE ldc.[Date] < Parameters.LocalEndDate
                UNION -- Running as two separate parts to allow for bulk optimisation through INNER JOIN, with only today running with LEFT OUTER JOIN. --
	            SELECT ldc.*
	            , CASE WHEN ldc.ValidatedConsumptionkWh IS NOT NULL THEN ldc.ValidatedConsumptionkWh ELSE Averages.AverageConsumptionkWh END as ConsumptionkWh
	            , CASE WHEN ldc.ValidatedConsumptionkWh IS NOT NULL THEN 0 ELSE 1 END as ConsumptionAdjusted
	            , CASE WHEN ldc.ValidatedExportkWh IS NOT NULL THEN ldc.ValidatedExportkWh ELSE Averages.AverageExportkWh END as ExportkWh
	            , CASE WHEN ldc.ValidatedExportkWh IS NOT NULL THEN 0 ELSE 1 END as ExportAdjusted
	            , CASE WHEN ldc.ValidatedImportkWh IS NOT NULL THEN ldc.ValidatedImportkWh ELSE Averages.AverageImportkWh END as ImportkWh
	            , CASE WHEN ldc.ValidatedImportkWh IS NOT NULL THEN 0 ELSE 1 END as ImportAdjusted
	            , CASE WHEN ldc.ValidatedGenerationkWh IS NOT NULL THEN ldc.ValidatedGenerationkWh ELSE Averages.AverageGenerationkWh END as GenerationkWh
	            , CASE WHEN ldc.ValidatedGenerationkWh IS NOT NULL THEN 0 ELSE 1 END as GenerationAdjusted
				, CASE WHEN ldc.ValidatedBatteryChargedkWh IS NOT NULL THEN ldc.ValidatedBatteryChargedkWh ELSE Averages.AverageBatteryChargedkWh END as BatteryChargedkWh
	            , CASE WHEN ldc.ValidatedBatteryChargedkWh IS NOT NULL THEN 0 ELSE 1 END as BatteryChargedAdjusted
				, CASE WHEN ldc.ValidatedBatteryDischargedkWh IS NOT NULL THEN ldc.ValidatedBatteryDischargedkWh ELSE Averages.AverageBatteryDischargedkWh END as BatteryDischargedkWh
	            , CASE WHEN ldc.ValidatedBatteryDischargedkWh IS NOT NULL THEN 0 ELSE 1 END as BatteryDischargedAdjusted
				, Averages.AverageConsumptionkWh
				, Averages.AverageExportkWh
				, Averages.AverageImportkWh
				, Averages.AverageGenerationkWh
				, Averages.AverageBatteryChargedkWh
				, Averages.AverageBatteryDischargedkWh
	            FROM LocalDaysWithCache  ldc
		        LEFT JOIN Averages ON ldc.[Month] = Averages.Month
				CROSS APPLY Parameters
	            WHERE ldc.[Date] >= Parameters.LocalEndDate
	        )
			, GroupedDailies AS (
				SELECT
				b.PublicSiteId
				, Max(InstallationId) AS MaxInstallationId
	            , b.[Month]
	            , b.[Day]
	            , b.[Date]

				, Round(Sum(b.ConsumptionkWh), 3) as ConsumptionkWh
				, Round(Sum(b.ExportkWh), 3) as ExportkWh
				, Round(Sum(b.ImportkWh), 3) as ImportkWh
				, Round(Sum(b.GenerationkWh), 3) as GenerationkWh
				, Round(Sum(b.BatteryChargedkWh), 3) as BatteryChargedkWh
				, Round(Sum(b.BatteryDischargedkWh), 3) as BatteryDischargedkWh
				, Max(b.ConsumptionAdjusted) as ConsumptionAdjusted
				, Max(b.ExportAdjusted) as ExportAdjusted
				, Max(b.ImportAdjusted) as ImportAdjusted
				, Max(b.GenerationAdjusted) as GenerationAdjusted
				, Max(b.BatteryChargedAdjusted) as BatteryChargedAdjusted
				, Max(b.BatteryDischargedAdjusted) as BatteryDischargedAdjusted

				, Round(Sum(b.ValidatedConsumptionkWh), 3) as ValidatedConsumptionkWh
				, Round(Sum(b.ValidatedExportkWh), 3) as ValidatedExportkWh
				, Round(Sum(b.ValidatedImportkWh), 3) as ValidatedImportkWh
				, Round(Sum(b.ValidatedGenerationkWh), 3) as ValidatedGenerationkWh
				, Round(Sum(b.ValidatedBatteryChargedkWh), 3) as ValidatedBatteryChargedkWh
				, Round(Sum(b.ValidatedBatteryDischargedkWh), 3) as ValidatedBatteryDischargedkWh

				, Round(Sum(b.OriginallConsumptionkWh), 3) as OriginallConsumptionkWh
				, Round(Sum(b.OriginalExportkWh), 3) as OriginalExportkWh
				, Round(Sum(b.OriginalImportkWh), 3) as OriginalImportkWh
				, Round(Sum(b.OriginalGenerationkWh), 3) as OriginalGenerationkWh
				, Round(Sum(b.OriginalBatteryChargedkWh), 3) as OriginalBatteryChargedkWh
				, Round(Sum(b.OriginalBatteryDischargedkWh), 3) as OriginalBatteryDischargedkWh

				, Round(Sum(b.AverageConsumptionkWh), 3) as AverageConsumptionkWh
				, Round(Sum(b.AverageExportkWh), 3) as AverageExportkWh
				, Round(Sum(b.AverageImportkWh), 3) as AverageImportkWh
				, Round(Sum(b.AverageGenerationkWh), 3) as AverageGenerationkWh
				, Round(Sum(b.AverageBatteryChargedkWh), 3) as AverageBatteryChargedkWh
				, Round(Sum(b.AverageBatteryDischargedkWh), 3) as AverageBatteryDischargedkWh

				FROM AdjustedDailies b
				GROUP BY b.PublicSiteId, b.[Month], b.[Day], b.[Date]
			)
            , DailiesMarkedAge AS (
                SELECT
				g.PublicSiteId
				, g.MaxInstallationId
                , g.Day
                , Coalesce(g.GenerationkWh, 0) AS TotalGeneration
                , Coalesce(g.ImportkWh, 0) AS TotalImport
                , DateDiff(d, g.Day, Parameters.LocalEndDate) DaysOld
                FROM GroupedDailies g
				CROSS APPLY Parameters
            )
            , MarkedTimeFrames AS (
                SELECT
				g.PublicSiteId
				, g.MaxInstallationId
                , g.Day
                , g.TotalGeneration
                , g.TotalImport
                , (CASE WHEN Parameters.EndTimeIsToday = 1 AND g.DaysOld = 0 THEN 1 ELSE 0 END) AS IsToday
                , (CASE WHEN (Parameters.EndTimeIsToday = 1 AND g.DaysOld <= 7 AND g.DaysOld != 0)
						  OR (Parameters.EndTimeIsToday = 0 AND g.DaysOld < 7)
				        THEN 1 ELSE 0 END) AS Is7LastDays
                , (CASE WHEN (Parameters.EndTimeIsToday = 1 AND g.DaysOld <= 30 AND g.DaysOld != 0)
						  OR (Parameters.EndTimeIsToday = 0 AND g.DaysOld < 30)
				        THEN 1 ELSE 0 END) AS Is30LastDays
                , (CASE WHEN (Parameters.EndTimeIsToday = 1 AND g.DaysOld <= 90 AND g.DaysOld != 0)
						  OR (Parameters.EndTimeIsToday = 0 AND g.DaysOld < 90)
				        THEN 1 ELSE 0 END) AS Is90LastDays
                FROM DailiesMarkedAge g
				CROSS APPLY Parameters
            )
			, TotalsByTimeFrame AS (
				SELECT
				  Round(Sum(z.TotalGeneration * z.Is7LastDays), 3) AS TotalGenerationLast7days
				, Round(Sum(z.TotalImport * z.Is7LastDays), 3) AS TotalImportLast7days
				, Round(Sum(z.TotalGeneration * z.Is30LastDays), 3) AS TotalGenerationLast30days
				, Round(Sum(z.TotalImport * z.Is30LastDays), 3) AS TotalImportLast30days
				, Round(Sum(z.TotalGeneration * z.Is90LastDays), 3) AS TotalGenerationLast90days
				, Round(Sum(z.TotalImport * z.Is90LastDays), 3) AS TotalImportLast90days
				, Round(Sum(z.TotalGeneration * z.IsToday), 3) AS TotalGenerationToday
				, Round(Sum(z.TotalImport * z.IsToday), 3) AS TotalImportToday
				, Count(z.[Day]) AS CacheRows
				, Max(z.MaxInstallationId) AS MaxInstallationId
				FROM MarkedTimeFrames z
			)";

		/// <summary>
		/// Opening part of the CTE chain. Parameters turns an empty PublicSiteId or SerialNumber
		/// into NULL; if both are supplied it returns no rows, so every later CROSS APPLY, and so
		/// the whole result, is empty. AllDaysLocal makes one row per day from the start time
		/// onward, while its date is before the end time. LocalDaysWithCache LEFT JOINs the daily
		/// cache, so a day with no cache row still appears, with NULL values. Each value is set to
		/// NULL if it is above its cap or below 0, or if it is 0 and the day is more than 10
		/// minutes after LastSystemStatusReceived or that field is NULL. For example, an export of
		/// 150 becomes NULL and an export of 12.5 is kept.
		/// </summary>
		private const string ProductDailyCleansedWithsStart = @"
			WITH Parameters AS (
				SELECT 
                  CASE WHEN @PublicSiteId IS NULL OR @PublicSiteId = '' THEN NULL ELSE @PublicSiteId END AS PublicSiteId
				, CASE WHEN @SerialNumber IS NULL OR @SerialNumber = '' THEN NULL ELSE @SerialNumber END AS SerialNumber
				, @EndTimeIsToday AS EndTimeIsToday
				, @LocalStartTime AS LocalStartTime
				, Convert(DATE, @LocalStartTime) AS LocalStartDate
				, DateFromParts(Year(@LocalStartTime), Month(@LocalStartTime), 1) AS LocalStartMonth
				, @LocalEndTime AS LocalEndTime
				, Convert(DATE, @LocalEndTime) AS LocalEndDate
				, DateFromParts(Year(@LocalEndTime), Month(@LocalEndTime), 1) AS LocalEndMonth
				-- Make sure someone hasn't tried to supply both a PublicSiteId and SerialNumber. --
				WHERE (CASE WHEN @PublicSiteId IS NULL OR @PublicSiteId = '' THEN NULL ELSE @PublicSiteId END) IS NULL
				OR (CASE WHEN @SerialNumber IS NULL OR @SerialNumber = '' THEN NULL ELSE @SerialNumber END) IS NULL
			)
            -- CTE by Jordan from https://stackoverflow.com/questions/17529860/how-to-list-all-dates-between-two-dates
            , AllDaysLocal AS (  -- plus 'OPTION (MAXRECURSION 0)' at the end of the query
	            SELECT @LocalStartTime AS [Date], 1 AS [level]
	            UNION ALL
	            SELECT   DATEADD(DAY, 1, [Date]), [level] + 1
	            FROM     AllDaysLocal
				CROSS APPLY Parameters
	            WHERE    [Date] < Parameters.LocalEndTime
            ) 
            , LocalDaysWithCache AS ( 
	            SELECT 
				sit.SystemId AS PublicSiteId
				, ins.QuanotiaProductSn AS SerialNumber
				, ins.Id As InstallationId
				, DateFromParts(Year(AllDaysLocal.[Date]), Month(AllDaysLocal.[Date]), 1) AS 'Month'
	            , Convert(DATE, AllDaysLocal.[Date]) AS 'Day'
	            , AllDaysLocal.[Date] AS 'Date'
	            -- https://devops.example/_workitems/edit/52869
	            -- If any day in the past is outside of the safe bounds, specified in AC, or is null 
	            -- then it is given the average for that month 
	            -- and the monthly data is marked isAccurate: false
                --
                -- Maxes for consumption, export, import and generation are in stories #53060, #53075, #53070; 

                -- Null out ProductDailyCaches values that exceed expected maximums, are below zero, or are zero but after system went offline. For now (see averages below). --
	            , CASE WHEN pdc.TotalConsumption > 240 THEN NULL
                       ELSE CASE WHEN pdc.TotalConsumption < 0 THEN NULL
					             ELSE CASE WHEN pdc.TotalConsumption = 0
                                                AND (pro.LastSystemStatusReceived IS NULL
                                                     OR (pdc.[Time] AT TIME ZONE adr.TimeZoneId) > (DateAdd(MINUTE, 10, pro.LastSystemStatusReceived) AT TIME ZONE 'UTC'))
                                           THEN NULL
					                       ELSE pdc.TotalConsumption
									  END
							END
			      END AS ValidatedConsumptionkWh
	            , CASE WHEN pdc.TotalExport > 144 THEN NULL
				       ELSE CASE WHEN pdc.TotalExport < 0 THEN NULL
					             ELSE CASE WHEN pdc.TotalExport = 0
                                                AND (pro.LastSystemStatusReceived IS NULL
                                                     OR (pdc.[Time] AT TIME ZONE adr.TimeZoneId) > (DateAdd(MINUTE, 10, pro.LastSystemStatusReceived) AT TIME ZONE 'UTC'))
                                           THEN NULL
					                       ELSE pdc.TotalExport
									  END
							END
			      END AS ValidatedExportkWh
	            , CASE WHEN pdc.TotalImport > 240 THEN NULL
				       ELSE CASE WHEN pdc.TotalImport < 0 THEN NULL
					             ELSE CASE WHEN pdc.TotalImport = 0
                                                AND (pro.LastSystemStatusReceived IS NULL
                                                     OR (pdc.[Time] AT TIME ZONE adr.TimeZoneId) > (DateAdd(MINUTE, 10, pro.LastSystemStatusReceived) AT TIME ZONE 'UTC'))
                                           THEN NULL
					                       ELSE pdc.TotalImport
									  END
							END
			      END AS ValidatedImportkWh
	            , CASE WHEN pdc.TotalGeneration > 144 THEN NULL
				       ELSE CASE WHEN pdc.TotalGeneration < 0 THEN NULL
					             ELSE CASE WHEN pdc.TotalGeneration = 0
                                                AND (pro.LastSystemStatusReceived IS NULL
                                                     OR (pdc.[Time] AT TIME ZONE adr.TimeZoneId) > (DateAdd(MINUTE, 10, pro.LastSystemStatusReceived) AT TIME ZONE 'UTC'))
                                           THEN NULL
					                       ELSE pdc.TotalGeneration
									  END
							END
			      END AS ValidatedGenerationkWh
	            , CASE WHEN pdc.BatteryChargedkWh > 100 THEN NULL
				       ELSE CASE WHEN pdc.BatteryChargedkWh < 0 THEN NULL
					             ELSE CASE WHEN pdc.BatteryChargedkWh = 0
                                                AND (pro.LastSystemStatusReceived IS NULL
                                                     OR (pdc.[Time] AT TIME ZONE adr.TimeZoneId) > (DateAdd(MINUTE, 10, pro.LastSystemStatusReceived) AT TIME ZONE 'UTC'))
                                           THEN NULL
					                       ELSE pdc.BatteryChargedkWh
									  END
							END
			      END AS ValidatedBatteryChargedkWh
	            , CASE WHEN pdc.BatteryDischargedkWh > 100 THEN NULL
				       ELSE CASE WHEN pdc.BatteryDischargedkWh < 0 THEN NULL
					             ELSE CASE WHEN pdc.BatteryDischargedkWh = 0
                                                AND (pro.LastSystemStatusReceived IS NULL
                                                     OR (pdc.[Time] AT TIME ZONE adr.TimeZoneId) > (DateAdd(MINUTE, 10, pro.LastSystemStatusReceived) AT TIME ZONE 'UTC'))
                                           THEN NULL
					                       ELSE pdc.BatteryDischargedkWh
									  END
							END
			      END AS ValidatedBatteryDischargedkWh

	            , pdc.TotalConsumption AS OriginallConsumptionkWh
	            , pdc.TotalExport AS OriginalExportkWh
	            , pdc.TotalImport AS OriginalImportkWh
	            , pdc.TotalGeneration AS OriginalGenerationkWh
				, pdc.BatteryChargedkWh AS OriginalBatteryChargedkWh
				, pdc.BatteryDischargedkWh AS OriginalBatteryDischargedkWh

	            FROM AllDaysLocal
				CROSS APPLY Parameters
                JOIN dbo.QuanotiaProductInstallations ins WITH(NOLOCK) ON ins.InstallationEndDate IS NULL
                JOIN dbo.Site sit ON ins.SiteId = sit.Id
		        JOIN dbo.QuanotiaProducts pro WITH(NOLOCK) on pro.QuanotiaProductSn = ins.QuanotiaProductSn  
                -- security check removed in 2.18.2 + 2.19 because it has a significant performance impact 
                -- and this query is already protected by the security checks done by methods called before calling this query
                JOIN dbo.Addresses adr ON adr.Id = Coalesce(sit.AddressId, ins.AddressId)
                LEFT JOIN dbo.ProductDailyCaches pdc WITH(NOLOCK)
                    ON pdc.QuanotiaProductSn = ins.QuanotiaProductSn
                    -- Convert to DATETIMEOFFSET for date comparisons. --
                    AND (pdc.[Time] AT TIME ZONE adr.TimeZoneId) > (ins.InstallationStartDate AT TIME ZONE 'UTC')
                    AND pdc.[Time] >= Parameters.LocalStartMonth
                    AND pdc.[Time] < Parameters.LocalEndTime
                    AND AllDaysLocal.Date = CONVERT(DATE, pdc.[Time])";

		/// <summary>
		/// Closing part, which begins with AND. The caller's inserted text must therefore open a
		/// WHERE clause with at least one condition. The end part drops days before the
		/// installation start, read in the site's local offset. Averages takes the mean of non-NULL
		/// values for each month, and leaves out the end day when EndTimeIsToday is 1.
		/// AdjustedDailies puts that average in place of any NULL and sets the matching Adjusted
		/// flag to 1. GroupedDailies sums over installations for each site and day. For the
		/// windows, EndTimeIsToday = 1 counts DaysOld 1–7 as the last 7 days, and 0 counts DaysOld
		/// 0–6. TotalsByTimeFrame yields one row, and a final SELECT must follow it.
		/// </summary>
		private const string ProductDailyCleansedWithsEnd = @"
                -- Switch installation date to local time, before converting to a date (without time), and then comparing it to our date range. --
	            AND AllDaysLocal.Date >= Convert(date, SwitchOffset((ins.InstallationStartDate AT TIME ZONE 'UTC'), DateName(TZOFFSET, (AllDaysLocal.Date AT TIME ZONE adr.TimeZoneId))))
                AND AllDaysLocal.Date < Parameters.LocalEndTime
	        )
            , Averages AS ( 
	            SELECT 
				c.PublicSiteId
				, c.SerialNumber
				, c.[Month]
				, Round(Avg(c.ValidatedConsumptionkWh), 3) as AverageConsumptionkWh
				, Round(Avg(c.ValidatedExportkWh), 3) as AverageExportkWh
				, Round(Avg(c.ValidatedImportkWh), 3) as AverageImportkWh
				, Round(Avg(c.ValidatedGenerationkWh), 3) as AverageGenerationkWh
				, Round(Avg(c.ValidatedBatteryChargedkWh), 3) as AverageBatteryChargedkWh
				, Round(Avg(c.ValidatedBatteryDischargedkWh), 3) as AverageBatteryDischargedkWh
                FROM LocalDaysWithCache c
				CROSS APPLY Parameters
                -- Sometimes we do not want to include end date (today's partial results) in averages. --
	            WHERE (Parameters.EndTimeIsToday = 0 OR c.[Date] < Parameters.LocalEndDate)
	            GROUP BY c.PublicSiteId, c.SerialNumber, c.[Month]
            )
            , AdjustedDailies AS (
	            SELECT ldc.*
	            , CASE WHEN ldc.ValidatedConsumptionkWh IS NOT NULL THEN ldc.ValidatedConsumptionkWh ELSE Averages.AverageConsumptionkWh END as ConsumptionkWh
	            , CASE WHEN ldc.ValidatedConsumptionkWh IS NOT NULL THEN 0 ELSE 1 END as ConsumptionAdjusted
	            , CASE WHEN ldc.ValidatedExportkWh IS NOT NULL THEN ldc.ValidatedExportkWh ELSE Averages.AverageExportkWh END as ExportkWh
	            , CASE WHEN ldc.ValidatedExportkWh IS NOT NULL THEN 0 ELSE 1 END as ExportAdjusted
	            , CASE WHEN ldc.ValidatedImportkWh IS NOT NULL THEN ldc.ValidatedImportkWh ELSE Averages.AverageImportkWh END as ImportkWh
	            , CASE WHEN ldc.ValidatedImportkWh IS NOT NULL THEN 0 ELSE 1 END as ImportAdjusted
	            , CASE WHEN ldc.ValidatedGenerationkWh IS NOT NULL THEN ldc.ValidatedGenerationkWh ELSE Averages.AverageGenerationkWh END as GenerationkWh
	            , CASE WHEN ldc.ValidatedGenerationkWh IS NOT NULL THEN 0 ELSE 1 END as GenerationAdjusted
				, CASE WHEN ldc.ValidatedBatteryChargedkWh IS NOT NULL THEN ldc.ValidatedBatteryChargedkWh ELSE Averages.AverageBatteryChargedkWh END as BatteryChargedkWh
	            , CASE WHEN ldc.ValidatedBatteryChargedkWh IS NOT NULL THEN 0 ELSE 1 END as BatteryChargedAdjusted
				, CASE WHEN ldc.ValidatedBatteryDischargedkWh IS NOT NULL THEN ldc.ValidatedBatteryDischargedkWh ELSE Averages.AverageBatteryDischargedkWh END as BatteryDischargedkWh
	            , CASE WHEN ldc.ValidatedBatteryDischargedkWh IS NOT NULL THEN 0 ELSE 1 END as BatteryDischargedAdjusted
				, Averages.AverageConsumptionkWh
				, Averages.AverageExportkWh
				, Averages.AverageImportkWh
				, Averages.AverageGenerationkWh
				, Averages.AverageBatteryChargedkWh
				, Averages.AverageBatteryDischargedkWh
	            FROM LocalDaysWithCache  ldc
		        JOIN Averages ON ldc.[Month] = Averages.Month
				CROSS APPLY Parameters
	            WHERE ldc.[Date] < Parameters.LocalEndDate
                UNION -- Running as two separate parts to allow for bulk optimisation through INNER JOIN, with only today running with LEFT OUTER JOIN. --
	            SELECT ldc.*
	            , CASE WHEN ldc.ValidatedConsumptionkWh IS NOT NULL THEN ldc.ValidatedConsumptionkWh ELSE Averages.AverageConsumptionkWh END as ConsumptionkWh
	            , CASE WHEN ldc.ValidatedConsumptionkWh IS NOT NULL THEN 0 ELSE 1 END as ConsumptionAdjusted
	            , CASE WHEN ldc.ValidatedExportkWh IS NOT NULL THEN ldc.ValidatedExportkWh ELSE Averages.AverageExportkWh END as ExportkWh
	            , CASE WHEN ldc.ValidatedExportkWh IS NOT NULL THEN 0 ELSE 1 END as ExportAdjusted
	            , CASE WHEN ldc.ValidatedImportkWh IS NOT NULL THEN ldc.ValidatedImportkWh ELSE Averages.AverageImportkWh END as ImportkWh
	            , CASE WHEN ldc.ValidatedImportkWh IS NOT NULL THEN 0 ELSE 1 END as ImportAdjusted
	            , CASE WHEN ldc.ValidatedGenerationkWh IS NOT NULL THEN ldc.ValidatedGenerationkWh ELSE Averages.AverageGenerationkWh END as GenerationkWh
	            , CASE WHEN ldc.ValidatedGenerationkWh IS NOT NULL THEN 0 ELSE 1 END as GenerationAdjusted
				, CASE WHEN ldc.ValidatedBatteryChargedkWh IS NOT NULL THEN ldc.ValidatedBatteryChargedkWh ELSE Averages.AverageBatteryChargedkWh END as BatteryChargedkWh
	            , CASE WHEN ldc.ValidatedBatteryChargedkWh IS NOT NULL THEN 0 ELSE 1 END as BatteryChargedAdjusted
				, CASE WHEN ldc.ValidatedBatteryDischargedkWh IS NOT NULL THEN ldc.ValidatedBatteryDischargedkWh ELSE Averages.AverageBatteryDischargedkWh END as BatteryDischargedkWh
	            , CASE WHEN ldc.ValidatedBatteryDischargedkWh IS NOT NULL THEN 0 ELSE 1 END as BatteryDischargedAdjusted
				, Averages.AverageConsumptionkWh
				, Averages.AverageExportkWh
				, Averages.AverageImportkWh
				, Averages.AverageGenerationkWh
				, Averages.AverageBatteryChargedkWh
				, Averages.AverageBatteryDischargedkWh
	            FROM LocalDaysWithCache  ldc
		        LEFT JOIN Averages ON ldc.[Month] = Averages.Month
				CROSS APPLY Parameters
	            WHERE ldc.[Date] >= Parameters.LocalEndDate
	        )
			, GroupedDailies AS (
				SELECT
				b.PublicSiteId
				, Max(InstallationId) AS MaxInstallationId
	            , b.[Month]
	            , b.[Day]
	            , b.[Date]

				, Round(Sum(b.ConsumptionkWh), 3) as ConsumptionkWh
				, Round(Sum(b.ExportkWh), 3) as ExportkWh
				, Round(Sum(b.ImportkWh), 3) as ImportkWh
				, Round(Sum(b.GenerationkWh), 3) as GenerationkWh
				, Round(Sum(b.BatteryChargedkWh), 3) as BatteryChargedkWh
				, Round(Sum(b.BatteryDischargedkWh), 3) as BatteryDischargedkWh
				, Max(b.ConsumptionAdjusted) as ConsumptionAdjusted
				, Max(b.ExportAdjusted) as ExportAdjusted
				, Max(b.ImportAdjusted) as ImportAdjusted
				, Max(b.GenerationAdjusted) as GenerationAdjusted
				, Max(b.BatteryChargedAdjusted) as BatteryChargedAdjusted
				, Max(b.BatteryDischargedAdjusted) as BatteryDischargedAdjusted

				, Round(Sum(b.ValidatedConsumptionkWh), 3) as ValidatedConsumptionkWh
				, Round(Sum(b.ValidatedExportkWh), 3) as ValidatedExportkWh
				, Round(Sum(b.ValidatedImportkWh), 3) as ValidatedImportkWh
				, Round(Sum(b.ValidatedGenerationkWh), 3) as ValidatedGenerationkWh
				, Round(Sum(b.ValidatedBatteryChargedkWh), 3) as ValidatedBatteryChargedkWh
				, Round(Sum(b.ValidatedBatteryDischargedkWh), 3) as ValidatedBatteryDischargedkWh

				, Round(Sum(b.OriginallConsumptionkWh), 3) as OriginallConsumptionkWh
				, Round(Sum(b.OriginalExportkWh), 3) as OriginalExportkWh
				, Round(Sum(b.OriginalImportkWh), 3) as OriginalImportkWh
				, Round(Sum(b.OriginalGenerationkWh), 3) as OriginalGenerationkWh
				, Round(Sum(b.OriginalBatteryChargedkWh), 3) as OriginalBatteryChargedkWh
				, Round(Sum(b.OriginalBatteryDischargedkWh), 3) as OriginalBatteryDischargedkWh

				, Round(Sum(b.AverageConsumptionkWh), 3) as AverageConsumptionkWh
				, Round(Sum(b.AverageExportkWh), 3) as AverageExportkWh
				, Round(Sum(b.AverageImportkWh), 3) as AverageImportkWh
				, Round(Sum(b.AverageGenerationkWh), 3) as AverageGenerationkWh
				, Round(Sum(b.AverageBatteryChargedkWh), 3) as AverageBatteryChargedkWh
				, Round(Sum(b.AverageBatteryDischargedkWh), 3) as AverageBatteryDischargedkWh

				FROM AdjustedDailies b
				GROUP BY b.PublicSiteId, b.[Month], b.[Day], b.[Date]
			)
            , DailiesMarkedAge AS (
                SELECT
				g.PublicSiteId
				, g.MaxInstallationId
                , g.Day
                , Coalesce(g.GenerationkWh, 0) AS TotalGeneration
                , Coalesce(g.ImportkWh, 0) AS TotalImport
                , DateDiff(d, g.Day, Parameters.LocalEndDate) DaysOld
                FROM GroupedDailies g
				CROSS APPLY Parameters
            )
            , MarkedTimeFrames AS (
                SELECT
				g.PublicSiteId
				, g.MaxInstallationId
                , g.Day
                , g.TotalGeneration
                , g.TotalImport
                , (CASE WHEN Parameters.EndTimeIsToday = 1 AND g.DaysOld = 0 THEN 1 ELSE 0 END) AS IsToday
                , (CASE WHEN (Parameters.EndTimeIsToday = 1 AND g.DaysOld <= 7 AND g.DaysOld != 0)
						  OR (Parameters.EndTimeIsToday = 0 AND g.DaysOld < 7)
				        THEN 1 ELSE 0 END) AS Is7LastDays
                , (CASE WHEN (Parameters.EndTimeIsToday = 1 AND g.DaysOld <= 30 AND g.DaysOld != 0)
						  OR (Parameters.EndTimeIsToday = 0 AND g.DaysOld < 30)
				        THEN 1 ELSE 0 END) AS Is30LastDays
                , (CASE WHEN (Parameters.EndTimeIsToday = 1 AND g.DaysOld <= 90 AND g.DaysOld != 0)
						  OR (Parameters.EndTimeIsToday = 0 AND g.DaysOld < 90)
				        THEN 1 ELSE 0 END) AS Is90LastDays
                FROM DailiesMarkedAge g
				CROSS APPLY Parameters
            )
			, TotalsByTimeFrame AS (
				SELECT
				  Round(Sum(z.TotalGeneration * z.Is7LastDays), 3) AS TotalGenerationLast7days
				, Round(Sum(z.TotalImport * z.Is7LastDays), 3) AS TotalImportLast7days
				, Round(Sum(z.TotalGeneration * z.Is30LastDays), 3) AS TotalGenerationLast30days
				, Round(Sum(z.TotalImport * z.Is30LastDays), 3) AS TotalImportLast30days
				, Round(Sum(z.TotalGeneration * z.Is90LastDays), 3) AS TotalGenerationLast90days
				, Round(Sum(z.TotalImport * z.Is90LastDays), 3) AS TotalImportLast90days
				, Round(Sum(z.TotalGeneration * z.IsToday), 3) AS TotalGenerationToday
				, Round(Sum(z.TotalImport * z.IsToday), 3) AS TotalImportToday
				, Count(z.[Day]) AS CacheRows
				, Max(z.MaxInstallationId) AS MaxInstallationId
				FROM MarkedTimeFrames z
			)";
		
		/// <summary>
		/// This must be the last text appended to a query built from the Start and End constants,
		/// placed after its final statement. AllDaysLocal is recursive, and SQL Server stops at 100
		/// levels by default, so without MAXRECURSION 0 any range longer than about 100 days would
		/// fail at run time. A value of 0 removes the limit, so the length of the range is bounded
		/// only by the dates supplied. The trailing semicolon ends the statement.
		/// </summary>
		public const string ProductDailyCleansedEnd = @"
            OPTION (MAXRECURSION 0);";

		/// <summary>
		/// This is without adjust etc
		/// </summary>
		public const string ProductDailyWithoutAdjustQuery = @"
WITH AllDaysLocal as (SELECT @LocalStartTime AS [Date], 1 AS [level]
                      UNION ALL
                      SELECT DATEADD(DAY, 1, [Date]), [level] + 1
                      FROM AllDaysLocal
                      WHERE [Date] < @LocalEndTime)
   , LocalDaysWithCache as (SELECT sit.SystemId                                                            AS PublicSiteId
                                 , ins.QuanotiaProductSn                                                    AS SerialNumber
                                 , ins.Id                                                                  As InstallationId
                                 , DateFromParts(Year(AllDaysLocal.[Date]), Month(AllDaysLocal.[Date]), 1) AS 'Month'
                                 , Convert(DATE, AllDaysLocal.[Date])                                      AS 'Day'
                                 , AllDaysLocal.[Date]                                                     AS 'Date'
                                 , IIF(pdc.TotalConsumption > 240, NULL,
                                       IIF(pdc.TotalConsumption < 0, NULL, IIF(pdc.TotalConsumption = 0
                                                                                   AND
                                                                               (pro.LastSystemStatusReceived IS NULL
                                                                                   OR
                                                                                (pdc.[Time] AT TIME ZONE adr.TimeZoneId) >
                                                                                (DateAdd(MINUTE, 10, pro.LastSystemStatusReceived) AT TIME ZONE 'UTC')),
                                                                               NULL,
                                                                               pdc.TotalConsumption)))     AS ValidatedConsumptionkWh
                                 , IIF(pdc.TotalExport > 144, NULL,
                                       IIF(pdc.TotalExport < 0, NULL,
                                           IIF(pdc.TotalExport = 0
                                                   AND (pro.LastSystemStatusReceived IS NULL
                                                   OR
                                                        (pdc.[Time] AT TIME ZONE adr.TimeZoneId) >
                                                        (DateAdd(MINUTE, 10, pro.LastSystemStatusReceived) AT TIME ZONE 'UTC')),
                                               NULL,
                                               pdc.TotalExport)))                                          AS ValidatedExportkWh
                                 , IIF(pdc.TotalImport > 240, NULL,
                                       IIF(pdc.TotalImport < 0, NULL,
                                           IIF(pdc.TotalImport = 0
                                                   AND (pro.LastSystemStatusReceived IS NULL
                                                   OR
                                                        (pdc.[Time] AT TIME ZONE adr.TimeZoneId) >
                                                        (DateAdd(MINUTE, 10, pro.LastSystemStatusReceived) AT TIME ZONE 'UTC')),
                                               NULL,
                                               pdc.TotalImport)))                                          AS ValidatedImportkWh
                                 , IIF(pdc.TotalGeneration > 144, NULL,
                                       IIF(pdc.TotalGeneration < 0, NULL,
                                           IIF(pdc.TotalGeneration = 0
                                                   AND
                                               (pro.LastSystemStatusReceived IS NULL
                                                   OR
                                                (pdc.[Time] AT TIME ZONE adr.TimeZoneId) >
                                                (DateAdd(MINUTE, 10, pro.LastSystemStatusReceived) AT TIME ZONE 'UTC')),
                                               NULL,
                                               pdc.TotalGeneration)))                                      AS ValidatedGenerationkWh
                                 , IIF(pdc.BatteryChargedkWh > 100, NULL,
                                       IIF(pdc.BatteryChargedkWh < 0, NULL,
                                           IIF(pdc.BatteryChargedkWh = 0
                                                   AND (pro.LastSystemStatusReceived IS NULL
                                                   OR (pdc.[Time] AT TIME ZONE adr.TimeZoneId) >
                                                      (DateAdd(MINUTE, 10, pro.LastSystemStatusReceived) AT TIME ZONE 'UTC')),
                                               NULL,
                                               pdc.BatteryChargedkWh)))                                    AS ValidatedBatteryChargedkWh
                                 , IIF(pdc.BatteryDischargedkWh > 100, NULL,
                                       IIF(pdc.BatteryDischargedkWh < 0, NULL,
                                           IIF(pdc.BatteryDischargedkWh = 0
                                                   AND (pro.LastSystemStatusReceived IS NULL
                                                   OR (pdc.[Time] AT TIME ZONE adr.TimeZoneId) >
                                                      (DateAdd(MINUTE, 10, pro.LastSystemStatusReceived) AT TIME ZONE 'UTC')),
                                               NULL,
                                               pdc.BatteryDischargedkWh)))                                 AS ValidatedBatteryDischargedkWh

                                 , pdc.TotalConsumption                                                    AS OriginallConsumptionkWh
                                 , pdc.TotalExport                                                         AS OriginalExportkWh
                                 , pdc.TotalImport                                                         AS OriginalImportkWh
                                 , pdc.TotalGeneration                                                     AS OriginalGenerationkWh
                                 , pdc.BatteryChargedkWh                                                   AS OriginalBatteryChargedkWh
                                 , pdc.BatteryDischargedkWh                                                AS OriginalBatteryDischargedkWh

                            FROM AllDaysLocal
                                     JOIN dbo.QuanotiaProductInstallations ins WITH (NOLOCK)
                                          ON ins.InstallationEndDate IS NULL
                                     JOIN dbo.Site sit ON ins.SiteId = sit.Id
                                     JOIN dbo.QuanotiaProducts pro WITH (NOLOCK)
                                          on pro.QuanotiaProductSn = ins.QuanotiaProductSn
                                -- security check removed in 2.18.2 + 2.19 because it has a significant performance impact 
                                -- and this query is already protected by the security checks done by methods called before calling this query
                                     JOIN dbo.Addresses adr ON adr.Id = Coalesce(sit.AddressId, ins.AddressId)
                                     LEFT JOIN dbo.ProductDailyCaches pdc WITH (NOLOCK)
                                               ON pdc.QuanotiaProductSn = ins.QuanotiaProductSn
                                                   -- Convert to DATETIMEOFFSET for date comparisons. --
                                                   AND (pdc.[Time] AT TIME ZONE adr.TimeZoneId) >
                                                       (ins.InstallationStartDate AT TIME ZONE 'UTC')
                                                   AND pdc.[Time] >= @LocalStartTime
                                                   AND pdc.[Time] < @LocalEndTime
                                                   AND AllDaysLocal.Date = CONVERT(DATE, pdc.[Time])
                            WHERE ins.QuanotiaProductSn = @SerialNumber
                              AND AllDaysLocal.Date >=
                                  Convert(date, SwitchOffset((ins.InstallationStartDate AT TIME ZONE 'UTC'),
                                                             DateName(TZOFFSET, (AllDaysLocal.Date AT TIME ZONE adr.TimeZoneId)))))
   , ActualDalies as (SELECT ldc.*
                           , ldc.ValidatedConsumptionkWh       as ConsumptionkWh
                           , 0                                 as ConsumptionAdjusted
                           , ldc.ValidatedExportkWh            as ExportkWh
                           , 0                                 as ExportAdjusted
                           , ldc.ValidatedImportkWh            as ImportkWh
                           , 0                                 as ImportAdjusted
                           , ldc.ValidatedGenerationkWh        as GenerationkWh
                           , 0                                 as GenerationAdjusted
                           , ldc.ValidatedBatteryChargedkWh    as BatteryChargedkWh
                           , 0                                 as BatteryChargedAdjusted
                           , ldc.ValidatedBatteryDischargedkWh as BatteryDischargedkWh
                           , 0                                 as BatteryDischargedAdjusted
                      FROM LocalDaysWithCache ldc
                      WHERE ldc.[Date] < @LocalEndTime)
   , GroupedDailies AS (SELECT b.PublicSiteId
                             , Max(InstallationId)                            AS MaxInstallationId
                             , b.[Month]
                             , b.[Day]
                             , b.[Date]

                             , Round(Sum(b.ConsumptionkWh), 3)                as ConsumptionkWh
                             , Round(Sum(b.ExportkWh), 3)                     as ExportkWh
                             , Round(Sum(b.ImportkWh), 3)                     as ImportkWh
                             , Round(Sum(b.GenerationkWh), 3)                 as GenerationkWh
                             , Round(Sum(b.BatteryChargedkWh), 3)             as BatteryChargedkWh
                             , Round(Sum(b.BatteryDischargedkWh), 3)          as BatteryDischargedkWh
                             , Max(b.ConsumptionAdjusted)                     as ConsumptionAdjusted
                             , Max(b.ExportAdjusted)                          as ExportAdjusted
                             , Max(b.ImportAdjusted)                          as ImportAdjusted
                             , Max(b.GenerationAdjusted)                      as GenerationAdjusted
                             , Max(b.BatteryChargedAdjusted)                  as BatteryChargedAdjusted
                             , Max(b.BatteryDischargedAdjusted)               as BatteryDischargedAdjusted

                             , Round(Sum(b.ValidatedConsumptionkWh), 3)       as ValidatedConsumptionkWh
                             , Round(Sum(b.ValidatedExportkWh), 3)            as ValidatedExportkWh
                             , Round(Sum(b.ValidatedImportkWh), 3)            as ValidatedImportkWh
                             , Round(Sum(b.ValidatedGenerationkWh), 3)        as ValidatedGenerationkWh
                             , Round(Sum(b.ValidatedBatteryChargedkWh), 3)    as ValidatedBatteryChargedkWh
                             , Round(Sum(b.ValidatedBatteryDischargedkWh), 3) as ValidatedBatteryDischargedkWh

                             , Round(Sum(b.OriginallConsumptionkWh), 3)       as OriginallConsumptionkWh
                             , Round(Sum(b.OriginalExportkWh), 3)             as OriginalExportkWh
                             , Round(Sum(b.OriginalImportkWh), 3)             as OriginalImportkWh
                             , Round(Sum(b.OriginalGenerationkWh), 3)         as OriginalGenerationkWh
                             , Round(Sum(b.OriginalBatteryChargedkWh), 3)     as OriginalBatteryChargedkWh
                             , Round(Sum(b.OriginalBatteryDischargedkWh), 3)  as OriginalBatteryDischargedkWh
                        FROM ActualDalies b
                        GROUP BY b.PublicSiteId, b.[Month], b.[Day], b.[Date])
SELECT CONVERT(nvarchar, Finals.[Day])                     as Date
     , CONVERT(int, ROUND(ConsumptionkWh * 1000, 0))       as DailyUsageWh
     , CONVERT(int, ROUND(ExportkWh * 1000, 0))            as DailySoldWh
     , CONVERT(int, ROUND(ImportkWh * 1000, 0))            as DailyBoughtWh
     , CONVERT(int, ROUND(GenerationkWh * 1000, 0))        as DailyGenerationWh
     , CONVERT(int, ROUND(BatteryChargedkWh * 1000, 0))    as DailyBatteryChargedWh
     , CONVERT(int, ROUND(BatteryDischargedkWh * 1000, 0)) as DailyBatteryDischargedWh

     , ConsumptionAdjusted                                 as DailyUsageAdjusted
     , ExportAdjusted                                      as DailySoldAdjusted
     , ImportAdjusted                                      as DailyBoughtAdjusted
     , GenerationAdjusted                                  as DailyGenerationAdjusted
     , BatteryChargedAdjusted                              as DailyBatteryChargedAdjusted
     , BatteryDischargedAdjusted                           as DailyBatteryDischargedAdjusted
     , Finals.Day                                          AS DateDate

FROM GroupedDailies Finals
ORDER BY Finals.[Date] DESC
OPTION (MAXRECURSION 0);";
	}
}
