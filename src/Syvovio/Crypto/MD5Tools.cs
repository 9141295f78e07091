/*
 * Hashes a string's UTF-8 bytes with MD5 and returns the 16-byte digest as 32 lowercase
 * hexadecimal characters. Any exception, such as from a null input, is logged through Unity and
 * returns an empty string instead.
 */
using System.Text;
using System.Security.Cryptography;
using System;

namespace Syvovio.Crypto
{
    public sealed class MD5Tools
    {
        public MD5Tools ()
        {

        }

        public static string MD5 (string password)
        {
            try
            {
                byte[] encodedPassword = Encoding.UTF8.GetBytes(password);
                 
                // need MD5 to calculate the hash
                byte[] hash = new MD5CryptoServiceProvider().ComputeHash(encodedPassword);
                 
                // string representation (similar to UNIX format)
                string encoded = string.Empty;
                 
                foreach(byte b in hash)
                {
                    // ToString("x") drops leading zeros, so bytes below 16 get a padding zero to
                    // keep two characters per byte: 10 becomes "0a", not "a".
                    if (b < 16)
                    {
                        encoded += "0" + b.ToString("x");
                    }
                    else
                    {
                        encoded += b.ToString("x");
                    }
                }

                return encoded;
            }
            catch (Exception ex)
            {
                UnityEngine.Debug.LogException(ex);
                return string.Empty;                
            }
        }
        
    }		
}
