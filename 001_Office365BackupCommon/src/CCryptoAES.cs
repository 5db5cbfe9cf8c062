/*
 * Keeps a key as an encoded string in a serializable descriptor and wraps a codec built from that
 * key, running Encrypt and Decrypt through one lock. A new key is a new GUID's 16 bytes encoded
 * with CAlphabetEncoder. The constructor decodes the string and derives both the codec's key and
 * its vector from those bytes.
 */
using System;
using System.Collections.Generic;

using System.Runtime.Serialization;

namespace Office365Backup.Common
{
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class CCryptoDesc
    {
        [DataMember]
        public string Key { get; set; }
    }


    public sealed class CCryptoAES : IDisposable
    {
        #region Initializing

        public static CCryptoDesc GenerateNewKey()
        {
            return new CCryptoDesc
            {
                Key = CAlphabetEncoder.Encode(Guid.NewGuid().ToByteArray())
            };
        }

        C2Common.Crypt.C2AesCodec m_codec;

        /// <summary>
        /// For thread safety.
        /// </summary>
        object m_lock = new object();

        CCryptoDesc m_descriptor;

        public CCryptoDesc Descriptor { get { return this.m_descriptor; } }

        public CCryptoAES()
            : this(GenerateNewKey())
        {
        }


        /// <summary>
        /// Rejects a null descriptor or an empty key; a key string with characters outside the
        /// encoder's alphabet makes Decode throw.
        /// </summary>
        public CCryptoAES(CCryptoDesc desc)
        {
            if (desc == null)
            {
                throw new ArgumentNullException("desc");
            }

            if (string.IsNullOrEmpty(desc.Key))
            {
                throw new ArgumentOutOfRangeException("desc");
            }

            this.m_descriptor = desc;

            var keyData = new List<byte>(CAlphabetEncoder.Decode(desc.Key));
            var keyLength = keyData.Count;

            // the key must be twice as long as the decoded data

            var key = new byte[2 * keyLength];
            // For a generated key the 26 characters decode back to 16 bytes, so the key array is
            // those 16 bytes twice (32 bytes) and the vector is the same 16 bytes.
            var vector = new byte[keyLength];

            // this code simply repeats all bytes twice.

            keyData.CopyTo(0, key, 0, keyLength);
            keyData.CopyTo(0, key, keyLength, keyLength);
            keyData.CopyTo(0, vector, 0, keyLength);

            this.m_codec = new C2Common.Crypt.C2AesCodec(key, vector);
        }

        #endregion

        #region Encrypting

        public byte[] Encrypt(byte[] data)
        {
            // Calls on the one shared codec are made one at a time.
            lock (this.m_lock)
            {
                return this.m_codec.Encrypt(data);
            }
        }

        #endregion

        #region Decrypting

        public byte[] Decrypt(byte[] data)
        {
            lock (this.m_lock)
            {
                return m_codec.Decrypt(data);
            }
        }

        #endregion

        public void Dispose()
        {
            this.m_codec.Dispose();
        }
    }
}
