/*
 * Pins down how UploadedInvoiceState picks its current status from a status history, and how it
 * names and describes that status. The State helper adds statuses in argument order and derives
 * each ExtId from its name, so a test can tell which entry supplied which field. No platform is
 * needed, so the class stays outside the Platform collection.
 */
using System.Linq;
using LorbeZo.EInvoicing.Sending;
using Xunit;

namespace LorbeZo.EInvoicing.Tests
{
    public class UploadedInvoiceStateTests
    {
        /// <summary>
        /// Statuses are added in the order given. ExtId is the name plus "-ext", so INVIATO gives
        /// INVIATO-ext.
        /// </summary>
        private static UploadedInvoiceState State(string flowType, params (string type, string name, string description)[] statuses)
        {
            var history = new StatusHistory();
            foreach (var (type, name, description) in statuses)
                history.Add(new Status { Type = type, Name = name, Description = description, ExtId = name + "-ext" });
            return new UploadedInvoiceState { FlowType = flowType, StatusHistory = history };
        }

        [Fact]
        public void HubStatusAloneIsTheCurrentStatus()
        {
            // With only HUB statuses, the last one, VALIDATO, is current, yet its name still maps
            // to IN_ELABORAZIONE.
            var processing = State("SDIPR", ("HUB", "CARICATO", "caricato"), ("HUB", "VALIDATO", "validato"));
            Assert.Equal("VALIDATO", processing.GetCurrentStatus().Name);
            Assert.Equal("IN_ELABORAZIONE", processing.GetCurrentStatusName());

            // A HUB status that follows an SDI status stays current: ACCETTATO wins over the
            // earlier CONSEGNATA.
            var accepted = State("SDIPA", ("HUB", "INVIATO", null), ("SDI", "CONSEGNATA", null), ("HUB", "ACCETTATO", "ok"));
            Assert.Equal("HUB", accepted.GetCurrentStatus().Type);
            Assert.Equal("ACCETTATA", accepted.GetCurrentStatusDescription());

            var noHub = State("SDIPA", ("SDI", "CONSEGNATA", null));
            Assert.Equal("CONSEGNATA", noHub.GetCurrentStatus().Name);
            // An empty state has no current status and gives null.
            Assert.Null(new UploadedInvoiceState().GetCurrentStatus());
        }

        [Fact]
        public void SendingHubStatusesGiveWayToTheLatestSdiStatus()
        {
            var sent = State("SDIPR", ("HUB", "INVIATO", "inviato allo SDI"), ("SDI", "RICEVUTA", null), ("SDI", "CONSEGNATA", null));
            var current = sent.GetCurrentStatus();
            // The current status is a merge: type and name come from the last SDI entry, while
            // description and ExtId are kept from the HUB INVIATO entry.
            Assert.Equal(("SDI", "CONSEGNATA", "inviato allo SDI", "INVIATO-ext"), (current.Type, current.Name, current.Description, current.ExtId));
            Assert.Equal("EMESSA (RECAPITATA AL DESTINATARIO)", sent.GetCurrentStatusDescription());

            // The mixed-case SDI "Scartata" after HUB SCARTATO still gives SCARTATA_SDI. HUB
            // SCARTATO alone is described as rejected by LorbeZo.
            Assert.Equal("SCARTATA_SDI", State("SDIPR", ("HUB", "SCARTATO", null), ("SDI", "Scartata", null)).GetCurrentStatusName());
            Assert.Equal("SCARTATA (DA LORBEZO)", State("SDIPR", ("HUB", "SCARTATO", null)).GetCurrentStatusDescription());
            // An SDI RICEVUTA after INVIATO leaves the name at INVIATO.
            Assert.Equal("INVIATO", State("SDIPR", ("HUB", "INVIATO", null), ("SDI", "RICEVUTA", null)).GetCurrentStatusName());
        }

        [Fact]
        public void InGestioneDependsOnTheFlowType()
        {
            // The same history yields INVIATA_SDI under SDIPR but CONSEGNATA under SDIPA.
            Assert.Equal("INVIATA_SDI", State("SDIPR", ("HUB", "IN_GESTIONE", null), ("SDI", "CONSEGNATA", null)).GetCurrentStatusName());
            Assert.Equal("CONSEGNATA", State("SDIPA", ("HUB", "IN_GESTIONE", null), ("SDI", "CONSEGNATA", null)).GetCurrentStatusName());
            var notDelivered = State("SDIPA", ("HUB", "IN_GESTIONE", null), ("SDI", "MANCATA CONSEGNA", null));
            Assert.Equal("MANCATA_CONSEGNA", notDelivered.GetCurrentStatusName());
            Assert.Equal("INVIATA (MANCATA CONSEGNA)", notDelivered.GetCurrentStatusDescription());
            // MANCATA CONSEGNA after INVIATO under SDIPR reads as EMESSA (CASSETTO FISCALE),
            // unlike the SDIPA case above.
            Assert.Equal("EMESSA (CASSETTO FISCALE)", State("SDIPR", ("HUB", "INVIATO", null), ("SDI", "MANCATA CONSEGNA", null)).GetCurrentStatusDescription());
            // An unlisted flow type gives an empty name, not null.
            Assert.Equal("", State("B2B", ("HUB", "IN_GESTIONE", null)).GetCurrentStatusName());
        }
    }
}
