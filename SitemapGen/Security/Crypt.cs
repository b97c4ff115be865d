/*
 * Turns a string into Base64 DES ciphertext and back; Decrypt reverses Encrypt because both use
 * the same instance's key and IV fields.
 */
using System;
using System.Security.Cryptography;
using System.IO;

namespace SitemapGen.Security
{
	/// <summary>
	/// 此算法支持对称加密（使用默认的KEY,IV值）
	/// </summary>
	public class Crypt
    {
        //默认的加密KEY,IV
        private byte[] KEY_64 = StringToByte("12345678");
        private byte[] IV_64 = StringToByte("87654321");

        public string Encrypt(string value)
        {
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            MemoryStream mStream = new MemoryStream();
            CryptoStream cStream = new CryptoStream(mStream, des.CreateEncryptor(KEY_64, IV_64), CryptoStreamMode.Write);
            StreamWriter sw = new StreamWriter(cStream);
            sw.Write(value);
            sw.Flush();
            // Writes the padded last block, which would otherwise be missing from the output.
            cStream.FlushFinalBlock();
            mStream.Flush();
            // GetBuffer can return more than the written data, so Length limits the encoding to
            // the bytes written.
            return Convert.ToBase64String(mStream.GetBuffer(), 0, Convert.ToInt32(mStream.Length));
        }

        public string Decrypt(string value)
        {
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            // Throws FormatException when the input is not valid Base64.
            byte[] bytes = Convert.FromBase64String(value);
            MemoryStream mStream = new MemoryStream(bytes);
            CryptoStream cStream = new CryptoStream(mStream, des.CreateDecryptor(KEY_64, IV_64), CryptoStreamMode.Read);
            StreamReader sr = new StreamReader(cStream);
            return sr.ReadToEnd();
        }

        private static byte[] StringToByte(string str)
        {
            // One byte per char, so eight chars give the eight-byte DES key; a char above 255
            // makes Convert.ToByte throw.
            byte[] by = new byte[str.Length];
            int i=0;
            foreach (char c in str.ToCharArray())
            {
                by[i++] = Convert.ToByte(c);
            }
            return by;
        }
	}
}
