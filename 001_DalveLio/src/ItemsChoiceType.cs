/*
 * Choice identifier values take the form namespace:element. The empty part before the colon
 * selects an element with no namespace, such as Cognome.
 */
using System.Xml.Serialization;

namespace DalveLio
{
    [System.SerializableAttribute()]
    public enum ItemsChoiceType
    {
        [System.Xml.Serialization.XmlEnumAttribute(":Cognome")]
        Cognome,

        [System.Xml.Serialization.XmlEnumAttribute(":Denominazione")]
        Denominazione,

        [System.Xml.Serialization.XmlEnumAttribute(":Nome")]
        Nome,
    }
}
