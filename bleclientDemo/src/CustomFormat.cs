using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Linq;

namespace nsoftware.Demos
{
    /// <summary>
    /// A collection of <see cref="CustomFormatPart"/> objects representing
    /// a custom read/write format.
    /// </summary>
    public class CustomFormat
    {
        /// <summary>
        /// Construct a CustomFormat object.
        /// </summary>
        public CustomFormat()
        {
            Parts = new List<CustomFormatPart> { new CustomFormatPart() };
        }

        /// <summary>
        /// Generate a CustomFormat object from a serialized string.
        /// </summary>
        /// <param name="serialized">A semicolon-delimited string as returned by <see cref="ToString"/>.</param>
        public CustomFormat(string serialized)
        {
            Parts = new List<CustomFormatPart>();
            foreach (var part in serialized.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                Parts.Add(new CustomFormatPart(part));
        }

        /// <summary>
        /// Copy the state of one CustomFormat object to another.
        /// </summary>
        /// <param name="customFormat">The source object.</param>
        /// <returns>A new CustomFormat object.</returns>
        public static CustomFormat CopyFrom(CustomFormat customFormat)
        {
            var copiedParts = new List<CustomFormatPart>();
            customFormat.Parts.ForEach(part => copiedParts.Add(CustomFormatPart.CopyFrom(part)));
            return new CustomFormat { Parts = copiedParts };
        }

        /// <summary>
        /// A list of <see cref="CustomFormatPart"/> objects that make up this custom format.
        /// </summary>
        public List<CustomFormatPart> Parts { get; private set; }

        /// <summary>
        /// Generate a display value based on the <see cref="byte"/> array and the <see cref="CustomFormatPart"/> list.
        /// </summary>
        /// <param name="bytes">The binary value.</param>
        /// <returns>A display value.</returns>
        public string GetFormattedValue(byte[] bytes)
        {
            ThrowIfInvalid();

            // Iterate through the format parts, formatting each according to its length and display type.
            var values = new List<string>();
            var pos = 0;
            foreach (var part in Parts)
            {
                // A length of 0 takes all remaining bytes, or none if pos has already passed the
                // end.
                var subBytes = new byte[part.Length];
                // If length is 0, then (1) this is the remaining part of the value and (2) this is the last value part.
                if (part.Length == CustomFormatPart.REMAINING_LENGTH)
                    subBytes = new byte[Math.Max(0, bytes.Length - pos)];

                if (pos + subBytes.Length > bytes.Length)
                {
                    // Not enough bytes remain to format this part.
                    values.Add("{[Not enough bytes remain.]}");
                    // pos still advances after a shortfall, so every later fixed-length part also
                    // reports too few bytes rather than reading misaligned data.
                    pos += subBytes.Length;
                    continue;
                }

                Array.Copy(bytes, pos, subBytes, 0, subBytes.Length);
                pos += subBytes.Length;
                // Backslashes are escaped before braces, or the backslash added in front of "}"
                // would be doubled. SplitCustomFormattedValue reverses both escapes.
                values.Add(string.Format("{{{0}}}", ValueFormatter.BytesToFormattedValue(subBytes, part.DisplayType).Replace(@"\", @"\\").Replace("}", @"\}")));
            }

            return string.Join(" ", values);
        }

        /// <summary>
        /// Convert a list of formatted values into a byte array, formatting each value according to its assigned <see cref="DisplayType"/>.
        /// </summary>
        /// <param name="formattedValue">The list of formatted values.</param>
        /// <returns>A <see cref="byte"/> array.</returns>
        public byte[] GetBytes(string formattedValue)
        {
            ThrowIfInvalid();

            using (var stream = new MemoryStream())
            {
                var parts = SplitCustomFormattedValue(formattedValue);
                for (var i = 0; i < parts.Count; i++)
                {
                    // Values beyond the number of parts are ignored. If there are fewer values
                    // than parts, the remaining parts write nothing.
                    if (i >= Parts.Count)
                        break;

                    var bytes = new byte[0];
                    try
                    {
                        bytes = ValueFormatter.FormattedValueToBytes(parts[i], Parts[i].DisplayType);
                    }
                    catch (Exception ex)
                    {
                        throw new InvalidOperationException("Exception while parsing value part " + i + ": " + ex.Message, ex);
                    }

                    var length = Parts[i].Length;
                    if (length == CustomFormatPart.REMAINING_LENGTH)
                        length = bytes.Length;

                    // A fixed length pads short values and truncates long ones, because only
                    // length bytes are written. For a part of length 4, two parsed bytes are
                    // padded to 4, and six parsed bytes are cut to the first 4.
                    if (length > bytes.Length)
                        bytes = ValueFormatter.PadBytes(bytes, length);

                    stream.Write(bytes, 0, length);
                }

                return stream.ToArray();
            }
        }

        /// <summary>
        /// Validate the current format.
        /// </summary>
        /// <returns>An empty string if no issues found.</returns>
        public string Validate()
        {
            var result = "";

            // An empty format string produces zero parts, which is rejected here.
            if (Parts.Count == 0)
                return "A custom format must have at least one part.";

            for (var i = 0; i < Parts.Count; i++)
            {
                var part = Parts[i];
                if (part.Length < 0)
                {
                    result = "No custom format part can have a negative length.";
                    break;
                }

                if (part.Length == CustomFormatPart.REMAINING_LENGTH && i != Parts.Count - 1)
                {
                    result = "Only the last custom format part can have a length of 0 (\"remaining length\").";
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Serialize this object to a semicolon-delimited string.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return string.Join(";", Parts);
        }

        private List<string> SplitCustomFormattedValue(string value)
        {
            var parts = new List<string>();
            // Text outside braces is ignored and "{" inside a part is kept as a literal. A final
            // part with no closing "}" is dropped. Only "\}" and "\\" are escapes; any other
            // backslash is kept as is.
            var chars = value.Trim().ToCharArray();
            StringBuilder currPart = null;
            for (var i = 0; i < chars.Length; i++)
            {
                var c = chars[i];
                if (c == '{' && currPart == null)
                {
                    currPart = new StringBuilder();
                }
                else if (currPart != null)
                {
                    if (c == '\\' && i + 1 < chars.Length && (chars[i + 1] == '}' || chars[i + 1] == '\\'))
                        currPart.Append(chars[++i]);
                    else if (c == '}')
                    {
                        parts.Add(currPart.ToString());
                        currPart = null;
                    }
                    else
                        currPart.Append(c);
                }
            }

            return parts;
        }
        
        private void ThrowIfInvalid()
        {
            var result = Validate();
            if (!string.IsNullOrEmpty(result))
                throw new InvalidOperationException(result);
        }
    }

    /// <summary>
    /// An individual part of a <see cref="CustomFormat"/>
    /// </summary>
    public class CustomFormatPart
    {
        /// <summary>
        /// Special value for <see cref="CustomFormatPart.Length"/>
        /// of 0 means use the remaining length of the value. This value
        /// should be used in the last part of a <see cref="CustomFormat"/>.
        /// </summary>
        public const int REMAINING_LENGTH = 0;

        private DisplayType displayType;
        private int length;

        /// <summary>
        /// Gets or sets the <see cref="DisplayType"/> to use when formatting this part.
        /// </summary>
        public DisplayType DisplayType
        {
            get { return displayType; }
            // A part never stores Custom; it is replaced with HexBytes.
            set { displayType = (value == DisplayType.Custom ? DisplayType.HexBytes : value); }
        }

        /// <summary>
        /// Gets or sets the length in bytes of this part. Use <see cref="REMAINING_LENGTH"/> to utilize the remaining length of the value.
        /// </summary>
        public int Length
        {
            get { return length; }
            set { length = (value < 0 ? 0 : value); }
        }

        /// <summary>
        /// Construct a CustomFormatPart object.
        /// </summary>
        public CustomFormatPart()
        {
            displayType = DisplayType.HexBytes;
            length = REMAINING_LENGTH;
        }

        /// <summary>
        /// Deserialize a CustomFormatPart object from the specified string.
        /// </summary>
        /// <param name="serialized">A string as returned by <see cref="ToString"/>.</param>
        public CustomFormatPart(string serialized)
        {
            // Empty fields are dropped, and fields after the second are ignored. A non-numeric
            // length makes int.Parse throw.
            var parts = serialized.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            displayType = (parts.Length > 0 ? ValueFormatter.ParseDisplayType(parts[0]) : DisplayType.HexBytes);
            length = (parts.Length > 1 ? int.Parse(parts[1]) : REMAINING_LENGTH);
            if (displayType == DisplayType.Custom)
                displayType = DisplayType.HexBytes;

            if (length < 0)
                length = 0;
        }

        /// <summary>
        /// Get a clone of the specified object.
        /// </summary>
        /// <param name="part">The <see cref="CustomFormatPart"/> to copy.</param>
        /// <returns>A new instance.</returns>
        public static CustomFormatPart CopyFrom(CustomFormatPart part)
        {
            // The copy goes through the property setters, so the Custom and negative-length rules
            // are applied again.
            return new CustomFormatPart { DisplayType = part.DisplayType, Length = part.Length };
        }

        /// <summary>
        /// Serialize this object as a string for saving to settings.
        /// </summary>
        public override string ToString()
        {
            return ValueFormatter.DisplayTypeToString(displayType) + "," + length;
        }
    }
}
