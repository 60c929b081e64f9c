using System;
using System.Security.Cryptography;
using System.Text;

namespace SiCommonGUI.Helpers
{
    /// <summary>
    /// Helper Klasse zum Erzeugen eines MD5-Hashwertes
    /// </summary>
    public static class SiCMD5Helper
    {
        /// <summary>
        /// Creates a MD5-hash of given text
        /// </summary>
        /// <param name="input">Data for creating hash</param>
        /// <returns>Hash</returns>
        public static string GetMd5Hash(string input)
        {
            // Encoding.Default is the system ANSI code page, so the same text can hash differently
            // on machines with other code pages.
            MD5 md5 = MD5.Create();
            byte[] data = md5.ComputeHash(Encoding.Default.GetBytes(input));

            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < data.Length; i++)
            {
                // Two lowercase hex digits per byte give a 32-character string.
                sb.Append(data[i].ToString("x2"));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Compares given text hash against given hash
        /// </summary>
        /// <param name="input">Data for hash creation</param>
        /// <param name="hash">Hash for comparison</param>
        /// <returns>true - if hashes are equal; false - otherwise</returns>
        public static bool VerifyMd5Hash(string input, string hash)
        {
            string hashOfInput = GetMd5Hash(input);
            // Case-insensitive so hashes stored in upper-case hex still match.
            StringComparer comparer = StringComparer.OrdinalIgnoreCase;

            if (comparer.Compare(hashOfInput, hash) == 0)
            {
                return true;
            }

            return false;
        }
    }
}
