/*
 * Converts byte arrays to lowercase two-digit hex text and parses that text back into bytes. The
 * output of BytesToHex is valid input for HexToBytes, so the two methods round-trip.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Office365Backup.Common
{
   public static class CHexString
   {
       public static string BytesToHex(byte[] data)
       {
           if (data == null)
           {
               throw new ArgumentNullException("data");
           }

           StringBuilder sb = new StringBuilder();
           for (int i = 0; i < data.Length; i++)
           {
               // Each byte yields exactly two characters, for example 10 becomes "0a", so the
               // result is twice as long as the array.
               sb.Append(data[i].ToString("x2"));
           }

           return sb.ToString();
       }

       public static byte[] HexToBytes(string data)
       {
           if (string.IsNullOrEmpty(data))
           {
               throw new ArgumentOutOfRangeException("data");
           }

           if (data.Length % 2 == 1)
           {
               throw new ArgumentOutOfRangeException("data");
           }

           List<byte> result = new List<byte>();

           try
           {
               for (int i = 0; i < data.Length / 2; i++)
               {
                   string strByte = data.Substring(i * 2, 2);
                   result.Add(Convert.ToByte(strByte, 16));
               }
           }
           catch (Exception ex)
           {
               // A non-hex pair such as "zz" also surfaces as ArgumentOutOfRangeException, the
               // same type thrown for empty or odd-length input.
               throw new ArgumentOutOfRangeException("data", ex.Message);
           }

           return result.ToArray();
       }
   }
}
