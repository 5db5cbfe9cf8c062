// Replacement of the maker's common library (C2Common): Bytes, a size that prints in B, KB, MB, GB
// or TB (units of 1024).
using System;

namespace C2Common
{
    public struct Bytes
    {
        private static readonly string[] s_units = { "B", "KB", "MB", "GB", "TB" };

        private readonly decimal m_count;

        private Bytes(decimal count)
        {
            this.m_count = count;
        }

        public static Bytes FromBytes(long lCount)
        {
            return new Bytes(lCount);
        }

        public static Bytes FromKB(decimal count)
        {
            return new Bytes(count * 1024);
        }

        /// <summary>
        /// The size in the largest unit that keeps it at 1 or more, with one fractional digit, e.g.
        /// 1536 bytes give "1.5 KB".
        /// </summary>
        public string ToStringOneFractionalDigit()
        {
            decimal value = this.m_count;
            int iUnit = 0;
            while (Math.Abs(value) >= 1024 && iUnit < s_units.Length - 1)
            {
                value /= 1024;
                iUnit++;
            }

            return string.Format("{0:0.0} {1}", value, s_units[iUnit]);
        }
    }
}
