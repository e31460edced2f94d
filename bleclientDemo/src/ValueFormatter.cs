/*
 * Converts between raw byte arrays and display text for a chosen DisplayType, and keeps a file of
 * custom formats keyed by identifier. BytesToFormattedValue and FormattedValueToBytes are mirror
 * conversions. The first decodes bytes through BitConverter or a text encoding and reports any
 * failure as bracketed text instead of throwing. The second parses text and lets parse errors
 * reach the caller. ParseDisplayType and DisplayTypeToString map between enum values and names,
 * and LoadCustomFormats and SaveCustomFormats read and rewrite CustomFormats.txt, both first
 * creating it from a built-in default list when it is missing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;


namespace nsoftware.Demos
{
    /// <summary>
    /// Static helpers with no instance state; the only shared resource is the custom-formats file
    /// named by CUSTOM_FORMATS_FILE, which the load, save and ensure-exists methods all open by
    /// that relative name.
    /// </summary>
    public class ValueFormatter
    {
        /// <summary>
        /// A bare relative name, so the file is resolved against the process's current working
        /// directory, not the executable's folder.
        /// </summary>
        private const string CUSTOM_FORMATS_FILE = "CustomFormats.txt";

        /// <summary>
        /// Decodes bytes into a display string for the given format. Every exception, including
        /// those from a CustomFormat, is caught and returned as "[Exception: message]", so callers
        /// always get a string back. Numeric decoding uses BitConverter, which follows the
        /// machine's byte order; on a little-endian machine the first byte is the lowest-order
        /// byte.
        /// </summary>
        public static string BytesToFormattedValue(byte[] bytes, DisplayType format, CustomFormat customFormat = null)
        {
			try
			{
				switch (format)
				{
					case DisplayType.HexBytes:
						// Produces dash-separated uppercase pairs such as "0A-FF", which
						// HexStringToBytes accepts again because it strips dashes.
						return System.BitConverter.ToString(bytes);
					case DisplayType.Boolean:
						// Reads only the first byte: any nonzero value gives "True", and an empty
						// array throws and ends up as the bracketed exception text.
						return System.BitConverter.ToBoolean(bytes, 0).ToString();
					case DisplayType.UInt8:
						// Extra bytes are ignored, and an empty array throws an index error that
						// the catch turns into text.
						return bytes[0].ToString();
					case DisplayType.UInt16:
						// Short input is zero-extended at the end so BitConverter has enough
						// bytes. On a little-endian machine {0x34} becomes {0x34, 0x00} and reads
						// as 52. Longer input is left as is and only its first two bytes are read.
						bytes = PadBytes(bytes, 2);
						return System.BitConverter.ToUInt16(bytes, 0).ToString();
					case DisplayType.UInt32:
						bytes = PadBytes(bytes, 4);
						return System.BitConverter.ToUInt32(bytes, 0).ToString();
					case DisplayType.UInt64:
						bytes = PadBytes(bytes, 8);
						return System.BitConverter.ToUInt64(bytes, 0).ToString();
					// Maps the unsigned byte into the signed range by subtracting 256 for values
					// of 128 and up, so 0xFF (255) becomes -1 and 0x80 (128) becomes -128.
					case DisplayType.SInt8:
						if (bytes[0] < 128)
							return ((sbyte)bytes[0]).ToString();
						else
							return ((sbyte)(bytes[0] - 256)).ToString();
					case DisplayType.SInt16:
						bytes = PadBytes(bytes, 2);
						return System.BitConverter.ToInt16(bytes, 0).ToString();
					case DisplayType.SInt32:
						bytes = PadBytes(bytes, 4);
						return System.BitConverter.ToInt32(bytes, 0).ToString();
					case DisplayType.SInt64:
						bytes = PadBytes(bytes, 8);
						return System.BitConverter.ToInt64(bytes, 0).ToString();
					case DisplayType.Float32:
						// Floats get no padding, so fewer than 4 bytes (or 8 for Float64) throws
						// and is shown as bracketed exception text.
						return System.BitConverter.ToSingle(bytes, 0).ToString();
					case DisplayType.Float64:
						return System.BitConverter.ToDouble(bytes, 0).ToString();
					case DisplayType.UTF8:
						return System.Text.Encoding.UTF8.GetString(bytes);
					case DisplayType.UTF16:
						// Encoding.Unicode is little-endian UTF-16, so each character takes two
						// bytes with the low byte first.
						return System.Text.Encoding.Unicode.GetString(bytes);
					case DisplayType.Custom:
						// A missing CustomFormat yields placeholder text here, whereas
						// FormattedValueToBytes throws in the same case.
						if (customFormat != null)
							return customFormat.GetFormattedValue(bytes);
						else
							return "[Custom format not configured]";
					default:
						return "[Unknown display type]";
				}
			}
			catch (Exception ex)
			{
				// Only the message is kept; the exception type and stack are dropped from what the
				// caller sees.
				return "[Exception: " + ex.Message + "]";
			}
        }

        /// <summary>
        /// Turns user-entered text back into bytes for the given format. There is no catch, so
        /// FormatException, OverflowException and ArgumentException from the parsers or from the
        /// checks below reach the caller. Numeric types come back at full width, e.g. UInt32 always
        /// yields 4 bytes, and the number parsers use the current culture.
        /// </summary>
        public static byte[] FormattedValueToBytes(string value, DisplayType format, CustomFormat customFormat = null)
        {
			
            switch (format)
            {
                case DisplayType.HexBytes:
					return HexStringToBytes(value);
				case DisplayType.Boolean:
					// bool.Parse accepts "True" or "False" in any case, and BitConverter writes a
					// single byte, 1 or 0.
					return System.BitConverter.GetBytes(bool.Parse(value));
				case DisplayType.UInt8:
					return new byte[] { byte.Parse(value) };
				case DisplayType.UInt16:
					return System.BitConverter.GetBytes(UInt16.Parse(value));
				case DisplayType.UInt32:
					return System.BitConverter.GetBytes(UInt32.Parse(value));
				case DisplayType.UInt64:
					return System.BitConverter.GetBytes(UInt64.Parse(value));
				case DisplayType.SInt8:
					// Parses as signed and masks to the low 8 bits, so "-1" gives int 255 and the
					// byte 0xFF, which BytesToFormattedValue turns back into -1.
					return new byte[] { (byte)(sbyte.Parse(value) & 0xFF) };
				case DisplayType.SInt16:
					return System.BitConverter.GetBytes(Int16.Parse(value));
				case DisplayType.SInt32:
					return System.BitConverter.GetBytes(Int32.Parse(value));
				case DisplayType.SInt64:
					return System.BitConverter.GetBytes(Int64.Parse(value));
				case DisplayType.Float32:
					// float.Parse follows the current culture, so the decimal separator expected
					// depends on the machine's regional settings.
					return System.BitConverter.GetBytes(float.Parse(value));
				case DisplayType.Float64:
					return System.BitConverter.GetBytes(double.Parse(value));
				case DisplayType.UTF8:
					return System.Text.Encoding.UTF8.GetBytes(value);
				case DisplayType.UTF16:
					return System.Text.Encoding.Unicode.GetBytes(value);
				case DisplayType.Custom:
					// Unlike the decoding direction, a custom format is mandatory here, and its
					// absence is reported as an ArgumentException naming customFormat.
					if (customFormat == null)
						throw new ArgumentException("No CustomFormat given.", "customFormat");
					return customFormat.GetBytes(value);
				default:
					throw new ArgumentException("Unknown format given.", "format");
			}
        }

        /// <summary>
        /// Matching is exact and case-sensitive, and it accepts both the spaced display names that
        /// DisplayTypeToString produces and the bare enum names, so either spelling round-trips.
        /// </summary>
        public static DisplayType ParseDisplayType(string dtString)
        {
            switch (dtString)
            {
                case "Hex Bytes":
                case "HexBytes":
                    return DisplayType.HexBytes;
                case "Boolean":
                    return DisplayType.Boolean;
                case "UInt8":
                    return DisplayType.UInt8;
                case "UInt16":
                    return DisplayType.UInt16;
                case "UInt32":
                    return DisplayType.UInt32;
                case "UInt64":
                    return DisplayType.UInt64;
                case "SInt8":
                    return DisplayType.SInt8;
                case "SInt16":
                    return DisplayType.SInt16;
                case "SInt32":
                    return DisplayType.SInt32;
                case "SInt64":
                    return DisplayType.SInt64;
                case "Float32":
                    return DisplayType.Float32;
                case "Float64":
                    return DisplayType.Float64;
                case "UTF-8":
                case "UTF8":
                    return DisplayType.UTF8;
                case "UTF-16":
                case "UTF16":
                    return DisplayType.UTF16;
                case "Custom Format":
                case "Custom":
                    return DisplayType.Custom;
                default:
                    // Any unrecognised text, including null, which a string switch sends to
                    // default, silently becomes HexBytes rather than failing.
                    return DisplayType.HexBytes;
            }
        }

        /// <summary>
        /// Only three values get spaced display names; the rest use the enum member name, which
        /// ParseDisplayType also accepts, so the output of this method always parses back to the
        /// same value.
        /// </summary>
        public static string DisplayTypeToString(DisplayType dt)
        {
            if (dt == DisplayType.HexBytes)
                return "Hex Bytes";
            else if (dt == DisplayType.UTF8)
                return "UTF-8";
            else if (dt == DisplayType.UTF16)
                return "UTF-16";
            else
                return dt.ToString();
        }

        /// <summary>
        /// Zero-extends input at the end to at least length bytes. Input already long enough is
        /// returned as the same array, not a copy, so callers must not assume they own a fresh
        /// buffer.
        /// </summary>
        public static byte[] PadBytes(byte[] input, int length)
        {
            if (input.Length >= length)
                return input;

            byte[] padded = new byte[length];
            // The new array starts zeroed, so copying the input to the front leaves zeros after
            // it; {0x01} padded to 4 gives {0x01, 0x00, 0x00, 0x00}.
            System.Array.Copy(input, padded, input.Length);
            return padded;
        }

        /// <summary>
        /// Parses pairs of hex digits into bytes, in either letter case. "0a 1B" becomes "0a1B" and
        /// then {0x0A, 0x1B}, and an empty string gives an empty array.
        /// </summary>
        private static byte[] HexStringToBytes(string data)
        {
            // Both BitConverter's dash style and space-separated input reduce to a plain digit run
            // before pairing.
            data = data.Replace("-", "").Replace(" ", ""); //remove any separators users might have chosen to add in

            int length = data.Length;
            // With an odd number of digits the loop's last Substring runs past the end and throws,
            // and a non-hex pair makes Convert.ToByte throw FormatException; neither is caught
            // here.
            byte[] output = new byte[length / 2];
            for (int i = 0; i < length; i += 2)
                output[i / 2] = System.Convert.ToByte(data.Substring(i, 2), 16);

            return output;
        }

        /// <summary>
        /// Builds an identifier-to-format map from CustomFormats.txt, sorted by key. A line is
        /// skipped if it has no '=' or an empty side. A line whose CustomFormat cannot be built is
        /// logged to the console and skipped, so one bad line does not stop the rest from loading.
        /// </summary>
        public static SortedDictionary<string, CustomFormat> LoadCustomFormats()
        {
			SortedDictionary<string, CustomFormat> customFormats = new SortedDictionary<string, CustomFormat>();
			// Must run before the reader opens the file, otherwise the very first run would fail
			// to find it; on that run the built-in defaults are written and then read back.
			EnsureCustomFormatFilesExist();

			//Load CustomFormats.txt
			using (StreamReader sr = new StreamReader(CUSTOM_FORMATS_FILE))
            {
                string line = null;
                while ((line = sr.ReadLine()) != null)
                {
					try
					{
						// Get characteristic/descriptor id
						int pos = line.IndexOf('=');
						// Splits at the first '=' only, so the format part may itself contain '='
						// characters.
						if (pos < 0)
							continue;
						// Identifiers are trimmed and upper-cased, so ids differing only in letter
						// case collapse to one key. When ids repeat, the indexer assignment below
						// lets the later line win.
						string id = line.Substring(0, pos).Trim().ToUpper();
						string format = line.Substring(pos + 1).Trim();

						if (string.IsNullOrEmpty(id) || string.IsNullOrEmpty(format))
							continue;

						customFormats[id] = new CustomFormat(format);
					}
					catch (Exception ex)
					{
						// Failures are written to standard output only; the caller gets no signal
						// of which lines were dropped.
						Console.WriteLine(ex.ToString());
					}
				}
            }

            return customFormats;
        }

        /// <summary>
        /// Rewrites the whole file from the map, one "key=format" line per entry in the map's
        /// sorted order. Keys are written as given and are upper-cased only on the next load. A
        /// saved entry loads again only if its CustomFormat.ToString text is accepted by the
        /// CustomFormat constructor.
        /// </summary>
        public static void SaveCustomFormats(SortedDictionary<string, CustomFormat> customFormats)
        {
            EnsureCustomFormatFilesExist();
            // The writer opens without append, so the existing file, or the defaults just created
            // by the call above, is fully replaced by the map's contents.
            using (StreamWriter sw = new StreamWriter(CUSTOM_FORMATS_FILE))
            {
                foreach (KeyValuePair<string, CustomFormat> kvp in customFormats)
                {
					try
					{
						// A failure for one entry is logged and skipped, and the remaining entries
						// are still written.
						sw.WriteLine("{0}={1}", kvp.Key, kvp.Value.ToString());
					}
					catch (Exception ex)
					{
						Console.WriteLine(ex.ToString());
					}
				}
			}
        }

        /// <summary>
        /// Creates the formats file with the built-in defaults when it is missing. Once any file
        /// exists, even an empty or partly written one, it is left untouched and the defaults are
        /// not written again.
        /// </summary>
        private static void EnsureCustomFormatFilesExist()
        {
            if (!System.IO.File.Exists(CUSTOM_FORMATS_FILE))
            {
                // The file is created as soon as the writer opens, so if the write below fails, an
                // empty or partial file remains and later calls treat it as existing.
                using (StreamWriter sw = new StreamWriter(CUSTOM_FORMATS_FILE))
                {
					try
					{
						sw.Write(GetDefaultCustomFormats());
					}
					catch(Exception ex)
					{
						Console.WriteLine(ex.ToString());
					}
                }
            }
        }

        /// <summary>
        /// Supplies the initial file contents as a verbatim multi-line string, one "id=format" line
        /// per entry, with upper-case ids so loading does not change them.
        /// </summary>
        private static string GetDefaultCustomFormats()
        {
            // Each format part is a ';'-separated list of items, each a type name followed by a
            // comma and a number. The type names used ("Hex Bytes", "UTF-8", "UInt8", "SInt16",
            // "Boolean" and so on) are all spellings that ParseDisplayType accepts.
            return
@"00002900-0000-1000-8000-00805F9B34FB=Hex Bytes,2
00002901-0000-1000-8000-00805F9B34FB=UTF-8,0
00002902-0000-1000-8000-00805F9B34FB=Hex Bytes,2
00002903-0000-1000-8000-00805F9B34FB=Hex Bytes,2
00002904-0000-1000-8000-00805F9B34FB=UInt8,1;SInt8,1;Hex Bytes,2;UInt8,1;Hex Bytes,2
00002905-0000-1000-8000-00805F9B34FB=Hex Bytes,2
00002906-0000-1000-8000-00805F9B34FB=Hex Bytes,0
00002907-0000-1000-8000-00805F9B34FB=Hex Bytes,0
00002908-0000-1000-8000-00805F9B34FB=UInt8,1;UInt8,1
00002909-0000-1000-8000-00805F9B34FB=UInt8,1
0000290A-0000-1000-8000-00805F9B34FB=UInt8,1;Hex Bytes,0
0000290B-0000-1000-8000-00805F9B34FB=UInt8,1
0000290C-0000-1000-8000-00805F9B34FB=Hex Bytes,2;UInt8,1;UInt32,3;UInt32,3;UInt8,1;UInt8,1
0000290D-0000-1000-8000-00805F9B34FB=UInt8,1;Hex Bytes,0
0000290E-0000-1000-8000-00805F9B34FB=UInt8,1;Hex Bytes,0
00002A00-0000-1000-8000-00805F9B34FB=UTF-8,0
00002A01-0000-1000-8000-00805F9B34FB=UInt16,2
00002A02-0000-1000-8000-00805F9B34FB=UInt8,1
00002A03-0000-1000-8000-00805F9B34FB=UInt64,6
00002A04-0000-1000-8000-00805F9B34FB=UInt16,2;UInt16,2;UInt16,2;UInt16,2
00002A05-0000-1000-8000-00805F9B34FB=UInt16,2;UInt16,2
00002A06-0000-1000-8000-00805F9B34FB=UInt8,1
00002A07-0000-1000-8000-00805F9B34FB=SInt8,1
00002A08-0000-1000-8000-00805F9B34FB=UInt16,2;UInt16,2;UInt16,2;UInt16,2;UInt16,2;UInt16,2
00002A09-0000-1000-8000-00805F9B34FB=UInt8,1
00002A0A-0000-1000-8000-00805F9B34FB=UInt16,2;UInt16,2;UInt16,2;UInt16,2;UInt16,2;UInt16,2;UInt8,1
00002A0B-0000-1000-8000-00805F9B34FB=UInt16,2;UInt16,2;UInt16,2;UInt16,2;UInt16,2;UInt16,2;UInt8,1;UInt8,1
00002A0C-0000-1000-8000-00805F9B34FB=UInt16,2;UInt16,2;UInt16,2;UInt16,2;UInt16,2;UInt16,2;UInt8,1;UInt8,1
00002A0D-0000-1000-8000-00805F9B34FB=UInt8,1
00002A0E-0000-1000-8000-00805F9B34FB=SInt8,1
00002A0F-0000-1000-8000-00805F9B34FB=SInt8,1;UInt8,1
00002A10-0000-1000-8000-00805F9B34FB=Hex Bytes,1;Hex Bytes,1
00002A11-0000-1000-8000-00805F9B34FB=UInt16,2;UInt16,2;UInt16,2;UInt16,2;UInt16,2;UInt16,2;UInt8,1
00002A12-0000-1000-8000-00805F9B34FB=UInt8,1
00002A13-0000-1000-8000-00805F9B34FB=UInt8,1
00002A14-0000-1000-8000-00805F9B34FB=UInt8,1;UInt8,1;UInt8,1;UInt8,1
00002A15-0000-1000-8000-00805F9B34FB=UInt16,2;UInt16,2;UInt16,2;UInt16,2;UInt16,2;UInt16,2;UInt8,1;UInt8,1;SInt8,1;UInt8,1;UInt8,1;UInt8,1;UInt8,1;UInt8,1
00002A16-0000-1000-8000-00805F9B34FB=UInt8,1
00002A17-0000-1000-8000-00805F9B34FB=UInt8,1;UInt8,1
00002A18-0000-1000-8000-00805F9B34FB=Hex Bytes,1;Hex Bytes,1;Hex Bytes,1;Hex Bytes,1;Hex Bytes,1;Hex Bytes,1;Hex Bytes,1;Hex Bytes,1;Hex Bytes,1
00002A19-0000-1000-8000-00805F9B34FB=UInt8,1
00002A1A-0000-1000-8000-00805F9B34FB=Hex Bytes,1
00002A1B-0000-1000-8000-00805F9B34FB=UInt8,1;Hex Bytes,1
00002A1C-0000-1000-8000-00805F9B34FB=Hex Bytes,1;Hex Bytes,1;Hex Bytes,1;Hex Bytes,1;Hex Bytes,1
00002A1D-0000-1000-8000-00805F9B34FB=UInt8,1
00002A1E-0000-1000-8000-00805F9B34FB=Hex Bytes,1;Hex Bytes,1;Hex Bytes,1;Hex Bytes,1;Hex Bytes,1
00002A1F-0000-1000-8000-00805F9B34FB=SInt16,2
00002A20-0000-1000-8000-00805F9B34FB=SInt16,2
00002A21-0000-1000-8000-00805F9B34FB=UInt16,2
00002A22-0000-1000-8000-00805F9B34FB=UInt8,1
00002A23-0000-1000-8000-00805F9B34FB=UInt64,5;UInt64,5
00002A24-0000-1000-8000-00805F9B34FB=UTF-8,0
00002A25-0000-1000-8000-00805F9B34FB=UTF-8,0
00002A26-0000-1000-8000-00805F9B34FB=UTF-8,0
00002A27-0000-1000-8000-00805F9B34FB=UTF-8,0
00002A28-0000-1000-8000-00805F9B34FB=UTF-8,0
00002A29-0000-1000-8000-00805F9B34FB=UTF-8,0
00002A2A-0000-1000-8000-00805F9B34FB=Hex Bytes,0
00002A2B-0000-1000-8000-00805F9B34FB=UInt16,2;UInt16,2;UInt16,2;UInt16,2;UInt16,2;UInt16,2;UInt8,1;UInt8,1;Hex Bytes,1
00002A2C-0000-1000-8000-00805F9B34FB=UInt16,2
00002A2F-0000-1000-8000-00805F9B34FB=SInt32,4;SInt32,4
00002A30-0000-1000-8000-00805F9B34FB=SInt32,4;SInt32,4;Hex Bytes,3
00002A31-0000-1000-8000-00805F9B34FB=UInt8,1
00002A32-0000-1000-8000-00805F9B34FB=UInt8,1
00002A33-0000-1000-8000-00805F9B34FB=UInt8,1
00002A34-0000-1000-8000-00805F9B34FB=Hex Bytes,1;Hex Bytes,1;Hex Bytes,1;Hex Bytes,1;Hex Bytes,1;Hex Bytes,1;Hex Bytes,1;Hex Bytes,1;Hex Bytes,1;Hex Bytes,1;Hex Bytes,1;Hex Bytes,1;Hex Bytes,1;Hex Bytes,1
00002A35-0000-1000-8000-00805F9B34FB=Hex Bytes,1;Hex Bytes,1;Hex Bytes,1;Hex Bytes,1;Hex Bytes,1;Hex Bytes,1;Hex Bytes,1;Hex Bytes,1;Hex Bytes,1;Hex Bytes,1;Hex Bytes,1
00002A36-0000-1000-8000-00805F9B34FB=Hex Bytes,1;Hex Bytes,1;Hex Bytes,1;Hex Bytes,1;Hex Bytes,1;Hex Bytes,1;Hex Bytes,1;Hex Bytes,1;Hex Bytes,1;Hex Bytes,1;Hex Bytes,1
00002A37-0000-1000-8000-00805F9B34FB=Hex Bytes,1;Hex Bytes,1;Hex Bytes,1;Hex Bytes,1;Hex Bytes,1
00002A38-0000-1000-8000-00805F9B34FB=UInt8,1
00002A39-0000-1000-8000-00805F9B34FB=UInt8,1
00002A3A-0000-1000-8000-00805F9B34FB=Hex Bytes,1
00002A3B-0000-1000-8000-00805F9B34FB=Hex Bytes,1
00002A3C-0000-1000-8000-00805F9B34FB=Float64,8
00002A3D-0000-1000-8000-00805F9B34FB=UTF-8,0
00002A3E-0000-1000-8000-00805F9B34FB=UInt8,1
00002A3F-0000-1000-8000-00805F9B34FB=Hex Bytes,1
00002A40-0000-1000-8000-00805F9B34FB=UInt8,1
00002A41-0000-1000-8000-00805F9B34FB=UInt8,1
00002A42-0000-1000-8000-00805F9B34FB=Hex Bytes,1;Hex Bytes,1
00002A43-0000-1000-8000-00805F9B34FB=UInt8,1
00002A44-0000-1000-8000-00805F9B34FB=UInt8,1;UInt8,1
00002A45-0000-1000-8000-00805F9B34FB=UInt8,1;UInt8,1
00002A46-0000-1000-8000-00805F9B34FB=UInt8,1;UInt8,1;UTF-8,0
00002A47-0000-1000-8000-00805F9B34FB=Hex Bytes,1;Hex Bytes,1
00002A48-0000-1000-8000-00805F9B34FB=Hex Bytes,1;Hex Bytes,1
00002A49-0000-1000-8000-00805F9B34FB=Hex Bytes,2
00002A4A-0000-1000-8000-00805F9B34FB=UInt16,2;UInt16,2;UInt16,2
00002A4B-0000-1000-8000-00805F9B34FB=UInt8,1
00002A4C-0000-1000-8000-00805F9B34FB=UInt8,1
00002A4D-0000-1000-8000-00805F9B34FB=UInt8,1
00002A4E-0000-1000-8000-00805F9B34FB=UInt8,1
00002A4F-0000-1000-8000-00805F9B34FB=UInt16,2;UInt16,2
00002A50-0000-1000-8000-00805F9B34FB=UInt8,1;UInt8,1;UInt8,1;UInt8,1
00002A51-0000-1000-8000-00805F9B34FB=Hex Bytes,2
00002A52-0000-1000-8000-00805F9B34FB=UInt8,1;UInt8,1;UInt8,1
00002A53-0000-1000-8000-00805F9B34FB=Hex Bytes,1;Hex Bytes,1;Hex Bytes,1;Hex Bytes,1;Hex Bytes,1
00002A54-0000-1000-8000-00805F9B34FB=Hex Bytes,2
00002A55-0000-1000-8000-00805F9B34FB=UInt8,1;UInt8,1;UInt8,1;UInt8,1;UInt8,1;UInt8,1
00002A56-0000-1000-8000-00805F9B34FB=UInt8,1
00002A57-0000-1000-8000-00805F9B34FB=UInt8,1
00002A58-0000-1000-8000-00805F9B34FB=UInt16,2
00002A59-0000-1000-8000-00805F9B34FB=UInt16,2
00002A5A-0000-1000-8000-00805F9B34FB=UInt8,1;UInt16,2
00002A5B-0000-1000-8000-00805F9B34FB=Hex Bytes,1;Hex Bytes,1;Hex Bytes,1;Hex Bytes,1;Hex Bytes,1
00002A5C-0000-1000-8000-00805F9B34FB=Hex Bytes,2
00002A5D-0000-1000-8000-00805F9B34FB=UInt8,1
00002A5E-0000-1000-8000-00805F9B34FB=Hex Bytes,1;Hex Bytes,1;Hex Bytes,1;Hex Bytes,1;Hex Bytes,1;Hex Bytes,1;Hex Bytes,1
00002A5F-0000-1000-8000-00805F9B34FB=Hex Bytes,1;Hex Bytes,1;Hex Bytes,1;Hex Bytes,1;Hex Bytes,1;Hex Bytes,1;Hex Bytes,1;Hex Bytes,1;Hex Bytes,1;Hex Bytes,1
00002A60-0000-1000-8000-00805F9B34FB=Hex Bytes,1;Hex Bytes,1
00002A61-0000-1000-8000-00805F9B34FB=Hex Bytes,2;Hex Bytes,2;Hex Bytes,2
00002A62-0000-1000-8000-00805F9B34FB=UInt8,1;UInt8,1;UInt8,1;UInt8,1;UInt8,1;UInt8,1;UInt8,1;UInt8,1;UInt8,1;UInt8,1;UInt8,1;UInt8,1;UInt8,1;UInt8,1;UInt8,1;UInt8,1;UInt8,1;UInt8,1;UInt8,1;UInt8,1;UInt8,1;UInt8,1;UInt8,1;UInt8,1;UInt8,1;UInt8,1;UInt8,1;UInt8,1;UInt8,1;UInt8,1;UInt8,1;UInt8,1;UInt8,1;UInt8,1;UInt8,1;UInt8,1
00002A63-0000-1000-8000-00805F9B34FB=Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2
00002A64-0000-1000-8000-00805F9B34FB=Hex Bytes,1;Hex Bytes,1;Hex Bytes,1;Hex Bytes,1;Hex Bytes,1;Hex Bytes,1
00002A65-0000-1000-8000-00805F9B34FB=Hex Bytes,4
00002A66-0000-1000-8000-00805F9B34FB=UInt8,1;UInt8,1;UInt8,1;UInt8,1;UInt8,1
00002A67-0000-1000-8000-00805F9B34FB=Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2
00002A68-0000-1000-8000-00805F9B34FB=Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2
00002A69-0000-1000-8000-00805F9B34FB=Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2
00002A6A-0000-1000-8000-00805F9B34FB=Hex Bytes,4
00002A6B-0000-1000-8000-00805F9B34FB=UInt8,1;UInt8,1;UInt8,1;UInt8,1;UInt8,1
00002A6C-0000-1000-8000-00805F9B34FB=Hex Bytes,3
00002A6D-0000-1000-8000-00805F9B34FB=UInt32,4
00002A6E-0000-1000-8000-00805F9B34FB=SInt16,2
00002A6F-0000-1000-8000-00805F9B34FB=UInt16,2
00002A70-0000-1000-8000-00805F9B34FB=UInt16,2
00002A71-0000-1000-8000-00805F9B34FB=UInt16,2
00002A72-0000-1000-8000-00805F9B34FB=UInt16,2
00002A73-0000-1000-8000-00805F9B34FB=UInt16,2
00002A74-0000-1000-8000-00805F9B34FB=UInt8,1
00002A75-0000-1000-8000-00805F9B34FB=UInt32,3
00002A76-0000-1000-8000-00805F9B34FB=UInt8,1
00002A77-0000-1000-8000-00805F9B34FB=UInt16,2
00002A78-0000-1000-8000-00805F9B34FB=UInt16,2
00002A79-0000-1000-8000-00805F9B34FB=SInt8,1
00002A7A-0000-1000-8000-00805F9B34FB=SInt8,1
00002A7B-0000-1000-8000-00805F9B34FB=SInt8,1
00002A7D-0000-1000-8000-00805F9B34FB=Hex Bytes,2;Hex Bytes,0
00002A7E-0000-1000-8000-00805F9B34FB=UInt8,1
00002A7F-0000-1000-8000-00805F9B34FB=UInt8,1
00002A80-0000-1000-8000-00805F9B34FB=UInt8,1
00002A81-0000-1000-8000-00805F9B34FB=UInt8,1
00002A82-0000-1000-8000-00805F9B34FB=UInt8,1
00002A83-0000-1000-8000-00805F9B34FB=UInt8,1
00002A84-0000-1000-8000-00805F9B34FB=UInt8,1
00002A85-0000-1000-8000-00805F9B34FB=UInt16,2;UInt16,2;UInt16,2
00002A86-0000-1000-8000-00805F9B34FB=UInt16,2;UInt16,2;UInt16,2
00002A87-0000-1000-8000-00805F9B34FB=UTF-8,0
00002A88-0000-1000-8000-00805F9B34FB=UInt8,1
00002A89-0000-1000-8000-00805F9B34FB=UInt8,1
00002A8A-0000-1000-8000-00805F9B34FB=UTF-8,0
00002A8B-0000-1000-8000-00805F9B34FB=UInt8,1;UInt8,1;UInt8,1;UInt8,1
00002A8C-0000-1000-8000-00805F9B34FB=UInt8,1
00002A8D-0000-1000-8000-00805F9B34FB=UInt8,1
00002A8E-0000-1000-8000-00805F9B34FB=UInt16,2
00002A8F-0000-1000-8000-00805F9B34FB=UInt16,2
00002A90-0000-1000-8000-00805F9B34FB=UTF-8,0
00002A91-0000-1000-8000-00805F9B34FB=UInt8,1
00002A92-0000-1000-8000-00805F9B34FB=UInt8,1
00002A93-0000-1000-8000-00805F9B34FB=UInt8,1
00002A94-0000-1000-8000-00805F9B34FB=UInt8,1;UInt8,1
00002A95-0000-1000-8000-00805F9B34FB=UInt8,1
00002A96-0000-1000-8000-00805F9B34FB=UInt8,1
00002A97-0000-1000-8000-00805F9B34FB=UInt16,2
00002A98-0000-1000-8000-00805F9B34FB=UInt16,2
00002A99-0000-1000-8000-00805F9B34FB=UInt32,4
00002A9A-0000-1000-8000-00805F9B34FB=UInt8,1
00002A9B-0000-1000-8000-00805F9B34FB=Hex Bytes,4
00002A9C-0000-1000-8000-00805F9B34FB=Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2
00002A9D-0000-1000-8000-00805F9B34FB=Hex Bytes,1;Hex Bytes,1;Hex Bytes,1;Hex Bytes,1;Hex Bytes,1;Hex Bytes,1;Hex Bytes,1;Hex Bytes,1
00002A9E-0000-1000-8000-00805F9B34FB=Hex Bytes,4
00002A9F-0000-1000-8000-00805F9B34FB=UInt8,1;Hex Bytes,0
00002AA0-0000-1000-8000-00805F9B34FB=SInt16,2;SInt16,2
00002AA1-0000-1000-8000-00805F9B34FB=SInt16,2;SInt16,2;SInt16,2
00002AA2-0000-1000-8000-00805F9B34FB=UTF-8,0
00002AA3-0000-1000-8000-00805F9B34FB=UInt8,1
00002AA4-0000-1000-8000-00805F9B34FB=UInt8,1;UInt8,1
00002AA5-0000-1000-8000-00805F9B34FB=Hex Bytes,3
00002AA7-0000-1000-8000-00805F9B34FB=UInt8,1;UInt8,1;UInt8,1;UInt8,1;UInt8,1;UInt8,1;UInt8,1;UInt8,1
00002AA8-0000-1000-8000-00805F9B34FB=Hex Bytes,3;Hex Bytes,3;Hex Bytes,3;Hex Bytes,3
00002AA9-0000-1000-8000-00805F9B34FB=UInt16,2;UInt16,2;UInt16,2
00002AAA-0000-1000-8000-00805F9B34FB=UInt16,2;UInt16,2;UInt16,2;UInt16,2;UInt16,2;UInt16,2;SInt8,1;UInt8,1;UInt16,2
00002AAB-0000-1000-8000-00805F9B34FB=UInt16,2;UInt16,2
00002AAC-0000-1000-8000-00805F9B34FB=UInt8,1;UInt8,1;UInt8,1;UInt8,1;UInt8,1;UInt8,1;UInt8,1;UInt8,1;UInt8,1;UInt8,1;UInt8,1
00002AAD-0000-1000-8000-00805F9B34FB=Hex Bytes,1
00002AAE-0000-1000-8000-00805F9B34FB=SInt32,4
00002AAF-0000-1000-8000-00805F9B34FB=SInt32,4
00002AB0-0000-1000-8000-00805F9B34FB=SInt16,2
00002AB1-0000-1000-8000-00805F9B34FB=SInt16,2
00002AB2-0000-1000-8000-00805F9B34FB=UInt8,1
00002AB3-0000-1000-8000-00805F9B34FB=UInt16,2
00002AB4-0000-1000-8000-00805F9B34FB=Hex Bytes,1
00002AB5-0000-1000-8000-00805F9B34FB=UTF-8,0
00002AB6-0000-1000-8000-00805F9B34FB=UTF-8,0
00002AB7-0000-1000-8000-00805F9B34FB=UTF-8,0
00002AB8-0000-1000-8000-00805F9B34FB=UInt16,2;UInt16,2
00002AB9-0000-1000-8000-00805F9B34FB=UTF-8,0
00002ABA-0000-1000-8000-00805F9B34FB=UInt8,1
00002ABB-0000-1000-8000-00805F9B34FB=UInt8,1
00002ABC-0000-1000-8000-00805F9B34FB=UInt8,1;UInt8,1;Hex Bytes,0
00002ABD-0000-1000-8000-00805F9B34FB=Hex Bytes,4;Hex Bytes,4
00002ABE-0000-1000-8000-00805F9B34FB=UTF-8,0
00002ABF-0000-1000-8000-00805F9B34FB=Hex Bytes,0
00002AC0-0000-1000-8000-00805F9B34FB=UInt32,4;UInt32,4
00002AC1-0000-1000-8000-00805F9B34FB=UInt16,2;UInt16,2;UInt16,2;UInt16,2;UInt16,2;UInt16,2
00002AC2-0000-1000-8000-00805F9B34FB=UInt16,2;UInt16,2;UInt16,2;UInt16,2;UInt16,2;UInt16,2
00002AC3-0000-1000-8000-00805F9B34FB=UInt64,6
00002AC4-0000-1000-8000-00805F9B34FB=Hex Bytes,4
00002AC5-0000-1000-8000-00805F9B34FB=UInt8,1;Hex Bytes,0
00002AC6-0000-1000-8000-00805F9B34FB=UInt8,1;Hex Bytes,0
00002AC7-0000-1000-8000-00805F9B34FB=UInt8,1;Hex Bytes,0
00002AC8-0000-1000-8000-00805F9B34FB=Hex Bytes,1;UInt64,6
00002AC9-0000-1000-8000-00805F9B34FB=UInt8,1
00002ACC-0000-1000-8000-00805F9B34FB=Hex Bytes,4;Hex Bytes,4
00002ACD-0000-1000-8000-00805F9B34FB=Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2
00002ACE-0000-1000-8000-00805F9B34FB=Hex Bytes,3;Hex Bytes,3;Hex Bytes,3;Hex Bytes,3;Hex Bytes,3;Hex Bytes,3;Hex Bytes,3;Hex Bytes,3;Hex Bytes,3;Hex Bytes,3;Hex Bytes,3;Hex Bytes,3;Hex Bytes,3;Hex Bytes,3;Hex Bytes,3;Hex Bytes,3;Hex Bytes,3;Hex Bytes,3;Hex Bytes,3;Hex Bytes,3;Hex Bytes,3
00002ACF-0000-1000-8000-00805F9B34FB=Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2
00002AD0-0000-1000-8000-00805F9B34FB=Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2
00002AD1-0000-1000-8000-00805F9B34FB=Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2
00002AD2-0000-1000-8000-00805F9B34FB=Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2;Hex Bytes,2
00002AD3-0000-1000-8000-00805F9B34FB=Hex Bytes,1;UInt8,1;UTF-8,0
00002AD4-0000-1000-8000-00805F9B34FB=UInt16,2;UInt16,2;UInt16,2
00002AD5-0000-1000-8000-00805F9B34FB=SInt16,2;SInt16,2;SInt16,2
00002AD6-0000-1000-8000-00805F9B34FB=SInt16,2;SInt16,2;SInt16,2
00002AD7-0000-1000-8000-00805F9B34FB=UInt8,1;UInt8,1;UInt8,1
00002AD8-0000-1000-8000-00805F9B34FB=SInt16,2;SInt16,2;SInt16,2
00002AD9-0000-1000-8000-00805F9B34FB=UInt8,1;Hex Bytes,0
00002ADA-0000-1000-8000-00805F9B34FB=UInt8,1;Hex Bytes,0
0000FFE1-0000-1000-8000-00805F9B34FB=Hex Bytes,1
F000AA01-0451-4000-B000-000000000000=UInt16,2;UInt16,2
F000AA02-0451-4000-B000-000000000000=Boolean,1
F000AA03-0451-4000-B000-000000000000=UInt8,1
F000AA21-0451-4000-B000-000000000000=UInt16,2;UInt16,2
F000AA22-0451-4000-B000-000000000000=Boolean,1
F000AA23-0451-4000-B000-000000000000=UInt8,1
F000AA41-0451-4000-B000-000000000000=UInt32,3;UInt32,3
F000AA42-0451-4000-B000-000000000000=Boolean,1
F000AA44-0451-4000-B000-000000000000=UInt8,1
F000AA65-0451-4000-B000-000000000000=Hex Bytes,1
F000AA66-0451-4000-B000-000000000000=UInt8,1
F000AA71-0451-4000-B000-000000000000=UInt16,2
F000AA72-0451-4000-B000-000000000000=Boolean,1
F000AA73-0451-4000-B000-000000000000=UInt8,1
F000AA81-0451-4000-B000-000000000000=SInt16,2;SInt16,2;SInt16,2;SInt16,2;SInt16,2;SInt16,2;SInt16,2;SInt16,2;SInt16,2
F000AA82-0451-4000-B000-000000000000=Hex Bytes,2
F000AA83-0451-4000-B000-000000000000=UInt8,1
F000AC01-0451-4000-B000-000000000000=Hex Bytes,0
F000AC02-0451-4000-B000-000000000000=Hex Bytes,0
F000AC03-0451-4000-B000-000000000000=Hex Bytes,0
F000CCC1-0451-4000-B000-000000000000=UInt16,3;UInt16,2;UInt16,2
F000CCC2-0451-4000-B000-000000000000=UInt16,3;UInt16,2;UInt16,2;UInt16,2
F000CCC3-0451-4000-B000-000000000000=Hex Bytes,1";
        }

    }

}
