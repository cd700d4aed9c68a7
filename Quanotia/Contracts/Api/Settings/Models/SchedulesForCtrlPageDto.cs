/*
 * Bundles everything a control page shows about schedules into one immutable object: the inverter
 * operation, the relays (one view model each) and the smart relay operation.
 */
using System.Collections.Generic;

namespace Quanotia.Contracts.Api.Settings.Models
{
    public class SchedulesForCtrlPageDto
    {
        /// <summary>
        /// Each part is stored by reference and none is checked for null, so a consumer must handle
        /// a missing inverter or smart relay part itself.
        /// </summary>
        public SchedulesForCtrlPageDto(InverterOperationViewModel inverterOperation, IEnumerable<RelayOperationViewModel> relayOperation, SmartRelayOperationViewModel smartRelayOperation)
        {
            InverterOperation = inverterOperation;
            RelayOperation = relayOperation;
            SmartRelayOperation = smartRelayOperation;
        }

        public InverterOperationViewModel InverterOperation { get; }
        public IEnumerable<RelayOperationViewModel> RelayOperation { get; }
        public SmartRelayOperationViewModel SmartRelayOperation { get; }        
    }
}
