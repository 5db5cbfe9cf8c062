/*
 * Exercises the crypto helpers: AES encryption keyed by a descriptor, the alphabet text encoder,
 * MD5 hashing and hex conversion. Each fact round-trips some data and then checks how bad input is
 * rejected, mostly by the type of exception thrown.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Office365Backup.Common;
using Xunit;

namespace Backup.Tests
{
    public class CryptoTests
    {
        [Fact]
        public void NewKeyEncryptsAndOnlyTheSameKeyDecrypts()
        {
            byte[] data = Encoding.UTF8.GetBytes("mailbox data to protect");
            // sameKey is built only from the first object's descriptor key, so decrypting with it
            // proves the key alone reverses the encryption; otherKey gets a new key of its own.
            using (var crypto = new CCryptoAES())
            using (var sameKey = new CCryptoAES(new CCryptoDesc { Key = crypto.Descriptor.Key }))
            using (var otherKey = new CCryptoAES())
            {
                byte[] encrypted = crypto.Encrypt(data);

                Assert.False(encrypted.SequenceEqual(data));
                Assert.Equal(data, sameKey.Decrypt(encrypted));
                byte[] wrong = null;
                // A wrong key may either throw during decryption or return other bytes; both count
                // as a pass, and only getting the plain data back fails the test.
                try
                {
                    wrong = otherKey.Decrypt(encrypted);
                }
                catch (CryptographicException)
                {
                }
                Assert.False(wrong != null && wrong.SequenceEqual(data));
            }
        }

        [Fact]
        public void KeyDescriptorMustHoldAKey()
        {
            // A null descriptor and an empty key are told apart by exception type.
            Assert.Throws<ArgumentNullException>(() => new CCryptoAES(null));
            Assert.Throws<ArgumentOutOfRangeException>(() => new CCryptoAES(new CCryptoDesc { Key = "" }));
        }

        [Fact]
        public void AlphabetEncoderRoundTripsAndRejectsBadText()
        {
            byte[] data = { 0x00, 0xFF, 0x10, 0x80, 0x7E };

            string strText = CAlphabetEncoder.Encode(data);

            // Five input bytes must give eight characters and the letter O must not appear; text
            // containing it, such as "ABO", is refused on decode.
            Assert.Equal(8, strText.Length);
            Assert.DoesNotContain('O', strText);
            Assert.Equal(data, CAlphabetEncoder.Decode(strText));
            // The first character for a single 0x07 byte must be 1, and for a single 0xFF byte it
            // must be Y.
            Assert.Equal("1Y", CAlphabetEncoder.Encode(new byte[] { 0x07 }).Substring(0, 1) + CAlphabetEncoder.Encode(new byte[] { 0xFF }).Substring(0, 1));
            // Empty input is an ArgumentException in both directions, while null text gives the
            // more specific ArgumentNullException.
            Assert.Throws<ArgumentException>(() => CAlphabetEncoder.Encode(new byte[0]));
            Assert.Throws<ArgumentException>(() => CAlphabetEncoder.Decode(""));
            Assert.Throws<ArgumentNullException>(() => CAlphabetEncoder.Decode(null));
            Assert.Throws<ArgumentOutOfRangeException>(() => CAlphabetEncoder.Decode("ABO"));
            Assert.True(CAlphabetEncoder.TestConverterWorksGood());
        }

        [Fact]
        public void Md5AndHexStrings()
        {
            Assert.Equal("5d41402abc4b2a76b9719d911017c592", CHashMD5.GetHash("hello"));
            // Verification accepts upper-case hex against a hash that GetHash writes in lower
            // case.
            Assert.True(CHashMD5.VerifyHash("hello", "5D41402ABC4B2A76B9719D911017C592"));
            Assert.False(CHashMD5.VerifyHash("hello!", "5d41402abc4b2a76b9719d911017c592"));
            Assert.Equal(new byte[] { 0x0A, 0xFF, 0x10 }, CHexString.HexToBytes("0aff10"));
            Assert.Equal("0aff10", CHexString.BytesToHex(new byte[] { 0x0A, 0xFF, 0x10 }));
            // Odd-length text and non-hex digits are both out of range, and bytes are written back
            // as lower-case pairs.
            Assert.Throws<ArgumentOutOfRangeException>(() => CHexString.HexToBytes("abc"));
            Assert.Throws<ArgumentOutOfRangeException>(() => CHexString.HexToBytes("zz"));
            Assert.Throws<ArgumentNullException>(() => CHexString.BytesToHex(null));
        }
    }
}
