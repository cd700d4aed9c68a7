namespace Quanotia.Contracts.Api.RegisterInverter.LegacyWebApi {
    /// <summary>
    /// Swagger-friendly return class to wrap both success and failure responses for the RegisterInverter/{snSplit} endpoint.
    /// </summary>
    public class LegacyWebApiRegisterInverterResponseDto {

        /// <summary>
        /// Holds both outcomes in one body. The exception message is null unless saving the solar
        /// information failed.
        /// </summary>
        public LegacyWebApiRegisterInverterResponseDto(SaveCustomerInformationResponseDto saveCustomerResponse, string saveSolarInformationExceptionMessage) {
            SaveCustomerResponse = saveCustomerResponse;
            SaveSolarInformationExceptionMessage = saveSolarInformationExceptionMessage;
        }
        public SaveCustomerInformationResponseDto SaveCustomerResponse { get; }
        public string SaveSolarInformationExceptionMessage { get; }

    }
}
