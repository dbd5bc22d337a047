/*
 * Pairs a document type code with its description. The explicit IDocumentType members read and
 * write the same public properties, so values set from COM and from .NET are one state, and
 * neither string is validated.
 */
using System;
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("EEA13DAA-46A9-461A-8FC9-714176BEC2DF")]
    [ProgId("DalveLio.DataObjects.DocumentType")]
    [ComDefaultInterface(typeof(IDocumentType))]
    public class DocumentType : IDocumentType
    {
        public string Code { get; set; }

        public string Description { get; set; }

        #region COM

        string IDocumentType.Code
        {
            get
            {
                return Code;
            }
            set
            {
                Code = value;
            }
        }

        string IDocumentType.Description
        {
            get
            {
                return Description;
            }
            set
            {
                Description = value;
            }
        }

        #endregion
    }
        
}
