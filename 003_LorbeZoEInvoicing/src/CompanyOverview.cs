/*
 * Holds one company's change summary: three flags saying whether its active, passive or rejected
 * invoices changed after a given time, plus a timestamp tied to each of those three states. All
 * values arrive through the single constructor and the setters are private, so an instance never
 * changes once built. Callers read the flags to decide whether a full listing is worth fetching.
 * The receiver, for example, returns an empty result without querying invoices when
 * ThereArePassiveInvoicesModified is false.
 */
using System;

namespace LorbeZo.EInvoicing
{
    /// <summary>
    /// Contains informations about the read status of invoices by specified company
    /// </summary>
    public class CompanyOverview
    {
        /// <summary>
        /// CompanyOverview constructor
        /// </summary>
        /// <param name="itemId">Company id</param>
        /// <param name="taxId">Company tax identifier code</param>
        /// <param name="thereAreActiveInvoicesModified">True if there are active invoice changes after the specified timestamp</param>
        /// <param name="thereArePassiveInvoicesModified">True if there are passive invoice changes after the specified timestamp</param>
        /// <param name="thereAreRejectedInvoicesModified">True if there are rejected invoice changes after the specified timestamp</param>
        /// <param name="activeInvoicesTimestamp">Timestamp associated with the active invoices state</param>
        /// <param name="passiveInvoicesTimestamp">Timestamp associated with the passive invoices state</param>
        /// <param name="rejectedInvoicesTimestamp">Timestamp associated with the rejected invoices state</param>
        public CompanyOverview(string itemId, string taxId, bool thereAreActiveInvoicesModified, bool thereArePassiveInvoicesModified,
            bool thereAreRejectedInvoicesModified, DateTime activeInvoicesTimestamp, DateTime passiveInvoicesTimestamp, DateTime rejectedInvoicesTimestamp)
        {
            // Every argument is stored exactly as passed, with no checks: null ids are accepted,
            // and so is DateTime.MinValue or any other timestamp. Callers must not assume ItemId
            // or TaxId is non-empty.
            ItemId = itemId;
            TaxId = taxId;
            // The three flags are independent, and a true passive flag says nothing about the
            // active or rejected ones. Each flag is paired with its own timestamp below, not with
            // a shared one.
            ThereAreActiveInvoicesModified = thereAreActiveInvoicesModified;
            ThereArePassiveInvoicesModified = thereArePassiveInvoicesModified;
            ThereAreRejectedInvoicesModified = thereAreRejectedInvoicesModified;
            ActiveInvoicesTimestamp = activeInvoicesTimestamp;
            PassiveInvoicesTimestamp = passiveInvoicesTimestamp;
            RejectedInvoicesTimestamp = rejectedInvoicesTimestamp;
        }

        /// <summary>
        /// Company id
        /// </summary>
        public string ItemId { get; private set; }

        /// <summary>
        /// Company tax identifier code
        /// </summary>
        public string TaxId { get; private set; }

        /// <summary>
        /// Gets if there are active invoices changed after the timestamp specified in CheckCompanyOverview
        /// </summary>
        public bool ThereAreActiveInvoicesModified { get; private set; }

        /// <summary>
        /// Gets if there are passive invoices changed after the timestamp specified in CheckCompanyOverview
        /// </summary>
        public bool ThereArePassiveInvoicesModified { get; private set; }

        /// <summary>
        /// Gets if there are rejected invoices changed after the timestamp specified in CheckCompanyOverview
        /// </summary>
        public bool ThereAreRejectedInvoicesModified { get; private set; }

        /// <summary>
        /// Timestamp associated with the active invoices state
        /// </summary>
        public DateTime ActiveInvoicesTimestamp { get; private set; }

        /// <summary>
        /// Timestamp associated with the passive invoices state
        /// </summary>
        public DateTime PassiveInvoicesTimestamp { get; private set; }

        /// <summary>
        /// Timestamp associated with the rejected invoices state
        /// </summary>
        public DateTime RejectedInvoicesTimestamp { get; private set; }        
    }
}
