namespace Quanotia.Mobile.Installer.App.Infrastructure.Ble
{
    using System.Collections.Generic;
    using global::Plugin.BLE.Abstractions.Contracts;

    /// <summary>
    ///     A comparer to be used in a <see cref="HashSet{T}"/> implementation to stop returning duplicate Bluetooth device entries
    /// </summary>
    public class BleDeviceEqualityComparer : IEqualityComparer<IDevice>
    {
        #region Implementation of IEqualityComparer<in IDevice>

        /// <summary>
        /// Determines whether the specified objects are equal.
        /// </summary>
        /// <param name="x">The first object of type <paramref name="x" /> to compare.</param>
        /// <param name="y">The second object of type <paramref name="y" /> to compare.</param>
        /// <returns>
        /// true if the specified objects are equal; otherwise, false.
        /// </returns>
        public bool Equals(IDevice x, IDevice y) => x.Id == y.Id;

        /// <summary>
        /// Returns a hash code for the specified object.
        /// </summary>
        /// <param name="obj">The <see cref="T:System.Object" /> for which a hash code is to be returned.</param>
        /// <returns>A hash code for the specified object.</returns>
        /// <exception cref="System.ArgumentNullException">
        /// The type of <paramref name="obj" /> is a reference type and
        /// <paramref name="obj" /> is null.</exception>
        public int GetHashCode(IDevice obj) => obj.GetHashCode();

        #endregion
    }
}
