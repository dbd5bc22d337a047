/*
 * Keeps an in-memory list of coding matches, each tying an internal code in an area and coding
 * type to a destination code, and looks them up in either direction. CreateCodingMatch builds the
 * subclass that fits a coding type without storing it; the caller then passes it to Add so that
 * Find and FindByDestinationCode can return it. A lookup needs area, coding type and code to match
 * exactly.
 */
using System.Collections.Generic;
using System.Linq;

namespace DalveLio.DataObjects
{
    /// <summary>
    /// Classe contenitore degli MateriaCodifica
    /// Il metodo Find - consente di ritrovare nella materia di codifica,
    ///                  il codice di destino a partire della tipologia di codifica e dal codice
    ///                  di origine.
    /// </summary>
    class CodingMatches
    {
        /// <summary>
        /// Insertion-ordered and unindexed, so every lookup scans all entries. Duplicates are kept,
        /// and a lookup returns all of them.
        /// </summary>
        private List<CodingMatch> codingMatches;

        public CodingMatches()
        {
            codingMatches = new List<CodingMatch>();
        }

        /// <summary>
        /// Metodo per aggiungere una corrispondenza di codifica
        /// </summary>
        /// <param name="codingMatch"></param>
        internal void Add(CodingMatch codingMatch)
        {
            codingMatches.Add(codingMatch);
        }

        /// <summary>
        /// Metodo per ritrovare una o più corrispondenze di codifica
        /// a partire dal codice di origine
        /// </summary>
        /// <param name="area"></param>
        /// <param name="codingTypes"></param>
        /// <param name="code">Codice di origine</param>
        /// <returns>Lista delle corrispondenze di codifica</returns>
        internal IEnumerable<CodingMatch> Find(string area, CodingTypes codingTypes, string code)
        {
            // String equality here is ordinal and case-sensitive, and a null code matches entries
            // whose Code is null. ToList takes a snapshot, so later Add calls don't change a
            // result already returned. No match gives an empty list, never null.
            return codingMatches.Where(p => p.Code == code && p.CodingType == codingTypes && p.Area == area).ToList();
        }

        /// <summary>
        /// Metodo per ritrovare una o più corrispondenze di codifica
        /// a partire dal codice di destinazione
        /// </summary>
        /// <param name="area"></param>
        /// <param name="codingTypes"></param>
        /// <param name="destinationCode">Codice di destinazione</param>
        /// <returns>Lista delle corrispondenze di codifica</returns>
        internal IEnumerable<CodingMatch> FindByDestinationCode(string area, CodingTypes codingTypes, string destinationCode)
        {
            // Same filter as Find but on DestinationCode, for mapping an official code back to
            // internal ones. Several internal codes may share one destination, so the result can
            // hold more than one match.
            return codingMatches.Where(p => p.DestinationCode == destinationCode && p.CodingType == codingTypes && p.Area == area).ToList();
        }

        /// <summary>
        /// Chooses the subclass by coding type so the caller can cast the result and use its typed
        /// TryParse method. The match is only built here, not added to any list.
        /// </summary>
        internal static CodingMatch CreateCodingMatch(string area, CodingTypes codingType, string code, string destinationCode, string description)
        {
            CodingMatch codingMatch = null;
            switch (codingType)
            {
                case CodingTypes.DocumentType:
                    codingMatch = new DocumentTypeCodingMatch { Area = area, 
                                                                Code = code, 
                                                                DestinationCode = destinationCode,
                                                                Description = description};
                    break;

                case CodingTypes.FiscalRegime:
                     codingMatch = new FiscalRegimeCodingMatch{ Area = area,
                                                                Code = code,
                                                                DestinationCode = destinationCode, 
                                                                Description = description};
                    break;


                case CodingTypes.PaymentMethod:
                     codingMatch = new PaymentMethodCodingMatch { Area = area,
                                                                  Code = code,
                                                                  DestinationCode = destinationCode,
                                                                  Description = description};
                    break;

                case CodingTypes.VATNature:
                     codingMatch = new VATNatureCodingMatch { Area = area,
                                                              Code = code,
                                                              DestinationCode = destinationCode,
                                                              Description = description};
                    break;
                case CodingTypes.InsuranceFundType:
                     codingMatch = new InsuranceFundTypeCodingMatch { Area = area,
                                                                      Code = code,
                                                                      DestinationCode = destinationCode,
                                                                      Description = description};
                    break;

                // Every coding type without its own subclass ends here. Passing codingType to the
                // constructor keeps CodingType correct on the plain CodingMatch.
                default:
                     codingMatch = new CodingMatch(codingType){ Area = area,
                                                                Code = code,
                                                                DestinationCode = destinationCode,
                                                                Description = description
                                                              };
                    break;
            }
            return codingMatch;
        }

    }
}
