/*
 * Stores mappings from a source code, within an area and a coding type, to a destination code, and
 * looks them up in either direction. CreateCodingMatch builds the subclass that suits the coding
 * type, Add stores the match, and Find or FindByDestinationCode filter on all three keys. The
 * subclasses add a TryParse method that turns DestinationCode into a member of one enum. Every
 * match can also format its description through Coding's shared formatter.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DalveLio.DataObjects
{
    internal class CodingMatches
    {
        /// <summary>
        /// Kept in insertion order with no uniqueness check, so one area, type and code can map to
        /// several destination codes, and a lookup returns all of them.
        /// </summary>
        private List<CodingMatch> codingMatches;

        public CodingMatches()
        {
            codingMatches = new List<CodingMatch>();
        }

        internal void Add(CodingMatch codingMatch)
        {
            codingMatches.Add(codingMatch);
        }

        /// <summary>
        /// Matches only when area, type and code are all equal under ordinal string comparison, so
        /// differences in case or whitespace miss; a null argument matches entries whose field is
        /// null. The result is copied into a new list, so later Add calls do not change it, and an
        /// empty list rather than null means no match.
        /// </summary>
        internal IEnumerable<CodingMatch> Find(string area, CodingTypes codingTypes, string code)
        {
            return codingMatches.Where(p => p.Code == code && p.CodingType == codingTypes && p.Area == area).ToList();
        }

        /// <summary>
        /// Reverse lookup by destination code under the same rules as Find; several source codes
        /// can share one destination.
        /// </summary>
        internal IEnumerable<CodingMatch> FindByDestinationCode(string area, CodingTypes codingTypes, string destinationCode)
        {
            return codingMatches.Where(p => p.DestinationCode == destinationCode && p.CodingType == codingTypes && p.Area == area).ToList();
        }

        /// <summary>
        /// Only document type, fiscal regime, payment method, VAT nature and insurance fund type
        /// get a subclass, so only matches built here for those types offer a TryParse method.
        /// </summary>
        internal static CodingMatch CreateCodingMatch(string area, 
            CodingTypes codingType, string code, string destinationCode, string description)
        {
            CodingMatch result = null;
            switch (codingType)
            {
                case CodingTypes.DocumentType:
                    result = new DocumentTypeCodingMatch() { 
                        Area = area,
                        Code = code, 
                        DestinationCode = destinationCode, 
                        Description = description };
                    break;
                case CodingTypes.FiscalRegime:
                    result = new FiscalRegimeCodingMatch()
                    { 
                        Area = area,
                        Code = code, 
                        DestinationCode = destinationCode, 
                        Description = description
                    };
                    break;
                case CodingTypes.PaymentMethod:
                    result = new PaymentMethodCodingMatch() { 
                        Area = area,
                        Code = code, 
                        DestinationCode = destinationCode, 
                        Description = description };
                    break;
                case CodingTypes.VATNature:
                    result = new VATNatureCodingMatch() { 
                        Area = area,
                        Code = code, 
                        DestinationCode = destinationCode, 
                        Description = description };
                    break;
                case CodingTypes.InsuranceFundType:
                    result = new InsuranceFundTypeCodingMatch() {
                        Area = area,
                        Code = code,
                        DestinationCode = destinationCode,
                        Description = description
                    };
                    break;
                // Any other coding type yields a plain CodingMatch, which keeps its type but has
                // no way to parse its destination code.
                default:
                    result = new CodingMatch(codingType) { 
                        Area = area,
                        Code = code, 
                        DestinationCode = destinationCode, 
                        Description = description };
                    break;
            } // switch (codingType)
            return result;
        }
    }

    internal class CodingMatch
    {
        public CodingTypes CodingType { get; private set; }

        public string Area {get; set;}

        public string Code { get; set; }

        public string DestinationCode { get; set; }

        public string Description { get; set; }

        public CodingMatch(CodingTypes codingType)
        {
            this.CodingType = codingType;
        }

        /// <summary>
        /// Unlike Coding, the code wrapped in '#' is DestinationCode. Example: Description "A|B"
        /// with DestinationCode "TD01" formats as "A #TD01#" when maxLen is 0.
        /// </summary>
        internal string CalculateEFatturaDescription(bool lengthyDescription, int maxLen)
        {
            return Coding.CalculateEFatturaDescription(this.DestinationCode, this.Description, lengthyDescription, maxLen);
        }

        internal string CalculateEFatturaDescription(int maxLen)
        {
            return this.CalculateEFatturaDescription(false, maxLen);
        }

        internal string CalculateEFatturaDescription()
        {
            return this.CalculateEFatturaDescription(false, 0);
        }        

    } // internal class CodingMatch

    internal class DocumentTypeCodingMatch : CodingMatch
    {
        public DocumentTypeCodingMatch()
            : base(CodingTypes.DocumentType)
        {
        }

        /// <summary>
        /// Enum.TryParse here is case-sensitive and also accepts numeric strings, even ones that
        /// name no defined member. A null or unmatched DestinationCode returns false and leaves the
        /// out value at its default.
        /// </summary>
        internal bool TryParseDocumentType(out TipoDocumentoType tipoDocumentoType)
        {
            if (Enum.TryParse(this.DestinationCode, out tipoDocumentoType))
                return true;
            return false;
        }
    }

       
    internal class FiscalRegimeCodingMatch : CodingMatch
    {
        public FiscalRegimeCodingMatch()
            : base(CodingTypes.FiscalRegime)
        {
        }

        /// <summary>
        /// Same parsing rules as TryParseDocumentType.
        /// </summary>
        internal bool TryParseRegimeFiscaleType(out RegimeFiscaleType regimeFiscaleType)
        {
            if (Enum.TryParse(this.DestinationCode, out regimeFiscaleType))
                return true;
            return false;
        }
    }

    internal class PaymentMethodCodingMatch : CodingMatch
    {
        public PaymentMethodCodingMatch()
            : base(CodingTypes.PaymentMethod)
        {
        }

        /// <summary>
        /// Same parsing rules as TryParseDocumentType.
        /// </summary>
        internal bool TryParseModalitaPagamentoType(out ModalitaPagamentoType modalitaPagamentoType)
        {
            if (Enum.TryParse(this.DestinationCode, out modalitaPagamentoType))
                return true;
            return false;
        }
    }

    internal class InsuranceFundTypeCodingMatch : CodingMatch
    {
        public InsuranceFundTypeCodingMatch()
            : base(CodingTypes.InsuranceFundType)
        {
        }

        /// <summary>
        /// Same parsing rules as TryParseDocumentType.
        /// </summary>
        internal bool TryParseTipoCassaType(out TipoCassaType tipoCassa)
        {
            if (Enum.TryParse(this.DestinationCode, out tipoCassa))
                return true;
            return false;
        }
    }
    
    internal class VATNatureCodingMatch : CodingMatch
    {
        public VATNatureCodingMatch()
            : base(CodingTypes.VATNature)
        {
        }

        /// <summary>
        /// Same parsing rules as TryParseDocumentType.
        /// </summary>
        internal bool TryParseNaturaType(out NaturaType naturaType)
        {
            if (Enum.TryParse(this.DestinationCode, out naturaType))
                return true;
            return false;
        }
    }
}
