/*
 * Tests the helpers in Utils: MD5 hashing into lowercase hex, counting the bytes of an unmanaged
 * string, and reflective construction of a type with an internal constructor.
 */
using System;
using System.Runtime.InteropServices;
using NeatView.Misc;
using Xunit;

namespace NeatView.Tests
{
    public class UtilsTests
    {
        public class Sample
        {
            /// <summary>
            /// The constructor is internal, so the test only passes if Instantiate also finds
            /// non-public constructors.
            /// </summary>
            internal Sample(string name)
            {
                Name = name;
            }

            public string Name { get; }
        }

        [Theory]
        [InlineData("abc", "900150983cd24fb0d6963f7d28e17f72")]
        [InlineData("é", "66ddcd97cfdeabb2f6fb8a999b4bc76f")]
        public void CalculateMd5HashGivesLowercaseHexOfUtf8(string input, string expected)
        {
            Assert.Equal(expected, Utils.CalculateMd5Hash(input));
        }

        [Fact]
        public void GetByteArrayLengthCountsBytesBeforeTerminator()
        {
            // StringToHGlobalUni writes UTF-16: 2 chars × 2 bytes = 4, then a two-byte terminator
            // that the expected 4 leaves out.
            IntPtr ptr = Marshal.StringToHGlobalUni("ab");
            try
            {
                Assert.Equal(4, Utils.GetByteArrayLength(ptr));
            }
            finally
            {
                // Frees the unmanaged buffer even when the assertion fails.
                Marshal.FreeHGlobal(ptr);
            }
        }

        [Fact]
        public void InstantiateReachesInternalConstructor()
        {
            Assert.Equal("x", Utils.Instantiate<Sample>(typeof(Sample), "x").Name);
            // A Sample is not a string, so the call returns null instead of throwing.
            Assert.Null(Utils.Instantiate<string>(typeof(Sample), "x"));
        }
    }
}
