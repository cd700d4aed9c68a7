/*
 * Pairs an installation LocalDate with a caller-supplied flag; the flag is stored as passed, not
 * derived from the date here.
 */
using NodaTime;

namespace Quanotia.Contracts.Api
{
    public class InstallationDateDto
    {
        public InstallationDateDto(LocalDate installationLocalDate, bool isInstallationLocalDateAfterAS4777Applied)
        {
            InstallationDate = installationLocalDate;
            IsInstallationLocalDateAfterAS4777Applied = isInstallationLocalDateAfterAS4777Applied;
        }

        public LocalDate InstallationDate { get; }
        public bool IsInstallationLocalDateAfterAS4777Applied { get; }
    }
}
