/*
 * A dual COM interface that pairs encrypting and decrypting invoice text, callable through either
 * IDispatch or vtable binding.
 */
using System.Runtime.InteropServices;

namespace DalveLio
{
	[ComVisible(true)]
	[Guid("104F4C35-CF55-46AD-9D23-D69C44B533E8")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IInvoiceFileEncryption
	{
		string Encrypt(string xmlInvoiceToEncrypt);

		string Decrypt(string encryptedXmlInvoice);
	}
}
