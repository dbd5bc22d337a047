/*
 * Lists the serialization formats; Json is its only member.
 */
namespace LorbeZo.EInvoicing.Serialization
{
    enum SerializerType
    {
        Json
    }
}
