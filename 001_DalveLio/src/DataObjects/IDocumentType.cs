/*
 * Pairs a document type code with its description; IInvoice.DocumentType has a setter, so clients
 * may assign a whole DocumentType.
 */
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    [ComVisible(true), Guid("14283F90-E1B0-4519-B1D8-92DAE42A2505")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IDocumentType
    {
        /// <summary>
        /// Codice
        /// </summary>
        string Code { get; set; }

        /// <summary>
        /// Descrizione
        /// </summary>
        string Description { get; set; }
    }
}
