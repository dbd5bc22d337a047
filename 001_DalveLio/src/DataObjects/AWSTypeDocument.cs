/*
 * COM-visible document kinds numbered from 1. Because no member has the value 0, an uninitialized
 * field holds an unnamed value. The DispIds start at 0 and are separate from the numeric values.
 */
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    [Guid("2B5B8E21-DC9D-4418-8B1B-FAE178BF03E0")]
    [ComVisible(true)]
    public enum AWSTypeDocument
	{
        [DispId(0)]
        Fattura = 1,
        [DispId(1)]
        NotaAccredito = 2,
        [DispId(2)]
        FatturaParcella = 3,
        [DispId(3)]
        NotaAccreditoParcella = 4, 
        [DispId(4)]
        RicevutaFiscale = 5,
        [DispId(5)]
        ProformaParcella = 6,
	}
}
