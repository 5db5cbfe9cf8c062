using System;
using System.Linq;
using System.Text;
using Office365Backup.Common;
using Xunit;

namespace Backup.Tests
{
    public class CryptoTests
    {
        [Fact]
        public void NewKeyEncryptsAndTheSameKeyDecrypts()
        {
            byte[] data = Encoding.UTF8.GetBytes("mailbox data to protect");
            using (var crypto = new CCryptoAES())
            using (var sameKey = new CCryptoAES(new CCryptoDesc { Key = crypto.Descriptor.Key }))
            {
                byte[] encrypted = crypto.Encrypt(data);

                Assert.False(encrypted.SequenceEqual(data));
                Assert.Equal(data, sameKey.Decrypt(encrypted));
            }
        }
    }
}
