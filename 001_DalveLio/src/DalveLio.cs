/*
 * Declares the enumerations shared by the invoice model. XmlSerializer writes the [Serializable]
 * ones under their member names, so TD01 appears as TD01. The COM-registered ones carry fixed
 * numeric values that unmanaged callers pass as plain integers.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace DalveLio
{
    [Serializable]
    public enum TipoDocumentoType
    {
        TD01,
        TD02,
        TD03,
        TD04,
        TD05,
        TD06,
        TD20
    }

    [Serializable]
    public enum TipoRitenutaType
    {
        RT01,
        RT02
    }

    [Serializable]
    public enum TipoScontoMaggiorazioneType
    {
        SC,
        MG
    }

    [Serializable]
    public enum VersioneSchemaType
    {
        /// <summary>
        /// XmlSerializer writes and reads this member as the text 1.1 rather than Item11.
        /// </summary>
        [XmlEnum("1.1")]
        Item11 = 0
    }

    [ComVisible(true)]
    [Guid("0435DAA6-CBC8-4977-BC0E-082B26EE1C49")]
    internal enum XmlFormatType
    {
        Undefined = 0,
        EFattura = 2,
        SDI = 3
    }

    [ComVisible(true)]
    [Guid("9B45838B-A56E-4EC9-A6AA-84E578882566")]
    public enum XmlSdIVersion
    {
        SDI10 = 10,
        SDI11 = 11,
        SDI12 = 12
    }

    [ComVisible(true)]
    [Guid("A51BEC81-B137-4F95-B959-A317D9C077E3")]
    public enum XmlEFatturaVersion
    {
        TS0100 = 100,
        TS0110 = 110,
    }
}
