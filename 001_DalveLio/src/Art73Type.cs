/*
 * Single-value list: SI is the only text a field of this type can hold.
 */
namespace DalveLio
{
    [System.SerializableAttribute()]
    public enum Art73Type
    {
        SI,
    }
}
