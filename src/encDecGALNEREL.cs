using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace galnerel
{
    /// <summary>
    /// Any handler must take three ints in the order min, max, value.
    /// </summary>
    public delegate void CryptoProgressCallBack(int min, int max, int value);

    /// <summary>
    /// Encrypts and decrypts whole files with AES. The key and IV are both derived from the key
    /// string, so a file decrypts only with the string that encrypted it.
    /// </summary>
    public class CryptoScript
    {
        public static void EncryptFile(string source, string destination, string key)
        {
            using (Aes aes = createAes(key))
                transformFile(source, destination, aes.CreateEncryptor());
        }

        public static void DecryptFile(string source, string destination, string key)
        {
            using (Aes aes = createAes(key))
                transformFile(source, destination, aes.CreateDecryptor());
        }

        static Aes createAes(string key)
        {
            Aes aes = Aes.Create();
            using (Rfc2898DeriveBytes derived = new Rfc2898DeriveBytes(key, Encoding.UTF8.GetBytes("galnerel"), 1000, HashAlgorithmName.SHA256))
            {
                aes.Key = derived.GetBytes(32);
                aes.IV = derived.GetBytes(16);
            }
            return aes;
        }

        /// <summary>
        /// The source is opened first, so a missing source throws before the destination is made.
        /// </summary>
        static void transformFile(string source, string destination, ICryptoTransform transform)
        {
            using (FileStream input = File.OpenRead(source))
            using (FileStream output = File.Create(destination))
            using (CryptoStream crypto = new CryptoStream(output, transform, CryptoStreamMode.Write))
                input.CopyTo(crypto);
        }
    }
}
