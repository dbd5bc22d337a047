/*
 * Two codes, LS and LN, serialized as their member names.
 */
using System.Xml.Serialization;

namespace DalveLio
{
    [System.SerializableAttribute()]
    public enum StatoLiquidazioneType
    {
        LS,

        LN,
    }
}
