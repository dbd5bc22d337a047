/*
 * Coding match fixed to FiscalRegime. TryParseRegimeFiscaleType reads DestinationCode with
 * case-sensitive Enum.TryParse; a numeric string parses even when no member has that value.
 */
using System;

namespace DalveLio.DataObjects
{
    class FiscalRegimeCodingMatch : CodingMatch
    {
        public FiscalRegimeCodingMatch()
            : base(CodingTypes.FiscalRegime)
        {
        }

        internal bool TryParseRegimeFiscaleType(out RegimeFiscaleType regimeFiscaleType)
        {
            if (Enum.TryParse(this.DestinationCode, out regimeFiscaleType))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
