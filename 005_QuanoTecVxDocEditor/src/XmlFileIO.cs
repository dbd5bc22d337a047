/*
 * Reads invoice files that may begin with an encryption marker and writes them back in the same
 * form. The decrypted flag set by the last read decides how SaveXml writes, so a read should come
 * before a save. SaveCryptedXml forces the encrypted form, and the flag then stays set for later
 * saves.
 */
using System;
using System.IO;

namespace QuanoTec.VxDocEditor
{
    public class XmlFileIO
    {
        const string EncryptionIdentifierCode = "@825L3:)";
        bool decrypted;

        public string ReadXmlFileContent(string file)
        {
            string result = File.ReadAllText(file);
            if (string.IsNullOrEmpty(result))
            { throw new Exception("Il file " + file + " è vuoto."); }
            // The marker is matched ordinally at the very start and removed before the rest is
            // decrypted.
            if (result.StartsWith(EncryptionIdentifierCode, StringComparison.Ordinal))
            {
                result = TSCrypto.Decrypt(result.Substring(EncryptionIdentifierCode.Length));
                decrypted = true;
            }
            else // non risulta criptato
            {
                decrypted = false;
            }
            return result;
        }

        internal void SaveXml(XmlDocEditorViewModel xmlDocEditorViewModel)
        {
            string fileName = xmlDocEditorViewModel.FileName;
            string xmlContent = xmlDocEditorViewModel.XmlContent;

            if (decrypted) // file criptato
            {
                // Writes the marker followed by the encrypted content over FileName. In the plain
                // branch, the editor does the write.
                string encryptedXml = EncryptionIdentifierCode + TSCrypto.Encrypt(xmlContent);
                File.WriteAllText(fileName, encryptedXml);
            }
            else
            {
                xmlDocEditorViewModel.SaveXml();
            }
        }

        internal void SaveCryptedXml(XmlDocEditorViewModel xmlDocEditorViewModel)
        {
            decrypted = true;
            SaveXml(xmlDocEditorViewModel);
        }
    }
}
