/*
 * The numeric values mirror the digits in each name, so 110 compares greater than 100.
 */
using System.Runtime.InteropServices;

namespace DalveLio
{
    /// <summary>
    /// Supported XML schema versions of e-fattura.
    /// </summary>
    [Guid("A51BEC81-B137-4F95-B959-A317D9C077E3")]
    [ComVisible(true)]
    public enum XmlEFatturaVersion
    {
        TS0100 = 100,
        TS0110 = 110,
    }
}
