/*
 * Coding match fixed to VATNature. TryParseNaturaType strips dots from DestinationCode before
 * Enum.TryParse, so "N2.1" is tried as "N21"; a null DestinationCode throws.
 */
using System;

namespace DalveLio.DataObjects
{
    class VATNatureCodingMatch : CodingMatch
    {
        public VATNatureCodingMatch()
            : base(CodingTypes.VATNature)
        {

        }

        internal bool TryParseNaturaType(out NaturaType naturaType)
        {

            if (Enum.TryParse(this.DestinationCode.Replace(".", ""), out naturaType))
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
