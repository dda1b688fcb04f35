/*
 * Converts between text and hexadecimal strings for ExecuteCommand, which hex-encodes parameters
 * before writes and decodes bytes read back, including dates and times. Each decoder takes two hex
 * digits per step and swallows exceptions, returning what it built before the failure.
 * BreakLongString separately inserts spaces into long unbroken runs of text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace SyviRex
{
    public class Conversion
    {
        /// <summary>
        /// Each char is written as two lowercase hex digits, for example "A\n" gives "410a", so
        /// HexToString can split the characters apart again.
        /// </summary>
        public string StringToHex(string str)
        {
            string hexString = "";
            try
            {
                char[] values = str.ToCharArray();
                StringBuilder sb = new StringBuilder();
                foreach (char letter in values)
                {
                    sb.Append(((short)letter).ToString("x2"));
                }

                hexString = sb.ToString();
            }
            catch (Exception ) { }
            return hexString;
        }

        public string HexToString(string str)
        {
            string strValue = "";
            try
            {
                // Each pass cuts the first two digits off str; an odd-length input such as "41424"
                // yields "AB" and then throws on the lone "4", which is caught and leaves "AB" as
                // the result.
                while (str.Length > 0)
                {
                    strValue += Convert.ToChar(Convert.ToUInt32(str.Substring(0, 2), 16)).ToString();
                    str = str.Substring(2, str.Length - 2);
                }
            }
            catch (Exception) { }
            return strValue;
        }

        public string HexToInt(string str, string type)
        {
            string intValue = "";
            try
            {
                // Each byte is written in decimal followed by a separator: "date" uses "/", while
                // "hour" and "cal" use ":", so "0A141E" as "hour" gives "10:20:30".
                switch (type)
                {
                    case "date":
                        while (str.Length > 0)
                        {

                            Int32 value = (Int32)Convert.ToInt64(str.Substring(0, 2), 16);
                            intValue += value.ToString()+"/";
                            str = str.Substring(2, str.Length - 2);
                        }
                        break;
                    case "hour":
                        while (str.Length > 0)
                        {

                            Int32 value = (Int32)Convert.ToInt64(str.Substring(0, 2), 16);
                            intValue += value.ToString() + ":";
                            str = str.Substring(2, str.Length - 2);

                        }
                        break;
                    case "cal":
                        while (str.Length > 0)
                        {

                            Int32 value = (Int32)Convert.ToInt64(str.Substring(0, 2), 16);
                            intValue += value.ToString() + ":";
                            str = str.Substring(2, str.Length - 2);

                        }
                        break;
                    default:
                        break;
                }
                // Drops the trailing separator; for an unknown type or an empty str, intValue is
                // empty, Remove throws, and the caught exception leaves the empty string.
                intValue = intValue.Remove(intValue.Length - 1, 1);
            }
            catch (Exception) { }
            return intValue;
        }

        public string HexToAscii(string str)
        {
            string asciiValue = "";
            try
            {

                // Pairs digits like HexToString but converts through Convert.ToInt64 first; an
                // invalid pair throws FormatException and the text decoded so far is returned.
                while (str.Length > 0)
                {

                    Int32 value = (Int32)Convert.ToInt64(str.Substring(0, 2), 16);
                    Char character = Convert.ToChar(value);
                    asciiValue += character.ToString();
                    str = str.Substring(2, str.Length - 2);

                }
            }
            catch (Exception) { }
            return asciiValue;
        }


        public string BreakLongString(string SubjectString, int CharsToBreakAfter)
        {
            // Matches any run of at least CharsToBreakAfter non-space characters; each pass puts a
            // space after the run's first CharsToBreakAfter - 1 characters, so with 4, "abcdefgh"
            // becomes "abc defgh" and then "abc def gh".
            string RegexPattern = @"\S{" + CharsToBreakAfter + ",}";
            int Safety = 0; // avoid accidental infinite loops
            while (Regex.IsMatch(SubjectString, RegexPattern))
            {
                Safety++;
                string StringToBreak = Regex.Match(SubjectString, RegexPattern).Value;
                // The first occurrence of the run is the matched run itself, as no run before it is
                // long enough, so only that run is broken.
                SubjectString = SubjectString.Insert(SubjectString.IndexOf(StringToBreak, StringComparison.Ordinal) + CharsToBreakAfter - 1, " ");
                // The check comes after the insert, so at most 21 spaces are added before the loop
                // stops, even if a run still matches.
                if (Safety > 20) break;
            }
            return SubjectString;
        }
    }
}
