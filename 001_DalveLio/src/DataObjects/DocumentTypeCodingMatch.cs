/*
 * Coding match fixed to the DocumentType coding type. TryParseDocumentType turns DestinationCode
 * into a TipoDocumentoType with case-sensitive Enum.TryParse and returns false when the text names
 * no member.
 */
using System;

namespace DalveLio.DataObjects
{
    class DocumentTypeCodingMatch : CodingMatch
    {
        public DocumentTypeCodingMatch()
            : base(CodingTypes.DocumentType)
        {

        }

        internal bool TryParseDocumentType(out TipoDocumentoType tipoDocumentoType)
        {

            if (Enum.TryParse(this.DestinationCode, out tipoDocumentoType))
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
