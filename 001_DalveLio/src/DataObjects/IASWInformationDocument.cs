using System;
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    /// <summary>
    /// Dati del documento per utenze sotto GARSAVO
    /// </summary>
    [ComVisible(true), Guid("00238BF4-B8D5-46CC-948F-34B2DABC8F8E")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IASWInformationDocument
    {
        /// <summary>
        /// Descrizione.
        /// </summary>
        string Description { get; set; }

        /// <summary>
        /// Versione(NO CODIFICHE)
        /// </summary>
        string Version { get; set; }

        /// <summary>
        /// SwHouse(NO CODIFICHE)
        /// </summary>
        string GarsavoSwHouse { get; set; }

        /// <summary>
        /// TipoDocumento(NO CODIFICHE)
        /// </summary>
        AWSTypeDocument TypeDocument { get; set; }

        /// <summary>
        /// EsigibilitaIVAScorporata(NO CODIFICHE)
        /// </summary>
        bool IsScorporoFineFattura { get; set; }

        /// <summary>
        /// AnnoProtocollo
        /// </summary>
        string GarsavoDichInt_ProtocolYear { get; set; }

        /// <summary>
        /// Progressivo
        /// </summary>
        decimal GarsavoDichInt_Progressive { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }

        /// <summary>
        /// Data
        /// </summary>
        DateTime GarsavoDichInt_Date { get; set; }

        /// <summary>
        /// Indica i dati utilizzati per la gestione amministrativa del documento che non rientrano fra quelli previsti dal formato.
        /// </summary>
        void AddAdditionalManagementDataAll(string type, string referenceText,
            [MarshalAs(UnmanagedType.Currency)] decimal referenceNumber, DateTime referenceDate);

        /// <summary>
        /// Indica i dati utilizzati per la gestione amministrativa del documento che non rientrano fra quelli previsti dal formato.
        /// </summary>
        void AddAdditionalManagementDataText(string type, string referenceText);

        /// <summary>
        /// Indica i dati utilizzati per la gestione amministrativa del documento che non rientrano fra quelli previsti dal formato.
        /// </summary>
        void AddAdditionalManagementDataNumber(string type, string referenceText, [MarshalAs(UnmanagedType.Currency)] decimal referenceNumber);

        /// <summary>
        /// Indica i dati utilizzati per la gestione amministrativa del documento che non rientrano fra quelli previsti dal formato.
        /// </summary>
        void AddAdditionalManagementDataDateTime(string type, string referenceText, DateTime referenceDate);
    }
}
