/*
 * Describes a BLE device by its Guid, name and signal strength, plus settable connection flags and
 * a serial number. Equality, hashing and the == and != operators all depend only on Id, so two
 * instances with different names, RSSI or flags compare equal when their Ids match.
 */
using System;
using System.Collections.Generic;

namespace Quanotia.Mobile.Installer.Contracts.Ble
{
    public class BleDeviceDto : IEquatable<BleDeviceDto>
    {
        public BleDeviceDto(Guid uuid, string name, int rssi)
        {
            Id = uuid;
            Name = name;
            Rssi = rssi;
        }

        public Guid Id { get; }

        public string Name { get; }

        public int Rssi { get; }

        public bool IsConnected { get; set; }

        public bool IsRoss1Device { get; set; }

        public string SerialNumber { get; set; }

        public string DisplayName
        {
            get
            {
                // Names starting with "RB" are shown unchanged; otherwise a non-blank serial is
                // appended, e.g. Name "Inv" with SerialNumber "123" gives "Inv (123)", and a blank
                // serial gives "Inv".
                if (Name?.StartsWith("RB") ?? false)
                {
                    return Name;
                }
                return Name + (string.IsNullOrWhiteSpace(SerialNumber) ? string.Empty : " (" + SerialNumber + ")");
            }
        }
        public bool IsEmsInverter { get; set; }
        public bool IsOnlineApiInstallation => IsEmsInverter;

        public override bool Equals(object obj)
        {
            return Equals(obj as BleDeviceDto);
        }

        public bool Equals(BleDeviceDto other)
        {
            return other != null && Id == other.Id;
        }

        public override int GetHashCode()
        {
            int hashCode = 944488388;
            // Hashes only Id, matching Equals, so equal devices land in the same hash bucket.
            hashCode = hashCode * -1521134295 + Id.GetHashCode();
            return hashCode;
        }

        public override string ToString()
        {
            return base.ToString() + (Id, Name, Rssi).ToString();
        }

        /// <summary>
        /// The default comparer handles null operands before calling Equals, so null == null is
        /// true and a null compared with an instance is false.
        /// </summary>
        public static bool operator ==(BleDeviceDto dto1, BleDeviceDto dto2)
        {
            return EqualityComparer<BleDeviceDto>.Default.Equals(dto1, dto2);
        }

        public static bool operator !=(BleDeviceDto dto1, BleDeviceDto dto2)
        {
            return !(dto1 == dto2);
        }
    }
}
