using BridaNor;
using Xunit;

namespace OBROTRA.Tests.BridaNor
{
    public class BridaNorTests
    {
        [Fact]
        public void EncryptedTextDecryptsBackAndTamperedTextGivesEmpty()
        {
            string cipher = Cryptography.Encrypt("31-12-2030");

            Assert.NotEqual("31-12-2030", cipher);
            Assert.Equal("31-12-2030", Cryptography.Decrypt(cipher));
            // What does not decrypt reads as empty, so a date check on it fails.
            Assert.Equal(string.Empty, Cryptography.Decrypt("x" + cipher));
        }

        [Fact]
        public void PinChecksumIsElevenMinusTheByteSumModuloElevenWithTenAndElevenAsZero()
        {
            Assert.Equal("07", PinManager.CalculateChecksum("PIN-0001"));
            // 4 x 'z' = 488, kept to its low byte 232: 11 - 232 % 11 = 10, written as 00.
            Assert.Equal("00", PinManager.CalculateChecksum("zzzz"));
        }
    }
}
