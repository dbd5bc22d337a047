/*
 * Codes are serialized by name. RF19 is declared before RF18, which affects only the underlying
 * integers, not the XML text.
 */
using System.Xml.Serialization;

namespace DalveLio
{
    [System.SerializableAttribute()]
    public enum RegimeFiscaleType
    {
        RF01,

        RF02,

        RF04,

        RF05,

        RF06,

        RF07,

        RF08,

        RF09,

        RF10,

        RF11,

        RF12,

        RF13,

        RF14,

        RF15,

        RF16,

        RF17,

        RF19,

        RF18,
    }
}
