/*
 * Pairs an EnergyFlowInput with an EnergyFlowDto2 so that both travel together as one immutable
 * result.
 */
using Quanotia.Dashboard;

namespace Quanotia.Contracts.Dashboard.ViewModels;

public class EnergyFlowExtendedDto
{
    public EnergyFlowExtendedDto(EnergyFlowInput input, EnergyFlowDto2 flow)
    {
        Input = input;
        Flow = flow;
    }

    public EnergyFlowInput Input { get; }
    public EnergyFlowDto2 Flow { get; }
}
