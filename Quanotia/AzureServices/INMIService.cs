/*
 * Contract for validating an NMI string, optionally checked against an Australian state and
 * installation date.
 */
using Quanotia.Contracts.NMI;
using Quanotia.Utils;
using System;

namespace Quanotia.AzureServices
{
    public interface INMIService
    {
        NMIValidationDto ValidationForState(string nmi, AustralianState? state, DateTime? installedDate = null);

        bool IsValid(string nmi);
    }
}
