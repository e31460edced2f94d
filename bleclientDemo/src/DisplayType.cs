using System;

namespace nsoftware.Demos
{
    /// <summary>
    /// Indicates how to format a binary value for display.
    /// </summary>
    public enum DisplayType
    {
        /// <summary>
        /// Value should be displayed as space-delimited hexadecimal bytes.
        /// </summary>
        HexBytes,

        /// <summary>
        /// Value should be displayed as a <see cref="Boolean"/> value.
        /// </summary>
        Boolean,

        /// <summary>
        /// Value should be displayed as an <see cref="Byte"/> value.
        /// </summary>
        UInt8,

        /// <summary>
        /// Value should be displayed as an <see cref="UInt16"/> value.
        /// </summary>
        UInt16,

        /// <summary>
        /// Value should be displayed as an <see cref="UInt32"/> value.
        /// </summary>
        UInt32,

        /// <summary>
        /// Value should be displayed as an <see cref="UInt64"/> value.
        /// </summary>
        UInt64,

        /// <summary>
        /// Value should be displayed as an <see cref="SByte"/> value.
        /// </summary>
        SInt8,

        /// <summary>
        /// Value should be displayed as an <see cref="Int16"/> value.
        /// </summary>
        SInt16,

        /// <summary>
        /// Value should be displayed as an <see cref="Int32"/> value.
        /// </summary>
        SInt32,

        /// <summary>
        /// Value should be displayed as an <see cref="Int64"/> value.
        /// </summary>
        SInt64,

        /// <summary>
        /// Value should be displayed as a <see cref="Single"/> value.
        /// </summary>
        Float32,

        /// <summary>
        /// Value should be displayed as a <see cref="Double"/> value.
        /// </summary>
        Float64,

        /// <summary>
        /// Value should be displayed in UTF-8 format.
        /// </summary>
        UTF8,

        /// <summary>
        /// Value should be displayed in UTF-16 format.
        /// </summary>
        UTF16,

        /// <summary>
        /// Value should be displayed in user-defined format.
        /// </summary>
        Custom
    }
}
