using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using ValraLia;
using Xunit;

namespace OBROTRA.Tests.ValraLia
{
    public class CertifiedInvoiceTests : IDisposable
    {
        private readonly string keyFile = Path.GetTempFileName();
        private static readonly RSACryptoServiceProvider key = new RSACryptoServiceProvider(2048);
        private const string Text = "2024-05-31;2024-05-31T10:00:00;FT A/1;123.45;Açúcar €";

        public CertifiedInvoiceTests()
        {
            File.WriteAllText(keyFile, key.ToXmlString(true));
        }

        public void Dispose()
        {
            File.Delete(keyFile);
        }

        private bool SignedWithKey(string signature)
        {
            return key.VerifyData(Encoding.GetEncoding("Windows-1252").GetBytes(Text), "SHA1", Convert.FromBase64String(signature));
        }

        [Fact]
        public void SignsTheWindows1252TextWithTheKeyFromTheXmlFile()
        {
            var invoice = new CertifiedInvoice();
            Assert.True(invoice.LoadKeyFormXMLFile(keyFile));
            string signature = invoice.SigneInvoice(Text);
            Assert.Equal(344, signature.Length);
            Assert.True(SignedWithKey(signature));
        }

        [Fact]
        public void KeyFromFileStaysAfterAFailedLoadAndAProductName()
        {
            var invoice = new CertifiedInvoice();
            invoice.LoadKeyFormXMLFile(keyFile);
            Assert.False(invoice.LoadKeyFormXMLFile(keyFile + ".missing"));
            invoice.ProdutoName = "kg";
            Assert.True(SignedWithKey(invoice.SigneInvoiceByProdutoName(Text, "KL")));
        }
    }
}
