/*
 * Coding match fixed to InsuranceFundType. TryParseTipoCassaType reads DestinationCode as a
 * TipoCassaType through case-sensitive Enum.TryParse and reports success as a bool.
 */
using System;

namespace DalveLio.DataObjects
{
    class InsuranceFundTypeCodingMatch : CodingMatch
    {
        public InsuranceFundTypeCodingMatch()
            : base(CodingTypes.InsuranceFundType)
        {
        }

        internal bool TryParseTipoCassaType(out TipoCassaType tipoCassa)
        {
            if (Enum.TryParse(this.DestinationCode, out tipoCassa))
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
