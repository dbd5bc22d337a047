/*
 * Exposes a Subject to COM as an intermediary. The explicit IIntermediary members forward every
 * read and write to the properties inherited from Subject, so the same object can be filled from
 * COM and read by .NET code.
 */
using System;
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    /// <summary>
    /// L'intermediario è il soggetto che, ricevuta la fattura elettronica di riferimento,
    /// redige il file FatturaPA-XML e lo trasmette per conto del cedente/
    /// prestatore mediante il Sistema di Interscambio. In caso di più intermediari
    /// che inviano per conto del medesimo soggetto, questi vengono differenziati
    /// attraverso il numero identificativo del file. Quando il cedente/prestatore
    /// opera come intermediario per conto del cessionario/committente, i campi
    /// dell’intermediario coincidono con quelli del cessionario/committente.
    /// </summary>
    [
        ComVisible(true),
        Guid("635E4E98-D4F3-4744-9486-BBD4784169BE"),
        ClassInterface(ClassInterfaceType.None),
        ComDefaultInterface(typeof(IIntermediary)),
        ProgId("DalveLio.DataObjects.Intermediary")
    ]
    public class Intermediary : Subject,IIntermediary
    {

        #region - Sostituisce il codice cablato presente in Subject -

        /// <summary>
        /// Tax identifiers and names are passed through unchanged. No rule here requires either a
        /// company name or a name and surname.
        /// </summary>
        string IIntermediary.VatTaxId
        {
            set
            {
                this.VatTaxId = value;
            }
            get
            {
                return this.VatTaxId;
            }
        }

        string IIntermediary.FiscalCode
        {
            set
            {
                this.FiscalCode = value;
            }
            get
            {
                return this.FiscalCode;
            }
        }

        string IIntermediary.CompanyName
        {
            set
            {
                this.CompanyName = value;
            }
            get
            {
                return this.CompanyName;
            }
        }

        string IIntermediary.Name
        {
            set
            {
                this.Name = value;
            }
            get
            {
                return this.Name;
            }
        }

        string IIntermediary.Surname
        {
            set
            {
                this.Surname = value;
            }
            get
            {
                return this.Surname;
            }
        }

        /// <summary>
        /// Only a getter is exposed: COM callers can read the Office held by Subject but cannot
        /// assign a different one through this interface, unlike the FiscalRepresentative
        /// interface.
        /// </summary>
        Office IIntermediary.Office
        {
            get
            {
                return this.Office;
            }
        }
        #endregion
    }
}
