/*
 * A file in a request or an answer: its name and its content (base64 in the JSON).
 */
using LorbeZo.EInvoicing.Serialization;

namespace LorbeZo.EInvoicing.Plugins.ApiREST.DTO
{
    internal class FileResource
    {
        public string name { get; set; }
        public byte[] content { get; set; }

        public static FileResource FromJson(string json)
        {
            return SerializerFactory<FileResource>.Create(SerializerType.Json).Deserialize(json);
        }
    }
}
