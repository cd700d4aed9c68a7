/*
 * Holds the three terms-and-conditions endpoints: a blob, a JSON blob and a what's-this link, all
 * fixed at construction.
 */
using System;

namespace Quanotia.Public.Subscriptions
{
    public class TermsAndConditionOptionsDto
    {
        public TermsAndConditionOptionsDto(Uri termsAndConditionsBlobEndPointUri, Uri termsAndConditionsJsonBlobEndPointUri, Uri termsAndConditionsWhatsThisUrl)
        {
            // Each argument is required; a null throws ArgumentNullException naming that
            // parameter, so an instance built here never holds a null Uri.
            TermsAndConditionsBlobEndPointUri = termsAndConditionsBlobEndPointUri ?? throw new ArgumentNullException(nameof(termsAndConditionsBlobEndPointUri));
            TermsAndConditionsJsonBlobEndPointUri = termsAndConditionsJsonBlobEndPointUri ?? throw new ArgumentNullException(nameof(termsAndConditionsJsonBlobEndPointUri));
            TermsAndConditionsWhatsThisUrl = termsAndConditionsWhatsThisUrl ?? throw new ArgumentNullException(nameof(termsAndConditionsWhatsThisUrl));
        }

        public Uri TermsAndConditionsBlobEndPointUri { get; }
        public Uri TermsAndConditionsJsonBlobEndPointUri { get; }
        public Uri TermsAndConditionsWhatsThisUrl { get; }
    }
}
