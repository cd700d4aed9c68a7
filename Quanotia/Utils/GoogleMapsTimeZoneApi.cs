/*
 * Looks up a coordinate's time zone through the Google Maps Time Zone web API and converts the
 * returned IANA zone id to a Windows zone id with TimeZoneConverter. GoogleMapsTimeZoneApiResponse
 * is the JSON shape the reply is deserialized into, and only its TimeZoneId is used.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using TimeZoneConverter;

namespace Quanotia.Utils
{
    public class GoogleMapsTimeZoneApiResponse
    {
        [JsonProperty("dstOffset")]
        public int DstOffset { get; set; }

        [JsonProperty("rawOffset")]
        public int RawOffset { get; set; }

        [JsonProperty("timeZoneId")]
        public string TimeZoneId { get; set; }

        [JsonProperty("timeZoneName")]
        public string TimeZoneName { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }
    }

    public class GoogleMapsTimeZoneApi : ITimeZoneApi
    {
        private readonly string apiKey;
        private readonly HttpMessageHandler httpMessageHandler;
        private readonly HttpClient httpClient;

        private const string TimeZoneApiBaseUri = "https://maps.googleapis.com/maps/api/timezone/json";

        /// <summary>
        /// One HttpClient is built per instance over the supplied handler, so every call on this
        /// instance shares it and tests can inject their own handler.
        /// </summary>
        public GoogleMapsTimeZoneApi(string apiKey, HttpMessageHandler httpMessageHandler)
        {
            this.apiKey = apiKey ?? throw new ArgumentNullException(nameof(apiKey));
            this.httpMessageHandler = httpMessageHandler ?? throw new ArgumentNullException(nameof(httpMessageHandler));
            this.httpClient = new HttpClient(httpMessageHandler);
        }

        /// <summary>
        /// lat and lon go into the query exactly as given, and timestamp=0 asks for the zone as of
        /// the Unix epoch. Returns an empty string when the reply carries no zone id.
        /// </summary>
        public async Task<string> GetTimeZoneAsync(string lat, string lon)
        {
            //Get the current time zone ID
            var url = $"{TimeZoneApiBaseUri}?location={lat},{lon}&timestamp=0&key={apiKey}";

            var response = await httpClient.GetAsync(url).ConfigureAwait(false);
            var content = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

            var apiResponse = JsonConvert.DeserializeObject<GoogleMapsTimeZoneApiResponse>(content);
            var windowsTz = "";
            if (apiResponse.TimeZoneId != null)
            {
                var ianaTz = apiResponse.TimeZoneId;
                windowsTz = TZConvert.IanaToWindows(ianaTz);
            }

            return windowsTz;
        }
    }
}
