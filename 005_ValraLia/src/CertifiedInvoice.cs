/*
 * Signs text with an RSA private key held as an XML key string and returns the signature as
 * Base64. The key is set directly, read from a file, or, if none is set yet, taken from one of two
 * built-in keys chosen when the product name is set. A key has to be in place before SigneInvoice
 * runs, since that method loads whatever key string is current.
 */
using System;
using System.Security.Cryptography;
using System.IO;
namespace ValraLia {
    public class CertifiedInvoice {
        private static string KGKeyXML = "KG_PRIVATE_KEY_XML_PLACEHOLDER";
        private static string KLKeyXML = "KL_PRIVATE_KEY_XML_PLACEHOLDER";
        private string privateKeyXML;
        private string filePrivateKeyXML;
        private string filePrivateKeyPEM;
        private string produtoName;

        public CertifiedInvoice() {
            produtoName = string.Empty;
            privateKeyXML = string.Empty;
            filePrivateKeyXML = string.Empty;
            filePrivateKeyPEM = string.Empty;
        }

        public string PrivateKeyXML {
            set {
                this.privateKeyXML = value;
            }
        }

        public string ProdutoName {
            get {
                return produtoName;
            }
            set {
                produtoName = value;
                // A key that is already set is kept, so changing the product name later does not
                // swap it. Matching ignores case, so "kg" selects the same key as "KG".
                if (string.IsNullOrEmpty(privateKeyXML)) {
                    if (produtoName.ToUpper() == "KG") {
                        privateKeyXML = KGKeyXML;
                    } else if (produtoName.ToUpper() == "KL") {
                        privateKeyXML = KLKeyXML;
                    }
                }
            }
        }

        public bool LoadKeyFormXMLFile(string sXMLFileName) {
            bool ret = false;

            try {
                // If the read throws, the method returns false and the key held before stays as it
                // was.
                privateKeyXML = File.ReadAllText(sXMLFileName); ;
                ret = true;
            } catch {
            }
            return ret;
        }

        public bool LoadKeyFormPEMFile(string sPEMFileName) {
            string strRSAPrivateKey;
            bool ret = false;

            try {
                // The PEM file itself is not read. Every ".pem" in the name becomes ".xml" and
                // that XML file is loaded, so "key.pem" loads "key.xml".
                strRSAPrivateKey = sPEMFileName.Replace(".pem", ".xml");
                ret = this.LoadKeyFormXMLFile(strRSAPrivateKey);
            } catch {
            }
            return ret;
        }

        /// <summary>
        /// Goes through ProdutoName, so a built-in key is picked when no key is set yet.
        /// </summary>
        public string SigneInvoiceByProdutoName(string stringToHash, string sProdutoName) {
            this.ProdutoName = sProdutoName;
            return this.SigneInvoice(stringToHash);
        }
        
        public string SigneInvoice(string stringToHash) {
            string sReturn = "";
            RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();

            rsa.FromXmlString(privateKeyXML);

            // Hash and sign the message. 
            byte[] msg = System.Text.Encoding.GetEncoding("Windows-1252").GetBytes(stringToHash);
            // SignData hashes the Windows-1252 bytes with SHA-1 and signs that hash, so a verifier
            // must hash the same bytes to match.
            byte[] bSign = rsa.SignData(msg, "SHA1");
            sReturn = Convert.ToBase64String(bSign);
            return sReturn;
        }

        

    }
}
