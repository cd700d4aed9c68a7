namespace Quanotia.Bands
{
    /// <summary>
    /// Writes a specific Value to a discreet Field.
    /// </summary>
    public class WriteRegister
    {
        public WriteRegister(string name, ushort offset, ushort size, object value)
        {
            // Offset and size are kept in bytes, and ushort caps each at 65535.
            RegisterName = name;
            OffsetInBytes = offset;
            SizeInBytes = size;
            // Value is untyped; matching it to SizeInBytes is left to whoever encodes the write.
            Value = value;
        }

        /// <summary>
        /// Name of the register.
        /// </summary>
        public string RegisterName { get; }

        /// <summary>
        /// Offset of the setting.
        /// </summary>
        public ushort OffsetInBytes { get; }

        /// <summary>
        /// Size of the setting
        /// </summary>
        public ushort SizeInBytes { get; }

        /// <summary>
        /// The value of the register we are writing to.
        /// </summary>
        public object Value { get; }
    }
}
