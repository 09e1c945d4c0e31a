/*
 * Encrypts and decrypts strings with a password: text becomes UTF-16 bytes, passes through a
 * Rijndael cipher stream and comes back as Base64, and decryption reverses those steps. Each
 * password gets one algorithm object, with a key and IV derived from it, which is built once and
 * kept in a shared dictionary keyed by the password string, so both directions reuse it.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Collections.Generic;
using System;
using UnityEngine;

namespace SYMETRO.SaveX
{
    static class Helper
    {
        static Dictionary<string, SymmetricAlgorithm> rijndaelDict;

        private static byte[] EncryptString(byte[] clearText, SymmetricAlgorithm alg)
        {
            MemoryStream ms = new MemoryStream();
            CryptoStream cs =
                new CryptoStream(ms, alg.CreateEncryptor(), CryptoStreamMode.Write);
            cs.Write(clearText, 0, clearText.Length);
            // Closing flushes the final padded block into the memory stream, so reading the bytes
            // before this would lose the tail of the data.
            cs.Close();
            return ms.ToArray();
        }

        public static string EncryptString(string clearText, string Password)
        {
            SymmetricAlgorithm alg = getRijndaelForKey(Password);
            UnicodeEncoding textConverter = new UnicodeEncoding();
            byte[] clearBytes =
                textConverter.GetBytes(clearText);
            byte[] encryptedData = EncryptString(clearBytes, alg);
            return Convert.ToBase64String(encryptedData);
        }
        private static byte[] DecryptString(byte[] cipherData, SymmetricAlgorithm alg)
        {
            MemoryStream ms = new MemoryStream();
            CryptoStream cs =
                new CryptoStream(ms, alg.CreateDecryptor(), CryptoStreamMode.Write);
            cs.Write(cipherData, 0, cipherData.Length);
            cs.Close();
            return ms.ToArray();
        }


        /// <summary>
        /// A cipher text that is not valid Base64 makes FromBase64String throw before any
        /// decryption starts.
        /// </summary>
        public static string DecryptString(string cipherText, string Password)
        {
            if (rijndaelDict == null) rijndaelDict = new Dictionary<string, SymmetricAlgorithm>();
            byte[] cipherBytes = Convert.FromBase64String(cipherText);
            SymmetricAlgorithm alg = getRijndaelForKey(Password);
            byte[] decryptedData = DecryptString(cipherBytes, alg);
            var textConverter = new UnicodeEncoding();
            return textConverter.GetString(decryptedData, 0, decryptedData.Length);
        }

        private static SymmetricAlgorithm getRijndaelForKey(string key)
        {
            if (rijndaelDict == null) rijndaelDict = new Dictionary<string, SymmetricAlgorithm>();

            // A cached entry is returned as is, so repeated calls with the same password skip the
            // key derivation.
            if (rijndaelDict.ContainsKey(key))
                return rijndaelDict[key];

            var deriveSalt = Encoding.ASCII.GetBytes("SALT_PLACEHOLDER");
            var passwordDeriveBytes = new Rfc2898DeriveBytes(key, deriveSalt);
            SymmetricAlgorithm saltedRijndael = Rijndael.Create();

            // Key and IV are taken in turn from the same derived byte stream, 32 bytes then the
            // next 16, so one password always gives the same pair and the same text encrypts to
            // the same output.
            saltedRijndael.Key = passwordDeriveBytes.GetBytes(32);
            saltedRijndael.IV = passwordDeriveBytes.GetBytes(16);
            rijndaelDict.Add(key, saltedRijndael);

            return saltedRijndael;
        }

    }
}
