/*
 * A COM contract that turns a filled Invoice into XML text and builds its file name. A caller
 * registers codings, may switch Encryption on, calls one of the SerializeTo methods and then
 * checks ValidationMessages before using the returned string. The methods take the concrete
 * Invoice class rather than IInvoice, so COM callers pass the object created under its ProgId.
 * Because the interface is dual, both early-bound and script callers can use it. Declaration order
 * sets the vtable slots, so new members must be added at the end to keep compiled clients working.
 */
using DalveLio.DataObjects;
using System.Runtime.InteropServices;

namespace DalveLio
{
    /// <summary>
    /// Contains all the definitions of the objects you can use in order to serialize an invoice to be sent with
    /// "fatturazione elettronica PA"
    /// </summary>
    [ComVisible(true)]
	[Guid("AF5140D8-CBC2-4B63-86DE-00A4B928F550")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IFatturaPASerializer
	{
		/// <summary>
		/// Registers a coding with no destination code. Its parameters line up with CodingMatch's
		/// Area, CodingType, Code and Description. AddCodingMatch adds DestinationCode, which
		/// CodingMatch passes to Coding.CalculateEFatturaDescription in place of Code. COM callers
		/// pass CodingTypes as its integer value.
		/// </summary>
		void AddCoding(string area, CodingTypes codingType, string code, string description);

		/// <summary>
		/// Convenience method: a definition where to match some coding (if parameter are filled), if never added
		/// it means always match
		/// </summary>
		/// <param name="area">Area where the coding applies</param>
		/// <param name="codingType">Type of coding</param>
		/// <param name="code">Coding value, remapped considering DestinationCode</param>
		/// <param name="destinationCode">Coding value to match in the invoice</param>
		/// <param name="description">Description of the coding</param>
		void AddCodingMatch(string area, CodingTypes codingType, string code, string destinationCode, string description);

		/// <summary>
		/// Whether the serializer should encrypt the results of the SerializeToXml*, this depends on the "Format" which
		/// can be "Utilizza la firma digitale". If not, the resulting encrypted stream will be in fact the same of the not encrypted
		/// </summary>
		bool Encryption { get; set; }

		/// <summary>
		/// Messages collected during the serialization of the invoice
		/// </summary>
		string[] ValidationMessages { get; }

		/// <summary>
		/// Serializes the specified invoice using the specified version of the Sistema dI Interscambio release.
		/// </summary>
		/// <param name="invoice"></param>
		/// <param name="xmlSdIVersion"></param>
		/// <returns>the serialized invoice, only valid when there are no validation messages, otherwise it's empty string</returns>
		string SerializeToXmlSdIPA(Invoice invoice, XmlSdIVersion xmlSdIVersion);

		/// <summary>
		/// Serializes the specified invoice using the specified version of the Sistema dI Interscambio release.
		/// </summary>
		/// <param name="invoice"></param>
		/// <param name="xmlSdIVersion"></param>
		/// <returns>the serialized invoice, only valid when there are no validation messages, otherwise it's empty string</returns>
		string SerializeToXmlSdIPR(Invoice invoice, XmlSdIVersion xmlSdIVersion);

		/// <summary>
		/// Serializes the specified invoice using the specified version of the Sistema dI Interscambio release and the specific release
		/// of the e-Fattura format. Pay attention that the resulting XML is ALREADY base64 encoded, still you need to digitally
		/// sign it for consistency with Agenzia Entrate
		/// </summary>
		/// <param name="invoice"></param>
		/// <param name="xmlSdIVersion"></param>
		/// <param name="xmlEFatturaVersion"></param>
		/// <returns>Base64 encoding the serialized invoice, only valid when there are no validation messages, otherwise it's empty string</returns>
		string SerializeToXmlEFattura(Invoice invoice, XmlSdIVersion xmlSdIVersion, XmlEFatturaVersion xmlEFatturaVersion);

		/// <summary>
		/// Build a filename from the invoice object, according to AE specifications.
		/// </summary>
		/// <param name="invoice"></param>
		/// <returns></returns>
		string BuildFileName(Invoice invoice);
	}
}
