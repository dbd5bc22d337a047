/*
 * Creates IInvoicesReceiver instances backed by the REST InvoicesReceiver, which lists incoming
 * invoices and accepts or rejects them. The receiver is selected by target environment or by
 * explicit read and write endpoints.
 */
using LorbeZo.EInvoicing.Receiving.ApiRestPlugins;
using LorbeZo.Security;

namespace LorbeZo.EInvoicing.Receiving
{
    public static class InvoicesReceiverFactory
    {
        /// <summary>
        /// Create a new instance of InvoicesReceiver, which will use the desired target environment.
        /// </summary>
        /// <param name="userIdentity">User identity object that identify applicaton and user</param>
        /// <param name="itemId">Company id</param>
        /// <param name="targetEnvironmnetType">Target environment as Test or Production</param>
        public static IInvoicesReceiver Create(UserIdentity userIdentity, string itemId, TargetEnvironmnetType targetEnvironmnetType)
        {
            // The environment determines the read, write and company overview endpoints together.
            return new InvoicesReceiver(userIdentity, itemId, targetEnvironmnetType);
        }

        /// <summary>
        /// Create a new instance of InvoicesReceiver, which will use the desired target environment.
        /// </summary>
        /// <param name="userIdentity">User identity object that identify applicaton and user</param>
        /// <param name="itemId">Company id</param>
        /// <param name="baseEndpointRead">Custom base endpoint URL for reading</param>
        /// <param name="baseEndpointWrite">Custom base endpoint URL for writing</param>
        public static IInvoicesReceiver Create(UserIdentity userIdentity, string itemId, string baseEndpointRead, string baseEndpointWrite)
        {
            // With custom URLs, the company overview endpoint is still derived: the receiver picks
            // test or production by whether the read URL contains -test.
            return new InvoicesReceiver(userIdentity, itemId, baseEndpointRead, baseEndpointWrite);
        }
    }
}
