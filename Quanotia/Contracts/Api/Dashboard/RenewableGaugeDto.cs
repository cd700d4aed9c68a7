/*
 * Holds renewable-share percentages for a site id over today, seven, thirty and ninety days; each
 * percentage may be null, while the id is required.
 */
using System;

namespace Quanotia.Contracts.Api.Dashboard
{
    public class RenewableGaugeDto
    {
        public RenewableGaugeDto(
            string id,
            int? percentageRenewableToday,
            int? percentageRenewableSevenDays, 
            int? percentageRenewableThirtyDays, 
            int? percentageRenewableNinetyDays)
        {
            Id = id ?? throw new ArgumentNullException(nameof(id));
            PercentageRenewableToday = percentageRenewableToday;
            PercentageRenewableSevenDays = percentageRenewableSevenDays;
            PercentageRenewableThirtyDays = percentageRenewableThirtyDays;
            PercentageRenewableNinetyDays = percentageRenewableNinetyDays;
        }

        /// <summary>
        /// Omits the today figure by passing default, which for int? is null, so
        /// PercentageRenewableToday stays empty.
        /// </summary>
        public RenewableGaugeDto(
            string id,
            int? percentageRenewableSevenDays,
            int? percentageRenewableThirtyDays,
            int? percentageRenewableNinetyDays)
            : this(id,
                default,
                percentageRenewableSevenDays,
                percentageRenewableThirtyDays,
                percentageRenewableNinetyDays)
        {

        }

        /// <summary>
        /// Builds a gauge whose four percentages are all null; a null id still throws
        /// ArgumentNullException through the main constructor.
        /// </summary>
        public static RenewableGaugeDto EmptyWith(string id) => new RenewableGaugeDto(id, default, default, default, default);

        public string Id { get; }

        public int? PercentageRenewableToday { get; }

        public int? PercentageRenewableSevenDays { get; }

        public int? PercentageRenewableThirtyDays { get; }

        public int? PercentageRenewableNinetyDays { get; }
    }
}
