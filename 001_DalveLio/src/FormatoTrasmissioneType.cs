/*
 * Transmission format codes serialized by member name, so FPR12 is written as "FPR12".
 */
using System.Xml.Serialization;

namespace DalveLio
{
    [System.SerializableAttribute()]
    public enum FormatoTrasmissioneType
    {
        SDI11,

        FPA12,

        FPR12,
    }
}
