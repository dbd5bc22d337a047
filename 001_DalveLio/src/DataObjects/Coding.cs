/*
 * Stores a coded value (type, area, code and description) and formats it into one text for the
 * e-invoice. The formatting takes the short or long part of a pipe-separated description, trims it
 * to a length limit and appends the code wrapped in # marks. All instance overloads end in the
 * static method, which holds the whole rule.
 */
namespace DalveLio.DataObjects
{
    using System;

    public class Coding
    {
        #region Private fields
        /// <summary>
        /// Separatore standard dei campi elettronici. 
        /// </summary>
        private const string Separator = "#";

        /// <summary>
        /// Separatore tra descrizione breve e descrizione estesa. 
        /// </summary>
        private const string PipeSeparator = "|";
        #endregion

        /// <summary>
        /// Inizializza una nuova istanza di <see cref="Coding"/> e imposta il tipo di codifica
        /// </summary>
        /// <param name="codingType">Ottiene o imposta il tipo di codifica</param>
        public Coding(CodingTypes codingType)
        {
            this.CodingType = codingType;
        }

        /// <summary>
        /// Ottiene o imposta il tipo di codifica della classe 
        /// </summary>
        /// <value>Tipo di codifica.</value>
        public CodingTypes CodingType
        {
            get;
            private set;
        }

        /// <summary>
        /// Ottiene o imposta l’indicazione della natura dell’IVA oppure il numero di allegato all’IVA
        /// </summary>
        /// <value>Indicazione dell'area.</value>
        public string Area
        {
            get;
            set;
        }

        /// <summary>
        /// Ottiene o imposta il codice ID
        /// </summary>
        /// <value>Tabella del codice.</value>
        public string Code
        {
            get;
            set;
        }

        /// <summary>
        /// Ottiene o imposta la descrizione data al codice ID
        /// </summary>
        /// <value>Descrizione del codice ID.</value>
        public string Description
        {
            get;
            set;
        }

        /// <summary>
        /// Calcola la descrizione da inviare per il file di tippo e-Fattura
        /// </summary>
        /// <param name="lengthyDescription">Se vero utilizza la descrizione estesa invece di quella normale.</param>
        /// <param name="maxLen">La lunghezza massima della descrizione.</param>
        /// <returns>La descrizione in formato e-Fattura.</returns>
        internal string CalculateEFatturaDescription(bool lengthyDescription, int maxLen)
        {
            return CalculateEFatturaDescription(this.Code, this.Description, lengthyDescription, maxLen);
        }

        internal string CalculateEFatturaDescription(int maxLen)
        {
            return this.CalculateEFatturaDescription(false, maxLen);
        }

        /// <summary>
        /// A maxLen of 0 turns trimming off, so this overload never shortens the description.
        /// </summary>
        internal string CalculateEFatturaDescription()
        {
            return this.CalculateEFatturaDescription(false, 0);
        }

        /// <summary>
        /// Example: code "A1", description "Vite|Vite inox", short form, maxLen 8. The short part
        /// "Vite" gets a trailing space (5 chars) and the code becomes "#A1#" (4 chars). That
        /// leaves a budget of 8-4=4, so one character is cut and the result is "Vite#A1#" (8
        /// chars). With maxLen 0 the result is "Vite #A1#".
        /// </summary>
        internal static string CalculateEFatturaDescription(string code, string description, bool lengthyDescription, int maxLen)
        {
            string result = string.Empty;
            int toRemove = 0;

            // The description must not be null. A pipe splits the text only after the first
            // character, and only the first two parts are used, so text after a second pipe is
            // dropped; text without a pipe is used whole.
            if (description.IndexOf(PipeSeparator) > 0)
            {
                string[] descriptions = description.Split(PipeSeparator.ToCharArray());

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

            code = Separator + code + Separator;

            if (maxLen > 0)
            {
                maxLen -= code.Length;
                // Trimming removes characters from the end of the description, trailing space
                // first, so the code is always appended whole.
                toRemove = result.Length - maxLen;

                if (toRemove > 0)
                {
                    result = result.Substring(0, result.Length - toRemove);
                }
            }

            result += code;

            return result;
        }
    }
}
