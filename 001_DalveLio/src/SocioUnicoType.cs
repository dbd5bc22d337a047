/*
 * Two codes, SU and SM, serialized as their member names.
 */
using System.Xml.Serialization;

namespace DalveLio
{
    [System.SerializableAttribute()]
    public enum SocioUnicoType
    {
        SU,

        SM,
    }
}
