/*
 * Four two-letter codes, serialized exactly as their member names.
 */
using System.Xml.Serialization;

namespace DalveLio
{
    [System.SerializableAttribute()]
    public enum TipoCessionePrestazioneType
    {
        SC,

        PR,

        AB,

        AC,
    }
}
