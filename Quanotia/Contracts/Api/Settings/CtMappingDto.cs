/*
 * Read-only shapes describing meters: MetersDto wraps an array of MeterDto, each MeterDto pairs a
 * MeterRole with an array of CtDto, and each CtDto holds a CT number, a CtRole and a nullable
 * electronic flip flag.
 */
namespace Quanotia.Contracts.Api.Settings
{
    public class CtDto
    {
        public CtDto(int ctNumber, CtRole role, bool? isElectronicallyFlipped)
        {
            CtNumber = ctNumber;
            Role = role;
            IsElectronicallyFlipped = isElectronicallyFlipped;
        }

        public int CtNumber { get; }
        public CtRole Role { get;  }
        /// <summary>
        /// Computed on every read from Role.
        /// </summary>
        public string RoleString => GetRoleString();
        public bool? IsElectronicallyFlipped { get;  }

        /// <summary>
        /// Maps Role to display text; None shows as "Unused" and any value not listed shows as
        /// "Unknown".
        /// </summary>
        private string GetRoleString()
        {
            switch (Role)
            {
               case CtRole.None:
                    return "Unused";
                case CtRole.Grid:
                    return "Grid";
                case CtRole.ThirdParty:
                    return "Third Party";
                case CtRole.ThirdPartyOpposite:
                    return "Third Party Opposite";
                default:
                    return "Unknown";                
            }
        }
    }

    public class MeterDto
    {
        public MeterRole Role { get;  }
        public CtDto[] Cts { get;  }

        /// <summary>
        /// The array reference is stored as passed, with no copy or null check.
        /// </summary>
        public MeterDto(MeterRole role, CtDto[] cts)
        {
            Role = role;
            Cts = cts;
        }
    }

    public class MetersDto
    {
        public MeterDto[] Meters { get; }

        public MetersDto(MeterDto[] meters)
        {
            Meters = meters;
        }
    }
}
