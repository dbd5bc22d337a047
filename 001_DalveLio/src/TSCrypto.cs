/*
 * Calls two native functions to encrypt and decrypt text, each in two passes. A first call with a
 * null buffer returns a value that sizes a StringBuilder, and a second call fills that builder.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace DalveLio
{
    internal static class TSCrypto
    {

        /// <summary>
        /// Strings are passed as LPStr, so they are marshalled as ANSI bytes, not UTF-16.
        /// </summary>
        [DllImport("TSCRST32.dll")]
        private static extern uint TSCryptText(
           [MarshalAs(UnmanagedType.LPStr)] string text,
           StringBuilder cryptText);

        [DllImport("TSCRST32.dll")]
        private static extern uint TSDecryptText(
           [MarshalAs(UnmanagedType.LPStr)] string cryptText,
           uint lenIn,
           StringBuilder text);

        internal static string Encrypt(string text)
        {
            byte[] uft8Bytes = Encoding.UTF8.GetBytes(text);
            uint resultLength = TSCryptText(text, null);

            StringBuilder result = new StringBuilder();
            result.Capacity = (int)resultLength;
            TSCryptText(text, result);

            return result.ToString();
        }

        internal static string Decrypt(string text)
        {
            byte[] uft8Bytes = Encoding.UTF8.GetBytes(text);

            StringBuilder result = new StringBuilder();
            // The length passed is the .NET character count of the input, used for both passes.
            uint resultLength = TSDecryptText(text, (uint)text.Length, null);

            result.Capacity = (int)resultLength;
            TSDecryptText(text, (uint)text.Length, result);

            return result.ToString();
        }
    }
}
