/*
 * One SDI notification of an invoice. The notifications route also carries the file's content.
 */
using System.Collections.Generic;
using LorbeZo.EInvoicing.Serialization;

namespace LorbeZo.EInvoicing.Plugins.ApiREST.DTO
{
    internal class SdiMessageResource
    {
        public string hubId { get; set; }
        public string type { get; set; }
        public string description { get; set; }
        public string fileName { get; set; }
        public string sdiId { get; set; }
        public byte[] content { get; set; }

        public static List<SdiMessageResource> ListFromJson(string json)
        {
            return SerializerFactory<List<SdiMessageResource>>.Create(SerializerType.Json).Deserialize(json);
        }
    }
}
