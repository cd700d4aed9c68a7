using System;
using System.Collections;

namespace Quanotia.Mobile.Installer.Contracts.Ble
{
    /// <summary>
    /// Thrown when a tagged operation times out.
    /// </summary>
    public class BleOperationTimeoutException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BleOperationTimeoutException"/> class.
        /// </summary>
        /// <param name="message">Message.</param>
        /// <param name="currentTargetDevice"> target device for the current tagged BLE Operation </param>
        /// <param name="context"> error context of this exception </param>
        public BleOperationTimeoutException(string message, BleDeviceDto currentTargetDevice, IDictionary context)
            : base(message)
        {
            // Context is kept by reference, so tags added later by the caller appear here too.
            this.CurrentTargetDevice = currentTargetDevice;
            this.Context = context;
        }

        /// <summary>
        /// Gets or sets the target device for the current tagged BLE Operation
        /// </summary>
        /// <value>
        /// The current target device for the BLE operation failed.
        /// </value>
        public BleDeviceDto CurrentTargetDevice { get; set; }

        /// <summary>
        /// Gets the error context for the exception, including the tags associated
        /// with the operation.
        /// </summary>
        public IDictionary Context { get; }
    }
}
