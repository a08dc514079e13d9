/*
 * Small helpers: creating an object through any instance constructor, including non-public ones;
 * hashing a string's UTF-8 bytes with MD5 into hex; and measuring a zero-terminated 16-bit string
 * in unmanaged memory.
 */
using System;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Threading;

namespace NeatView.Misc
{
    public static class Utils
    {
        public static T Instantiate<T>(Type type, params object[] par) where T : class
        {
            var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            // Activator throws when no constructor fits par; as T gives null when the new object
            // is not a T.
            return Activator.CreateInstance(type, flags, null, par, null) as T;
        }
        public static string CalculateMd5Hash(string input)
        {
            using MD5 md5 = MD5.Create();
            byte[] inputBytes = System.Text.Encoding.UTF8.GetBytes(input);
            byte[] hashBytes = md5.ComputeHash(inputBytes);
            StringBuilder sb = new StringBuilder();
            // MD5 yields 16 bytes, each giving two hex digits, so the result is always 32
            // characters.
            for (int i = 0; i < hashBytes.Length; i++)
            {
                sb.Append(hashBytes[i].ToString("x2")); // 转为小写十六进制  
            }
            return sb.ToString();
        }
        public static int GetByteArrayLength(IntPtr ptr)
        {
            int  ofs =0;
            while (System.Runtime.InteropServices.Marshal.ReadInt16(ptr, ofs * 2) != 0) ofs++;
            // Counts 16-bit units up to the first zero and returns their byte count without the
            // terminator. For "ab" followed by a zero unit, it reads 2 units and returns 4.
            return ofs* 2;
        }
    }
}
