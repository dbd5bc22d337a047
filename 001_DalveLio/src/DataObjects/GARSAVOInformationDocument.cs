/*
 * Holds document-level settings of an invoice for a COM client, which creates the object by
 * ProgId, sets its scalar properties and appends additional management entries. Every interface
 * member forwards to the public member of the same name, so .NET code and COM clients read and
 * write the same values. The Add helpers differ only in which optional fields of the new entry
 * they fill. Fields they leave unset come back through COM as the sentinel values defined in
 * AdditionalManagementData.
 */
namespace DalveLio.DataObjects
{
    using System;
    using System.Runtime.InteropServices;
    using System.Collections.Generic;

    /// <summary>
    /// Rappresenta le informazioni relative alle caratteristiche del documento
    /// </summary>
    [Guid("1D02BD6F-E9F9-4AF2-B6F0-8D13A2E891C1")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IASWInformationDocument))]
    [ProgId("DalveLio.DataObjects.GARSAVOInformationDocument")]
    [ComVisible(true)]
    public class GARSAVOInformationDocument : IASWInformationDocument
    {
        #region  Private fields
        /// <summary>
        /// Successione delle informazioni aggiuntive di gestione
        /// </summary>
        private List<AdditionalManagementData> additionalManagementDatas;
        #endregion

        /// <summary>
        /// Inizializza una istanza di <see cref="DalveLio.DataObjects.GARSAVOInformationDocument"/></summary>
        public GARSAVOInformationDocument()
        {
            // The list starts empty and is never replaced, so AddAdditionalManagementData and
            // AdditionalManagementDatas always work on the same instance.
            this.additionalManagementDatas = new List<AdditionalManagementData>();
        }

        #region IASWInformationDocument Members

        /// <summary>
        /// Ottiene o imposta la descrizione del documento
        /// </summary>
        /// <value>The description.</value>
        public string Description
        {
            get;
            set;
        }

        /// <summary>
        /// Ottiene o imposta la versione
        /// </summary>
        /// <value>Versione del documento.</value>
        public string Version
        {
            get;
            set;
        }

        /// <summary>
        /// Ottiene o imposta l’indicatore della software house che ha creato il documento
        /// </summary>
        /// <value>The SW house.</value>
        public string GarsavoSwHouse
        {
            get;
            set;
        }

        /// <summary>
        /// Ottiene o imposta il tipo del documento (fattura, nota di credito, nota di debito)
        /// </summary>
        /// <value>The type of the document.</value>
        public AWSTypeDocument TypeDocument
        {
            // An unset document type keeps the default zero value of AWSTypeDocument.
            get;
            set;
        }

        /// <summary>
        /// Ottiene o imposta un valore che indica se il documento eè uno scorporo di fine fattura
        /// </summary>
        /// <value>Valore che indica se il documento è uno scorporo di fine fattura.</value>
        public bool IsScorporoFineFattura
        {
            get;
            set;
        }

        /// <summary>
        /// Ottiene o imposta l’anno di protocollo della dichiarazione di intento
        /// </summary>
        /// <value>The GARSAVO dich int_ protocol year.</value>
        public string GarsavoDichInt_ProtocolYear
        {
            get;
            set;
        }

        /// <summary>
        /// Ottiene o imposta il campo numerico progressivo della dichiarazione di intento
        /// </summary>
        /// <value>The GARSAVO dich int_ progressive.</value>
        public decimal GarsavoDichInt_Progressive
        {
            // An unset progressive reads as 0 and an unset date as DateTime.MinValue. Unlike the
            // nullable fields of AdditionalManagementData, nothing here marks these values as
            // missing.
            get;
            set;
        }

        /// <summary>
        /// Ottiene o imposta la data della dichiarazione di intento
        /// </summary>
        /// <value>The GARSAVO dich int_ date.</value>
        public DateTime GarsavoDichInt_Date
        {
            get;
            set;
        }

        /// <summary>
        /// Aggiunge le informazioni aggiuntive di gestione
        /// </summary>
        /// <param name="additionalManagementData">Tutte le informazioni aggiuntive di gestione.</param>
        public void AddAdditionalManagementData(AdditionalManagementData additionalManagementData)
        {
            // Appends with no checks: null entries and duplicates are kept, and the enumeration
            // order is the insertion order.
            this.additionalManagementDatas.Add(additionalManagementData);
        }

        /// <summary>
        /// Ottiene le informazioni aggiuntive di gestione
        /// </summary>
        /// <value>Informazioni aggiuntive di gestione.</value>
        public IEnumerable<AdditionalManagementData> AdditionalManagementDatas
        {
            get
            {
                // Returns the list itself, not a copy. A later add therefore invalidates an
                // enumeration still in progress, which then throws on its next step.
                return this.additionalManagementDatas;
            }
        }
        #endregion

        #region IASWInformationDocument Members

        /// <summary>
        /// ClassInterfaceType.None gives COM no class interface, so COM clients reach these values
        /// only through IASWInformationDocument; each explicit member forwards to the public
        /// auto-property.
        /// </summary>
        string IASWInformationDocument.Description
        {
            get
            {
                return this.Description;
            }
            set
            {
                this.Description = value;
            }
        }

        string IASWInformationDocument.Version
        {
            get
            {
                return this.Version;
            }
            set
            {
                this.Version = value;
            }
        }

        string IASWInformationDocument.GarsavoSwHouse
        {
            get
            {
                return this.GarsavoSwHouse;
            }
            set
            {
                this.GarsavoSwHouse = value;
            }
        }

        AWSTypeDocument IASWInformationDocument.TypeDocument
        {
            get
            {
                return this.TypeDocument;
            }
            set
            {
                this.TypeDocument = value;
            }
        }

        bool IASWInformationDocument.IsScorporoFineFattura
        {
            get
            {
                return this.IsScorporoFineFattura;
            }
            set
            {
                this.IsScorporoFineFattura = value;
            }
        }

        string IASWInformationDocument.GarsavoDichInt_ProtocolYear
        {
            get
            {
                return this.GarsavoDichInt_ProtocolYear;
            }
            set
            {
                this.GarsavoDichInt_ProtocolYear = value;
            }
        }

        /// <summary>
        /// The decimal progressive passes through unchanged; neither side rounds it or checks its
        /// range.
        /// </summary>
        decimal IASWInformationDocument.GarsavoDichInt_Progressive
        {
            get
            {
                return this.GarsavoDichInt_Progressive;
            }
            set
            {
                this.GarsavoDichInt_Progressive = value;
            }
        }

        DateTime IASWInformationDocument.GarsavoDichInt_Date
        {
            get
            {
                return this.GarsavoDichInt_Date;
            }
            set
            {
                this.GarsavoDichInt_Date = value;
            }
        }

        /// <summary>
        /// Builds an entry with all four values set, so none of its COM getters falls back to a
        /// sentinel.
        /// </summary>
        void IASWInformationDocument.AddAdditionalManagementDataAll(string type, string referenceText, decimal referenceNumber, DateTime referenceDate)
        {
            this.AddAdditionalManagementData(
                new AdditionalManagementData()
                {
                    Type = type,
                    ReferenceText = referenceText,
                    ReferenceNumber = referenceNumber,
                    ReferenceDate = referenceDate
                });
        }

        /// <summary>
        /// Sets only type and text. The number and date stay null, so through COM they read as
        /// int.MinValue and DateTime.MaxValue.
        /// </summary>
        void IASWInformationDocument.AddAdditionalManagementDataText(string type, string referenceText)
        {
            this.AddAdditionalManagementData(new AdditionalManagementData() { Type = type, ReferenceText = referenceText });
        }

        /// <summary>
        /// Example: ("T", "x", 5) stores ReferenceNumber 5 and leaves ReferenceDate null, which COM
        /// reads as DateTime.MaxValue.
        /// </summary>
        void IASWInformationDocument.AddAdditionalManagementDataNumber(string type, string referenceText, decimal referenceNumber)
        {
            this.AddAdditionalManagementData(new AdditionalManagementData() { Type = type, ReferenceText = referenceText, ReferenceNumber = referenceNumber });
        }

        /// <summary>
        /// Sets the date but not the number, so the COM number getter returns int.MinValue, that is
        /// -2147483648, for this entry.
        /// </summary>
        void IASWInformationDocument.AddAdditionalManagementDataDateTime(string type, string referenceText, DateTime referenceDate)
        {
            this.AddAdditionalManagementData(new AdditionalManagementData() { Type = type, ReferenceText = referenceText, ReferenceDate = referenceDate });
        }

        #endregion
    }
}
