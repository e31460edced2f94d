/*
 * Enumerates the formats a value can be interpreted as. These include booleans, sub-byte fields,
 * signed and unsigned integers of widths from 8 to 128 bits, floating-point kinds, UTF-8 and
 * UTF-16 strings, and a struct form.
 */
namespace nsoftware.IPWorksBLE
{
  public enum ValueFormats
  { 
    /// <summary>
    /// Zero, so a default-initialized ValueFormats field reads as vfUndefined.
    /// </summary>
    vfUndefined      = 0,
    vfBoolean        = 1,
    vf2Bit           = 2,
    vfNibble         = 3,
    vfUInt8          = 4,
    vfUInt12         = 5,
    vfUInt16         = 6,
    vfUInt24         = 7,
    vfUInt32         = 8,
    vfUInt48         = 9,
    vfUInt64         = 10,
    vfUInt128        = 11,
    vfSInt8          = 12,
    vfSInt12         = 13,
    vfSInt16         = 14,
    vfSInt24         = 15,
    vfSInt32         = 16,
    vfSInt48         = 17,
    vfSInt64         = 18,
    vfSInt128        = 19,
    vfFloat32        = 20,
    vfFloat64        = 21,
    vfSFloat         = 22,
    vfFloat          = 23,
    vfDUInt16        = 24,
    vfUtf8Str        = 25,
    vfUtf16Str       = 26,
    vfStruct         = 27
  }

}
