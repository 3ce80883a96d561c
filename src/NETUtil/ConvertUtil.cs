using System;
using System.Globalization;
using System.Text;

namespace NETUtil
{
    /// <summary>
    /// Text and number conversions used by the configuration pages and the updater.
    /// </summary>
    public static class ConvertUtil
    {
        /// <summary>
        /// Parses decimal text; throws FormatException or OverflowException on anything else.
        /// </summary>
        public static int StringToInt(string text)
        {
            return int.Parse(text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Parses hex text without a prefix, so "1A" gives 26; throws on anything else.
        /// </summary>
        public static int HexStringToInt(string text)
        {
            return int.Parse(text.Trim(), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture);
        }

        public static bool FindSubString(string text, string sub)
        {
            return text.IndexOf(sub, StringComparison.Ordinal) >= 0;
        }

        /// <summary>
        /// Two upper-case hex digits for a byte value, so 10 gives "0A".
        /// </summary>
        public static string IntToStringHex(int value)
        {
            return value.ToString("X2", CultureInfo.InvariantCulture);
        }

        public static string ConvertByteToString(byte[] data)
        {
            return Encoding.ASCII.GetString(data);
        }
    }
}
