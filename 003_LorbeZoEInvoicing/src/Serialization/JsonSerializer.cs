/*
 * Implements ISerializer with Newtonsoft.Json. Serialization leaves out null-valued properties,
 * and deserialization uses default settings, so extra JSON members are ignored when mapping onto
 * T.
 */
using Newtonsoft.Json;

namespace LorbeZo.EInvoicing.Serialization
{
    /// <summary>
    /// Serialization library using JSON format
    /// </summary>
    class JsonSerializer<T> : ISerializer<T>
    {
        const int MaxJsonLength = 5000000;

        string ISerializer<T>.Serialize(T obj)
        {
            return JsonConvert.SerializeObject(obj, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
        }

        T ISerializer<T>.Deserialize(string input)
        {
            return JsonConvert.DeserializeObject<T>(input);
        }
    }
}
