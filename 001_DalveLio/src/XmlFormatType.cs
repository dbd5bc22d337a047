/*
 * Undefined takes 0 and is the default value, and no member uses 1. The type is internal, so its
 * ComVisible attribute does not expose it to COM.
 */
using System.Runtime.InteropServices;

namespace DalveLio
{
	/// <summary>
	/// Defines xml format either for SD Invoice Format or e-Fattura format
	/// </summary>
	[Guid("0435DAA6-CBC8-4977-BC0E-082B26EE1C49")]
	[ComVisible(true)]
	internal enum XmlFormatType
	{
		Undefined,
		EFattura = 2,//Normal e-Fattura as from Italian law
		SDI = 3		//Same struct as EFattura but no e-signature and "Sistema di Interscambio" envelope. (for ex: Inter-Company invoices and international invoices)
	}


}
