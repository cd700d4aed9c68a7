using System;

namespace Quanotia.Data.Models
{
    /// <summary>
    /// One row of dbo.ProductForecastHistoryReport: a day's forecast and real generation for a
    /// site's product, with the owner's feedback.
    /// </summary>
    public class ProductForecastHistoryReportDto
    {
        public Guid Id { get; set; }
        public string QuanotiaProductSn { get; set; }
        public string ProductOwnerId { get; set; }
        public DateTime Date { get; set; }
        public decimal? ForecastGeneration { get; set; }
        public decimal? RealGeneration { get; set; }
        public decimal? TomorrowForecastGeneration { get; set; }
        public decimal? AccuracyRate { get; set; }
        public int? FeedbackType { get; set; }
        public string FeedbackContent { get; set; }
        public DateTime CreatedAt { get; set; }
        public string SiteId { get; set; }
    }
}
