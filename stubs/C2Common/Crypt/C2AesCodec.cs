// Replacement of the maker's common library (C2Common.Crypt): C2AesCodec, AES (CBC, PKCS7) with the
// given key and vector, on the framework's Aes.
using System;
using System.Security.Cryptography;

namespace C2Common.Crypt
{
    public sealed class C2AesCodec : IDisposable
    {
        private readonly Aes m_aes;

        public C2AesCodec(byte[] key, byte[] vector)
        {
            this.m_aes = Aes.Create();
            this.m_aes.Key = key;
            this.m_aes.IV = vector;
        }

        public byte[] Encrypt(byte[] data)
        {
            using (ICryptoTransform transform = this.m_aes.CreateEncryptor())
            {
                return transform.TransformFinalBlock(data, 0, data.Length);
            }
        }

        public byte[] Decrypt(byte[] data)
        {
            using (ICryptoTransform transform = this.m_aes.CreateDecryptor())
            {
                return transform.TransformFinalBlock(data, 0, data.Length);
            }
        }

        public void Dispose()
        {
            this.m_aes.Dispose();
        }
    }
}
