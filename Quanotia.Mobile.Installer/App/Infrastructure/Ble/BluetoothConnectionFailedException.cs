namespace Quanotia.Mobile.Installer.App.Infrastructure.Ble
{
    using System;
    using System.Collections.Generic;
    using Quanotia.Mobile.Installer.Contracts.Ble;
    using JetBrains.Annotations;
    using Polly;

    /// <summary>
    /// An exception thrown when the watch simply is not responding to our retry attempts
    /// </summary>
    [PublicAPI]
    public class BluetoothConnectionFailedException : AggregateException, IHasContext
    {
        /// <summary>
        /// The message is stored here because AggregateException would otherwise build its own text
        /// from the inner exceptions.
        /// </summary>
        private readonly string message;


        /// <summary>
        /// Creates a new instance of the <see cref="BluetoothConnectionFailedException"/> class
        /// </summary>
        public BluetoothConnectionFailedException(
            string message,
            IEnumerable<Exception> exceptions,
            BleDeviceDto device,
            Context context)
            : base(exceptions)
        {
            this.message = message;
            this.Device = device;
            this.Context = context;
        }

        /// <summary>
        /// Gets a message that describes the current exception.
        /// </summary>
        public override string Message => this.message;

        /// <summary>
        ///     Gets the bluetooth device <see cref="BleDeviceDto.Id" />
        /// </summary>
        public BleDeviceDto Device { get; }

        /// <inheritdoc cref="IHasContext.Context" />
        public Context Context { get; }
    }
}
