/*
 * Pairs a coding code with the destination code and description used to build invoice description
 * text. The coding type is fixed at construction, while the other fields stay settable.
 */
namespace DalveLio.DataObjects
{
    internal class CodingMatch
    {
        #region Constructor

        public CodingMatch(CodingTypes codingType)
        {
            CodingType = codingType;
        }

        #endregion

        #region Public Members



        public CodingTypes CodingType { get; private set; }
        public string Area { get; set; }
        public string Code { get; set; }
        public string DestinationCode { get; set; }
        public string Description { get; set; }

        #endregion

        #region Helper functions

        /// <summary>
        /// Passes DestinationCode, not Code, to the shared calculation. The shorter overloads fix
        /// lengthyDescription at false, and the parameterless one also passes maxLen 0.
        /// </summary>
        internal string CalculateEFatturaDescription(bool lengthyDescription, int maxLen)
        {
            return Coding.CalculateEFatturaDescription(DestinationCode, Description, lengthyDescription, maxLen);
        }

        internal string CalculateEFatturaDescription(int maxLen)
        {
            return CalculateEFatturaDescription(false, maxLen);
        }

        internal string CalculateEFatturaDescription()
        {
            return CalculateEFatturaDescription(false, 0);
        }

        #endregion
    }
}
