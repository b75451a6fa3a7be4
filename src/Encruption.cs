/*
 * Hashes a string with SHA-256 over its UTF-8 bytes and returns 64 uppercase hex characters.
 */
using System.Security.Cryptography;
using System.Text;

namespace WpfApp1
{
    public class Encruption
    {
        public static string hashString(string str)
        {
            string result = "";
            using (var hash = SHA256.Create())
            {
                byte[] data = hash.ComputeHash(Encoding.UTF8.GetBytes(str));
                // X2 pads each byte to two digits, so 10 becomes 0A.
                for (int i = 0; i < data.Length; i++)
                    result += data[i].ToString("X2");
            }
            return result;
        }
    }
}
