/*
 * Encrypts and decrypts text with DES and exchanges the ciphertext as Base64. Both methods build
 * the 8-byte key from the first eight characters of the key string encoded as Windows-1252, and
 * both use one fixed IV. Decryption therefore succeeds only with a key whose first eight
 * characters match the ones used to encrypt.
 */
using System;
using System.Net.Mail;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Modelo
{
    public class MD_Encryption64
    {
        /// <summary>
        /// Shared by both directions; changing it makes values encrypted earlier undecryptable.
        /// </summary>
        static byte[] IV = { 0x12, 0x34, 0x56, 0x78, 0x90, 0xab, 0xcd, 0xef };

        public MD_Encryption64()
        {

        }

        public static string Encrypt(string stringToEncrypt, string sEncryptionKey)
        {
            try
            {
                // Substring throws when the key has fewer than 8 characters. Code page 1252 maps
                // each character to one byte, giving the 8 bytes DES needs.
                byte[] key = System.Text.Encoding.GetEncoding(1252).GetBytes(sEncryptionKey.Substring(0, 8));
                DESCryptoServiceProvider des = new DESCryptoServiceProvider();
                byte[] inputByteArray = System.Text.Encoding.GetEncoding(1252).GetBytes(stringToEncrypt);
                MemoryStream ms = new System.IO.MemoryStream();
                CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(key, IV), System.Security.Cryptography.CryptoStreamMode.Write);
                cs.Write(inputByteArray, 0, inputByteArray.Length);
                // Writes the padded last block; without this call the output would be missing its
                // final block.
                cs.FlushFinalBlock();
                return Convert.ToBase64String(ms.ToArray());
            }
            catch (System.Exception e)
            {
                throw e;
            }
        }

        public static string Decrypt(string stringToDecrypt, string sEncryptionKey)
        {
            byte[] inputByteArray = new byte[stringToDecrypt.Length];
            try
            {
                byte[] key = System.Text.Encoding.GetEncoding(1252).GetBytes(sEncryptionKey.Substring(0, 8));
                DESCryptoServiceProvider des = new DESCryptoServiceProvider();
                // Turns spaces back into '+', which Base64 text loses when it passes through URL
                // form decoding.
                inputByteArray = Convert.FromBase64String(stringToDecrypt.Replace(" ", "+"));
                MemoryStream ms = new System.IO.MemoryStream();
                CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(key, IV), CryptoStreamMode.Write);
                cs.Write(inputByteArray, 0, inputByteArray.Length);
                cs.FlushFinalBlock();
                // Decodes with the same code page that Encrypt used to produce the bytes.
                return System.Text.Encoding.GetEncoding(1252).GetString(ms.ToArray());
            }
            catch (System.Exception e)
            {
                throw e;
            }
        }
    }
}
