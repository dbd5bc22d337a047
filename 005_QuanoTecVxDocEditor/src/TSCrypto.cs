/*
 * Wraps text encryption and decryption functions from a native library, marshalling strings as
 * ANSI.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace QuanoTec.VxDocEditor
{
    static class TSCrypto
    {
        [DllImport("TSCRST32.dll", CharSet = CharSet.Ansi)]
        private static extern uint TSCryptText(string text, StringBuilder cryptText);

        [DllImport("TSCRST32.dll", CharSet = CharSet.Ansi)]
        private static extern uint TSDecryptText(string cryptText, uint lenIn, StringBuilder text);

        internal static string Encrypt(string text)
        {
            byte[] inCopy = System.Text.Encoding.UTF8.GetBytes(text);
            // The first call passes a null buffer to obtain the size the result needs. The second
            // call fills a StringBuilder whose capacity is set to that size.
            uint required = TSCryptText(text, null);

            StringBuilder cryptText = new StringBuilder();
            cryptText.Capacity = (int)required;
            TSCryptText(text, cryptText);

            return cryptText.ToString();
        }

        internal static string Decrypt(string text)
        {
            byte[] tail = System.Text.Encoding.UTF8.GetBytes(text);
            StringBuilder txt = new StringBuilder();
            // Uses the same two-pass sizing as Encrypt, and also passes the input's character
            // count.
            uint required = TSDecryptText(text, (uint)text.Length, null);
            txt.Capacity = (int)required;
            TSDecryptText(text, (uint)text.Length, txt);

            return txt.ToString();
        }
    }
}
