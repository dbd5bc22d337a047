/*
 * Payment condition codes, written to XML exactly as the member names.
 */
using System.Xml.Serialization;

namespace DalveLio
{
    [System.SerializableAttribute()]
    public enum CondizioniPagamentoType
    {
        TP01,

        TP02,

        TP03,
    }
}
