using System.Xml.Serialization;

namespace DalveLio
{
    [System.SerializableAttribute()]
    public enum EsigibilitaIVAType
    {
        D,

        I,

        S,
    }
}
