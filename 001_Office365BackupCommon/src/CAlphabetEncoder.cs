/*
 * Converts a non-empty byte array to a string drawn from a 32-symbol alphabet, five bits per
 * character, and converts such a string back, reading bits most significant first in both
 * directions. Encode pads the last group with zero bits, and Decode drops trailing bits that do
 * not fill a whole byte. The padding is always under five bits, so Decode(Encode(x)) returns x
 * with its length intact. TestConverterWorksGood checks this round trip on random data.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using C2Common;

namespace Office365Backup.Common
{
    public static class CAlphabetEncoder
    {
        /// <summary>
        ///     No "O"s. It is to avoid any confusion with zeros.
        /// </summary>
        static string Alphabet = "1234567890ABCDEFGHIJKLMNPRSTUVXY";


        /// <summary>
        /// Five bits per character because the alphabet has exactly 32 = 2^5 symbols, so every
        /// 5-bit value from 0 to 31 is a valid index.
        /// </summary>
        static int BitsCount = 5;


        /// <summary>
        ///     A special case where alphabet length is 2^BitsCount.
        /// </summary>
        public static string Encode(byte[] data)
        {
            Ensure.ParamNotNull(data, "data");
            if (data.Length == 0)
            {
                throw new ArgumentException("Parameter cannot be empty.", "data");
            }

            var result = string.Empty;

            var dataBitsReady = 0;
            byte acc = 0;

            foreach (var i in data)
            {

                // for each bit

                for (var bit = 7; bit >= 0; bit--)
                {
                    var value = ((i >> bit) & 1) == 1;

                    // Bits fill acc from its bit 4 down to bit 0, so the first bit read becomes
                    // the most significant bit of the 5-bit index.
                    acc |= Convert.ToByte((
                        value ?
                            1 :
                            0) << ((BitsCount - 1) - dataBitsReady));

                    // if there is enough bits, add a letter

                    if (++dataBitsReady == BitsCount)
                    {
                        result += Alphabet[acc];
                        dataBitsReady = 0;
                        acc = 0;
                    }
                }
            }

            // A final group of fewer than five bits is emitted with zeros in its low bits; for the
            // single byte 0xFF, the first five ones give index 31 ('Y') and the last three give
            // 11100 = 28 ('U'), so the result is "YU".
            if (dataBitsReady > 0)
            {
                result += Alphabet[acc];
            }

            return result;
        }


        public static byte[] Decode(string data)
        {
            Ensure.ParamNotNull(data, "data");
            if (data.Length == 0)
            {
                throw new ArgumentException("Parameter cannot be empty.", "data");
            }

            var result = new List<byte>();

            byte resultByte = 0;
            var resultBits = 0;

            // for each char

            foreach (var i in data)
            {
                // IndexOf on a char is case-sensitive, so lowercase letters, the letter O and any
                // other character outside the alphabet are rejected.
                var alphabetIndex = Alphabet.IndexOf(i);
                if (alphabetIndex < 0)
                {
                    throw new ArgumentOutOfRangeException("data");
                }

                var bits = Convert.ToByte(alphabetIndex);

                // for each bit

                for (var bit = BitsCount - 1; bit >= 0; bit--)
                {
                    var value = ((bits >> bit) & 1) == 1;

                    resultByte |= Convert.ToByte((
                        value ?
                            1 :
                            0) << (7 - resultBits));

                    // if there is enough bits, add a byte

                    if (++resultBits == 8)
                    {
                        result.Add(resultByte);
                        resultBits = 0;
                        resultByte = 0;
                    }
                }
            }

            // Leftover bits short of a full byte are never added: "YU" gives the bits 11111111
            // plus 00, so only 0xFF is returned.
            return result.ToArray();
        }


        public static bool TestConverterWorksGood()
        {
            // Seeds from the low 24 bits of the current ticks, then runs 1000 round trips on
            // arrays of 1 to 1000 random bytes, returning false at the first length or byte
            // mismatch.
            var r = new Random((Int32)(DateTime.Now.Ticks & 0xFFFFFF));

            for (var i = 0; i < 1000; i++)
            {
                var dataLen = r.Next(1000) + 1;

                var generatedArray = new byte[dataLen];

                r.NextBytes(generatedArray);
                var encodedIntoString = Encode(generatedArray);
                var decodedArray = Decode(encodedIntoString);

                // compare arrays

                if (generatedArray.Length != decodedArray.Length)
                {
                    return false;
                }

                for (var j = 0; j < generatedArray.Length; j++)
                {
                    if (generatedArray[j] != decodedArray[j])
                    {
                        return false;
                    }
                }
            }

            return true;
        }
    }
}
