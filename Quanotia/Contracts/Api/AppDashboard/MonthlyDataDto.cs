/*
 * Wraps one monthly series of labelled months, keeping the very list passed in.
 */
using System.Collections.Generic;

namespace Quanotia.Contracts.Api.AppDashboard
{
    public class MonthlyDataDto
    {
        public MonthlyDataDto(List<MonthlyEnergyLabelDto> months)
        {
            Months = months;
        }

        public List<MonthlyEnergyLabelDto> Months { get; }
    }
}
