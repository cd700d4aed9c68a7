/*
 * Pairs a firmware threshold with a minimum off-grid SoC; a null firmware matches any version.
 */
namespace Quanotia.Contracts.Configuration;

public class MinOffgridSocDto
{
    public double? FirmWare { get; set; }
    public int Value { get; set; }
}
