/*
 * Dual COM interface holding a document type as two strings, a code and a description; being a
 * string, the code is not bound to the TipoDocumentoType enum.
 */
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    [ComVisible(true)]
    [Guid("14283F90-E1B0-4519-B1D8-92DAE42A2505")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IDocumentType
    {
        /// <summary>
        /// 2.1.1.2 - TipoDocumento
        /// </summary>
        string Code { get; set; }

        /// <summary>
        /// 2.1.1.2.2 - Descrizione
        /// </summary>
        string Description { get; set; }
    }
}
