/*
 * Creates IInvoicesSender instances backed by the Plugins.ApiREST sending implementation. The
 * implementation is chosen either by target environment or by explicit read and write endpoints.
 * The factory keeps no state, and each call returns a new sender.
 */
using LorbeZo.Security;

namespace LorbeZo.EInvoicing.Sending
{
    public static class InvoicesSenderFactory
    {
        /// <summary>
        /// Create a new instance of InvoicesSender, which will use the desired target environment.
        /// </summary>
        /// <param name="userIdentity">User identity object that identify applicaton and user</param>
        /// <param name="itemId">Company id</param>
        /// <param name="targetEnvironmnetType">Target environment as Test or Production</param>
        public static IInvoicesSender Create(UserIdentity userIdentity, string itemId, TargetEnvironmnetType targetEnvironmnetType)
        {
            // With this overload the sender's constructor chooses the endpoints from the
            // environment value; this factory performs no lookup of its own.
            return new LorbeZo.EInvoicing.Plugins.ApiREST.Sending.InvoicesSender(userIdentity, itemId, targetEnvironmnetType);
        }

        /// <summary>
        /// Create a new instance of InvoicesSender, which will use the desired target environment.
        /// </summary>
        /// <param name="userIdentity">User identity object that identify applicaton and user</param>
        /// <param name="itemId">Company id</param>
        /// <param name="baseEndpointRead">Custom base endpoint URL for reading</param>
        /// <param name="baseEndpointWrite">Custom base endpoint URL for writing</param>
        public static IInvoicesSender Create(UserIdentity userIdentity, string itemId, string baseEndpointRead, string baseEndpointWrite)
        {
            // Custom read and write URLs are forwarded as given and are not checked. Reads and
            // writes may therefore go to different hosts.
            return new LorbeZo.EInvoicing.Plugins.ApiREST.Sending.InvoicesSender(userIdentity, itemId, baseEndpointRead, baseEndpointWrite);
        }
    }
}
