/*
 * A StringWriter that reports UTF-8 instead of the default UTF-16, so an XmlWriter writing to it
 * declares utf-8 in the XML declaration.
 */
using System.Text;
using System.IO;

namespace QuanoTec.VxDocEditor
{
    public sealed class UTF8StringWriter : StringWriter
    {
        private readonly Encoding encoding;

        public UTF8StringWriter()
            : base()
        {
            encoding = Encoding.UTF8;
        }

        public override Encoding Encoding
        {
            get { return encoding; }
        }
    }
}
