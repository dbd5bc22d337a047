/*
 * Coding match fixed to PaymentMethod. TryParseModalitaPagamentoType converts DestinationCode with
 * case-sensitive Enum.TryParse and returns false, leaving the default value, when nothing matches.
 */
using System;

namespace DalveLio.DataObjects
{
    class PaymentMethodCodingMatch : CodingMatch
    {
        public PaymentMethodCodingMatch()
            : base(CodingTypes.PaymentMethod)
        {
        }

        internal bool TryParseModalitaPagamentoType(out ModalitaPagamentoType modalitaPagamentoType)
        {
            if (Enum.TryParse(this.DestinationCode, out modalitaPagamentoType))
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
