/*
 * Maps a SerializerType to a serializer for T; Json is the only handled case.
 */
namespace LorbeZo.EInvoicing.Serialization
{
    /// <summary>
    /// Static class for a new serializer istance creation
    /// </summary>
    static class SerializerFactory<T>
    {
        /// <summary>
        /// Create a new serializer istance
        /// </summary>
        /// <param name="serializerType">Desired serializer type (e.g. JSON)</param>
        /// <returns>The serializer istance created</returns>
        internal static ISerializer<T> Create(SerializerType serializerType)
        {
            ISerializer<T> serializer = null;
            switch (serializerType)
            {
                case SerializerType.Json:
                    serializer = new JsonSerializer<T>();                
                    break;
            }

            // Any other SerializerType leaves the variable at its initial null. Callers then get
            // null rather than an exception and must check before use.
            return serializer;
        }
    }
}
