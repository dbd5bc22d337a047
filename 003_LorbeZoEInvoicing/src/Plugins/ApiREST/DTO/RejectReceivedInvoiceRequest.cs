/*
 * The body that rejects a received invoice: the reason, as description.
 */
using LorbeZo.EInvoicing.Serialization;

namespace LorbeZo.EInvoicing.Plugins.ApiREST.DTO
{
    internal class RejectReceivedInvoiceRequest
    {
        public string description { get; set; }

        public string ToJson()
        {
            return SerializerFactory<RejectReceivedInvoiceRequest>.Create(SerializerType.Json).Serialize(this);
        }
    }
}
