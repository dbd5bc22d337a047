/*
 * Fixed code lists for XmlSerializer. Each member name is written literally as element text unless
 * an XmlEnum attribute supplies the text. Renaming a member therefore changes the produced XML and
 * stops existing files from being read back.
 */
namespace DalveLio
{
    using System.Xml.Serialization;

    /// <summary>
    /// With one member, SI is the only text a field of this type can serialize to.
    /// </summary>
    [System.SerializableAttribute()]
    public enum BolloVirtualeType
    {
        SI,
    }

    [System.SerializableAttribute()]
    public enum SoggettoEmittenteType
    {
        CC,

        TZ,
    }

    [System.SerializableAttribute()]
    public enum TipoScontoMaggiorazioneType
    {
        SC,

        MG,
    }

    /// <summary>
    /// Declaration order sets the underlying integers, starting at 0 for TD01, but the XML uses the
    /// names. Those integers matter only where code casts them.
    /// </summary>
    [System.SerializableAttribute()]
    public enum TipoDocumentoType
    {
        TD01,

        TD02,

        TD03,

        TD04,

        TD05,

        TD06,

        TD16,

        TD17,

        TD18,

        TD19,

        TD20,

        TD21,

        TD22,

        TD23,

        TD24,

        TD25,

        TD26,

        TD27,
    }

    [System.SerializableAttribute()]
    public enum TipoCassaType
    {
        TC01,

        TC02,

        TC03,

        TC04,

        TC05,

        TC06,

        TC07,

        TC08,

        TC09,

        TC10,

        TC11,

        TC12,

        TC13,

        TC14,

        TC15,

        TC16,

        TC17,

        TC18,

        TC19,

        TC20,

        TC21,

        TC22,
    }

    [System.SerializableAttribute()]
    public enum TipoRitenutaType
    {
        RT01,

        RT02,

        RT03,

        RT04,

        RT05,

        RT06,
    }

    [System.SerializableAttribute()]
    public enum RitenutaType
    {
        SI,
    }

    [System.SerializableAttribute()]
    public enum ModalitaPagamentoType
    {
        MP01,

        MP02,

        MP03,

        MP04,

        MP05,

        MP06,

        MP07,

        MP08,

        MP09,

        MP10,

        MP11,

        MP12,

        MP13,

        MP14,

        MP15,

        MP16,

        MP17,

        MP18,

        MP19,

        MP20,

        MP21,

        MP22,

        MP23,
    }

    [System.SerializableAttribute()]
    public enum NaturaType
    {
        N1,

        N2,

        /// <summary>
        /// A C# identifier cannot contain a dot, so N21 is written and read as "N2.1"; the N3.x and
        /// N6.x members below map the same way. Reading a code that matches no member or XmlEnum
        /// text makes XmlSerializer throw.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("N2.1")]
        N21,

        [System.Xml.Serialization.XmlEnumAttribute("N2.2")]
        N22,

        N3,

        [System.Xml.Serialization.XmlEnumAttribute("N3.1")]
        N31,

        [System.Xml.Serialization.XmlEnumAttribute("N3.2")]
        N32,

        [System.Xml.Serialization.XmlEnumAttribute("N3.3")]
        N33,

        [System.Xml.Serialization.XmlEnumAttribute("N3.4")]
        N34,

        [System.Xml.Serialization.XmlEnumAttribute("N3.5")]
        N35,

        [System.Xml.Serialization.XmlEnumAttribute("N3.6")]
        N36,

        N4,

        N5,

        N6,

        [System.Xml.Serialization.XmlEnumAttribute("N6.1")]
        N61,

        [System.Xml.Serialization.XmlEnumAttribute("N6.2")]
        N62,

        [System.Xml.Serialization.XmlEnumAttribute("N6.3")]
        N63,

        [System.Xml.Serialization.XmlEnumAttribute("N6.4")]
        N64,

        [System.Xml.Serialization.XmlEnumAttribute("N6.5")]
        N65,

        [System.Xml.Serialization.XmlEnumAttribute("N6.6")]
        N66,

        [System.Xml.Serialization.XmlEnumAttribute("N6.7")]
        N67,

        [System.Xml.Serialization.XmlEnumAttribute("N6.8")]
        N68,

        [System.Xml.Serialization.XmlEnumAttribute("N6.9")]
        N69,

        N7,
    }

    [System.SerializableAttribute()]
    public enum VersioneSchemaType
    {
        /// <summary>
        /// Item11 serializes as "1.1"; an identifier cannot start with a digit, hence the Item
        /// prefix.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("1.1")]
        Item11,
    }
}
