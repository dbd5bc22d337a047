/*
 * Holds a typed code-and-description pair whose CodingType is fixed at construction. All its
 * description helpers lead into one static formatter, which CodingMatch also uses. The formatter
 * picks one half of a pipe-separated description, optionally shortens it to fit a maximum length,
 * and appends the code wrapped in '#'.
 */
using System;

namespace DalveLio.DataObjects
{
    public class Coding
    {
        public CodingTypes CodingType { get; private set; }
        public string Area { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }

        public Coding(CodingTypes codingType)
        {
            this.CodingType = codingType;
        }

        internal string CalculateEFatturaDescription(bool lengthyDescription, int maxLen)
        {
            return CalculateEFatturaDescription(this.Code, this.Description, lengthyDescription, maxLen);
        }

        internal string CalculateEFatturaDescription(int maxLen)
        {
            return this.CalculateEFatturaDescription(false, maxLen);
        }

        internal string CalculateEFatturaDescription()
        {
            // A maxLen of 0 turns truncation off.
            return this.CalculateEFatturaDescription(false, 0);
        }

        internal static string CalculateEFatturaDescription(string code,
            string description, bool lengthyDescription, int maxLen)
        {
            string result = string.Empty;
            int pos = 0;
            string[] descriptions;
            int diff;

            // description must not be null. A '|' splits the text only when it comes after the
            // first character; at index 0 the whole text is kept. Example: "Short|Long text" gives
            // "Short", or "Long text" when lengthyDescription is true; any parts after the second
            // are ignored.
            pos = description.IndexOf("|");

            if (pos > 0)
            {
                descriptions = description.Split('|');

                if (lengthyDescription)
                {
                    result = descriptions[1];
                }
                else
                {
                    result = descriptions[0];
                }
            }
            else
            {
                result = description;
            }

            result += " ";

            code = "#" + code + "#";

            if (maxLen > 0)
            {
                // Reserves room for the wrapped code so the result fits maxLen. Example: maxLen 8
                // and code "AB" give "#AB#", which leaves 4, so "Short " is cut to "Shor" and the
                // result is "Shor#AB#".
                maxLen = maxLen - code.Length;

                diff = result.Length - maxLen;

                if (diff > 0)
                {
                    result = result.Substring(0, result.Length - diff);
                }
            }

            result += code;

            return result;
        }
    }
         
}
