/*
 * Turns the bodies of platform requests and answers into text and back.
 */
namespace LorbeZo.EInvoicing.Serialization
{
    interface ISerializer<T>
    {
        string Serialize(T obj);

        T Deserialize(string input);
    }
}
