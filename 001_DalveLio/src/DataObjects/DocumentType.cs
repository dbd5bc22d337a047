/*
 * Plain code and description pair made creatable from COM. The explicit IDocumentType members
 * forward to the public auto-properties, so both views share one value, and neither checks nor
 * converts it.
 */
using System;
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    [
        ComVisible(true),
        Guid("EEA13DAA-46A9-461A-8FC9-714176BEC2DF"),
        ClassInterface(ClassInterfaceType.None),
        ComDefaultInterface(typeof(IDocumentType)),
        ProgId("DalveLio.DataObjects.DocumentType")
    ]
    public class DocumentType : IDocumentType
    {
        public string Code { get; set; }

        public string Description { get; set; }

        string IDocumentType.Code
        {
            set
            {
                this.Code = value;
            }
            get
            {
                return this.Code;
            }
        }

        string IDocumentType.Description
        {
            set
            {
                this.Description = value;
            }
            get
            {
                return this.Description;
            }
        }
    }
}
