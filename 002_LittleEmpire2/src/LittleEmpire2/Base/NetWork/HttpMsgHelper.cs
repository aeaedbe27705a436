/*
 * Encrypts a string with DES and returns it as URL-escaped Base64 text. Only the first eight
 * characters of the key are used, and they serve as both the key and the IV. They are also stored
 * in the static IV and m_QQkey fields, so each call overwrites them.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using System.IO;

namespace LittleEmpire2.Base.NetWork
{
    class HttpMsgHelper
    {
        public static String IV;
        public static string m_QQkey = null;
        private static string Encrypt(string str, string key)
        {
            if (str == null || key == null)
                return null;
            // Substring throws when the key is shorter than eight characters; a null str or key
            // has already returned null above.
            key = key.Substring(0, 8);
            IV = m_QQkey = key;
            byte[] bytes = Encoding.Default.GetBytes(m_QQkey);
            byte[] rgbIV = Encoding.Default.GetBytes(IV);
            DESCryptoServiceProvider provider = new DESCryptoServiceProvider();
            using (MemoryStream stream = new MemoryStream())
            {
                UTF8Encoding encoding = new UTF8Encoding();
                byte[] buffer = encoding.GetBytes(str);
                try
                {
                    using (CryptoStream stream2 = new CryptoStream(stream, provider.CreateEncryptor(bytes, rgbIV), CryptoStreamMode.Write))
                    {
                        stream2.Write(buffer, 0, buffer.Length);
                        stream2.FlushFinalBlock();
                    }
                    return WWW.EscapeURL(Convert.ToBase64String(stream.ToArray())); //base64
                }
                catch
                {
                    throw;
                }
            }

        }
    }
}
