/*
 * Models the state of an invoice sent through the platform and derives a single current status
 * from its StatusHistory. GetCurrentStatus takes the latest HUB status. When that status is
 * INVIATO, SCARTATO or IN_GESTIONE, it prefers the latest SDI status, after merging HUB data into
 * it. GetCurrentStatusName combines the HUB name, that current status and FlowType into a status
 * code, and GetCurrentStatusDescription maps the code to a label. The merge writes into the Status
 * object kept in the history, so later calls see the merged values.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace LorbeZo.EInvoicing.Sending
{
    /// <summary>
    /// Defines the invoice sending state
    /// </summary>
    /// <remarks>In standard sending process (non-batch sending), sendInvoice returns this object (for invoices).</remarks>
    public class UploadedInvoiceState
    {
        /// <summary>
        /// Gets the unique identifier of the invoice on the e-invoicing platform
        /// </summary>
        public string HubId { get; internal set; }

        /// <summary>
        /// Gets the progressive id of the invoice
        /// </summary>
        public string DocumentNumber { get; internal set; }

        /// <summary>
        /// Gets the date of issue of the invoice
        /// </summary>
        public DateTime IssueDate { get; internal set; }

        /// <summary>
        /// Gets the history of the invoice statuses
        /// </summary>
        public StatusHistory StatusHistory { get; internal set; }

        /// <summary>
        /// Gets the attribute of the invoice related to the file metadata to be sent
        /// </summary>
        public FileMetadata FileMetadata { get; internal set; }

        /// <summary>
        /// Gets the type of mode used to send the invoice 
        /// </summary>
        public string FlowType { get; internal set; }

        /// <summary>
        /// Gets the Id of the e-invoicing platform to which the invoice has been sent
        /// </summary>        
        public string TransmitterId { get; internal set; }

        /// <summary>
        /// Gets the vat number of the invoice sender
        /// </summary>
        public string SenderId { get; internal set; }

        /// <summary>
        /// Gets the vat number of the invoice recipient
        /// </summary>
        public string RecipientId { get; internal set; }

        /// <summary>
        /// Gets the date of receipt of the invoice by the e-invoicing platform
        /// </summary>
        public DateTime ReceiptDate { get; internal set; }

        /// <summary>
        /// Gets the date of sending invoice to the Exchange System (Sdi)
        /// </summary>
        public DateTime SdiDeliveryDate { get; internal set; }

        /// <summary>
        /// Gets the date of receipt of the invoice by the Exchange System (Sdi)
        /// </summary>
        public DateTime SdiReceiptDate { get; internal set; }

        /// <summary>
        /// Gets the date of delivery of the invoice to the recipient
        /// </summary>
        public DateTime RecipientDeliveryDate { get; internal set; }

        /// <summary>
        /// Gets the "Exchange System" (Sdi) id of the invoice
        /// </summary>
        public string SdiId { get; internal set; }

        /// <summary>
        /// Gets if the invoice is still in use by the e-invoicing platform and its state can be modified
        /// </summary>
        public bool? Active { get; internal set; }

        /// <summary>
        /// Gets if the invoice is digitally signed
        /// </summary>
        public bool IsSigned { get; internal set; }

        /// <summary>
        /// Gets the date of last invoice sending attempt
        /// </summary>
        public DateTime LastUpdateDate { get; internal set; }

        /// <summary>
        /// Gets the collection of SDI notifications
        /// </summary>
        public IEnumerable<SdiMessage> SdiMessages{ get; internal set; }

        /// <summary>
        /// Gets the current status identifier
        /// </summary>
        public string GetCurrentStatusName()
        {
            // The empty string survives only when a branch sets nothing: IN_GESTIONE with a
            // FlowType other than SDIPR or SDIPA.
            string statusName = string.Empty;
            // This lookup can return a status of another type, because with no HUB entry it falls
            // back to the first entry in the history.
            Status hubStatus = this.GetCurrentStatusBySourceType("HUB");
            Status currentStatus = this.GetCurrentStatus();
            // Both lookups return null when StatusHistory is null or empty, and reading Name then
            // throws. Callers need at least one recorded status.
            string hubStatusName = hubStatus.Name;
            string currentStatusName = currentStatus.Name;
            // The branch is chosen by the HUB name. currentStatusName, which may come from an SDI
            // status, only refines that choice.
            switch (hubStatusName)
            {

                // 1) IN ELABORAZIONE
                case "CARICATO":
                case "REGISTRATO":
                case "CONTROLLATO":
                case "VALIDATO":
                case "FIRMATO":
                    statusName = "IN_ELABORAZIONE";
                    break;

                // 2) SCARTATA (DA LORBEZO o Sdi)
                case "SCARTATO":
                    // The comparison ignores case through ToUpper. Example: HUB SCARTATO with a
                    // latest SDI status named Scartata gives SCARTATA_SDI. With no SDI status, the
                    // HUB name SCARTATO itself is compared and the result is SCARTATA_LORBEZO.
                    if (currentStatusName.ToUpper() == "SCARTATA")
                        statusName = "SCARTATA_SDI";
                    else
                        statusName = "SCARTATA_LORBEZO";
                    break;

                // 3) INVIATA
                case "IN_GESTIONE":
                    // For SDIPR the code is INVIATA_SDI whatever the SDI status says. For SDIPA
                    // the delivery outcome is read from the SDI name.
                    if (FlowType == "SDIPR")
                        statusName = "INVIATA_SDI";
                    else if (FlowType == "SDIPA")
                    {
                        // The SDI name spells MANCATA CONSEGNA with a space, while the returned
                        // code uses an underscore, which is the form the description switch
                        // matches.
                        if (currentStatusName.ToUpper() == "CONSEGNATA")
                            statusName = "CONSEGNATA";
                        else if (currentStatusName.ToUpper() == "MANCATA CONSEGNA")
                            statusName = "MANCATA_CONSEGNA";
                        else
                            statusName = "INVIATA_SDI";
                    }
                    break;
                case "INVIATO":
                    // Unlike IN_GESTIONE, INVIATO reads delivery outcomes for every FlowType.
                    // Otherwise it keeps INVIATO, which the description switch passes through
                    // unchanged.
                    if (currentStatusName.ToUpper() == "CONSEGNATA")
                        statusName = "CONSEGNATA";
                    else if (currentStatusName.ToUpper() == "MANCATA CONSEGNA")
                        statusName = "MANCATA_CONSEGNA";
                    else
                        statusName = "INVIATO";
                    break;

                // 4) STATI dallo SDI
                case "ERRORE":
                case "ACCETTATO":
                case "RIFIUTATO":
                case "NESSUNA_RISPOSTA":
                case "NON_RECAPITATO":
                case "DEPOSITATO":
                case "SCARICATO":
                    // These HUB names are not sending states, so GetCurrentStatus returned the HUB
                    // status itself, and the code equals the HUB name, e.g. ACCETTATO.
                    statusName = currentStatusName;
                    break;

                default:
                    statusName = currentStatusName;
                    break;
            }

            return statusName;
        }

        /// <summary>
        /// Gets the current status description.
        /// </summary>      
        public string GetCurrentStatusDescription()
        {         
            string statusDescription = string.Empty;
            // Each call recomputes the name, so the same non-empty StatusHistory requirement
            // applies.
            string currentStatusName = this.GetCurrentStatusName();
            switch (currentStatusName)
            {
                case "IN_ELABORAZIONE":
                    statusDescription = "IN ELABORAZIONE";
                    break;

                case "SCARTATA_SDI":
                    statusDescription = "SCARTATA (DALLO SDI)";
                    break;

                case "SCARTATA_LORBEZO":
                    statusDescription = "SCARTATA (DA LORBEZO)";
                    break;

                case "INVIATA_SDI":
                    statusDescription = "INVIATA";
                    break;

                case "CONSEGNATA":
                    // The label again depends on FlowType. With neither SDIPR nor SDIPA, the
                    // description stays empty even though the name is CONSEGNATA.
                    if (FlowType == "SDIPR")
                        statusDescription = "EMESSA (RECAPITATA AL DESTINATARIO)";
                    else if (FlowType == "SDIPA")
                        statusDescription = "CONSEGNATA";
                    break;

                case "MANCATA_CONSEGNA":
                    // Example: with MANCATA_CONSEGNA, SDIPR gives EMESSA (CASSETTO FISCALE) and
                    // SDIPA gives INVIATA (MANCATA CONSEGNA).
                    if (FlowType == "SDIPR")
                        statusDescription = "EMESSA (CASSETTO FISCALE)";
                    else if (FlowType == "SDIPA")
                        statusDescription = "INVIATA (MANCATA CONSEGNA)";
                    break;

                case "NESSUNA_RISPOSTA":
                    statusDescription = "ACCETTATA (PER DECORRENZA TERMINI)";
                    break;

                case "ACCETTATO":
                    statusDescription = "ACCETTATA";
                    break;

                case "RIFIUTATO":
                    statusDescription = "RIFIUTATA";
                    break;

                default:
                    // Codes without a label, such as INVIATO, ERRORE or an empty name, are
                    // returned unchanged.
                    statusDescription = currentStatusName;
                    break;
            }

            return statusDescription;
        }
        
        /// <summary>
        /// Gets the invoice current status
        /// </summary>
        /// <remarks>
        /// As far as the current status of the invoice may come from different sources,
        /// the following logic is applied: 
        /// 1) the status of the platform 'HUB' is retrieved if it exists;
        /// 2) if the current status of the platform is 'INVIATO', the current Sdi status is retrieved if it exists, which prevails on that of the platform;
        /// 3) if any of the previous two statuses are not found, the most recent status is chosen.
        /// </remarks>
        public Status GetCurrentStatus()
        {
            // A null history gives null. An empty history reaches the LastOrDefault fallback
            // below, which also returns null. With no HUB entry at all, the most recent entry is
            // returned, whatever its type.
            if (this.StatusHistory == null)
                return null;

            // The HUB status is the last HUB entry in insertion order, not the one with the latest
            // Timestamp.
            Status currentStatus = FindHubStatus(this.StatusHistory);
            if (currentStatus != null)
            {
                // An SDI status takes over only while the HUB reports one of the sending or
                // discarded states. For any other name, the HUB status is returned as is.
                if (IsHubInSendingSdiStatus(currentStatus))
                {
                    Status sdiStatus = FindSdiStatus(this.StatusHistory);
                    if (sdiStatus != null)
                    {
                        // MergeFrom changes the SDI Status stored in the history. An empty SDI
                        // description is filled from the HUB status, and an INVIATO HUB status
                        // passes on its ExtId.
                        sdiStatus.MergeFrom(currentStatus);
                        currentStatus = sdiStatus;
                    }
                }
            }
            else
                currentStatus = StatusHistory.Statuses.LastOrDefault();
            
            return currentStatus;
        }

        private static Status FindHubStatus(StatusHistory statusHistory)
        {
            // LastOrDefault gives null when no HUB entry exists, which sends GetCurrentStatus to
            // its fallback.
            return statusHistory.Statuses
                .Where(p => p.Type == "HUB")
                .LastOrDefault();
        }

        private static bool IsHubInSendingSdiStatus(Status hubStatus)
        {
            // These three names are the only ones for which an SDI status may replace the HUB
            // status. GetCurrentStatusName relies on this when it compares SDI names in its
            // SCARTATO, IN_GESTIONE and INVIATO branches.
            if ((hubStatus.Name == "INVIATO") || (hubStatus.Name == "SCARTATO") || (hubStatus.Name == "IN_GESTIONE"))
            {
                return true;
            }

            return false;
        }

        private static Status FindSdiStatus(StatusHistory statusHistory)
        {
            return statusHistory.Statuses
                .Where(p => p.Type == "SDI")
                .LastOrDefault();
        }

        /// <summary>
        /// Gets the latest status according to the type defined in StatusSourceTypeConstants
        /// </summary>
        /// <param name="sourceTypeStatus">E-invoicing status source</param>
        public Status GetCurrentStatusBySourceType(string sourceTypeStatus)
        {
            if (this.StatusHistory == null)
                return null;

            Status currentStatus = this.StatusHistory.Statuses
                .Where(p => p.Type == sourceTypeStatus)
                .LastOrDefault();

            // Example: asking for SDI on a history of two HUB entries returns the first HUB entry.
            // Callers cannot tell a match from the fallback without checking Type.
            if (currentStatus == null && this.StatusHistory.Statuses.Count() > 0)
                currentStatus = this.StatusHistory.Statuses.First();

            return currentStatus;
        }

        /// <summary>
        /// Gets if there are SDI messages
        /// </summary>
        public bool HasSdiMessages()
        {
            // Null and an empty sequence both count as having no messages. Count() walks the whole
            // sequence.
            return SdiMessages != null && SdiMessages.Count() > 0;
        }

        /// <summary>
        /// Gets the status identifier assigned to the invoice
        /// </summary>  
        public string GetCurrentNotification()
        {
            Status status = this.GetCurrentStatus();
            // Returns null when there is no current status instead of throwing. When an SDI status
            // took over, this is its merged description.
            return status?.Description;
        }
    }
}
