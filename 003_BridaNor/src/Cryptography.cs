/*
 * Provides reversible string encryption with Triple DES and a keyed HMAC-SHA256 digest, each keyed
 * from a fixed string held in a private property. Encrypt turns UTF-8 text into Base64 ciphertext.
 * Decrypt reverses it only when given the same useHashing choice, since that flag decides how the
 * key bytes are derived. The one-argument overloads pass true. CreateToken is separate from the
 * cipher pair and returns a Base64 digest of the ASCII message.
 */
using System;
using System.Text;
using System.Security.Cryptography;
namespace BridaNor
{
    public static class Cryptography
    {
        /// <summary>
        /// Key material for both Encrypt and Decrypt, so changing it leaves earlier ciphertext
        /// undecryptable.
        /// </summary>
        private static string myKey
        {
            get { return "ENCRYPTION_KEY_PLACEHOLDER";}
        }

        /// <summary>
        /// Key text for CreateToken when bHMACSHA256 is true, so changing it changes those tokens.
        /// </summary>
        private static string myHMAC
        {
            get { return "HMAC_KEY_PLACEHOLDER"; }
        }

        // Use arbíraria para usar em todos os algoritmos
        public static string Encrypt(string toEncrypt)
        {
            return Encrypt(toEncrypt, true);
        } // Encrypt

        public static string Encrypt(string toEncrypt, bool useHashing)
        {
            byte[] keyArray;
            byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes(toEncrypt);

            // MD5 yields 16 bytes, a valid two-key Triple DES length. Without hashing, the UTF-8
            // bytes of myKey are used directly, and the Key setter rejects any length other than
            // 16 or 24 bytes.
            if (useHashing)
            {
                MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
                keyArray = hashmd5.ComputeHash(UTF8Encoding.UTF8.GetBytes(myKey));
                hashmd5.Clear();
            }
            else
                keyArray = UTF8Encoding.UTF8.GetBytes(myKey);

            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
            tdes.Key = keyArray;
            // ECB with PKCS7 needs no IV, so equal inputs give equal outputs. Output is padded to
            // 8-byte blocks: 5 bytes of text become 8 bytes and 12 Base64 characters.
            tdes.Mode = CipherMode.ECB;
            tdes.Padding = PaddingMode.PKCS7;

            ICryptoTransform cTransform = tdes.CreateEncryptor();
            byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            tdes.Clear();

            return Convert.ToBase64String(resultArray, 0, resultArray.Length);
        } // Encrypt

        // Use arbíraria para usar em todos os algoritmos
        public static string Decrypt(string cipherString)
        {
            return Decrypt(cipherString, true);
        } // Decrypt

        public static string Decrypt(string cipherString, bool useHashing)
        {
            // Any failure, such as malformed Base64, bad padding from a mismatched key or a
            // rejected key length, yields an empty string instead of an exception.
            try
            {                
                byte[] keyArray;
                byte[] toDecryptArray = Convert.FromBase64String(cipherString);

                if (useHashing)
                {
                    MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
                    keyArray = hashmd5.ComputeHash(UTF8Encoding.UTF8.GetBytes(myKey));
                    hashmd5.Clear();
                }
                else
                {
                    keyArray = UTF8Encoding.UTF8.GetBytes(myKey);
                }

                TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
                tdes.Key = keyArray;
                tdes.Mode = CipherMode.ECB;
                tdes.Padding = PaddingMode.PKCS7;
                ICryptoTransform cTransform = tdes.CreateDecryptor();
                byte[] resultArray = cTransform.TransformFinalBlock(toDecryptArray, 0, toDecryptArray.Length);
                tdes.Clear();
                return UTF8Encoding.UTF8.GetString(resultArray);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        } // Decrypt

        /// <summary>
        /// Gera um Hashcode como o valor HMACSHA256
        /// </summary>
        /// <param name="message"></param>
        /// <returns>Hash</returns>        
        public static string CreateToken(string message)
        {
            return CreateToken(message, true);
        } // CreateToken

        /// <summary>
        /// Gera um Hashcode como o valor HMACSHA256
        /// </summary>
        /// <param name="message"></param>
        /// <param name="bHMACSHA256">True is by default, uses the internal key; else uses an empty key</param>
        /// <returns>Hash</returns>
        public static string CreateToken(string message, bool bHMACSHA256)
        {
            string arbíraria = string.Empty;
            if (bHMACSHA256) arbíraria = myHMAC;
            
            // ASCII encoding turns each non-ASCII character into '?', so messages that differ only
            // in such characters produce the same token.
            System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();

            byte[] keyByte = encoding.GetBytes(arbíraria);
            byte[] messageBytes = encoding.GetBytes(message);

            using (HMACSHA256 hmacsha256 = new HMACSHA256(keyByte))
            {
                byte[] hashmessage = hmacsha256.ComputeHash(messageBytes);
                return Convert.ToBase64String(hashmessage);
            }
        }
    }
}
