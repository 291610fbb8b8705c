using System;
using System.Reflection;
namespace Instances
{
    internal class EmbeddedResourceReader
    {
        internal static readonly byte[] ResourceBytes;
        internal readonly int BaseOffset;
        static EmbeddedResourceReader()
        {
            if (ResourceBytes == null)
            {
                string fieldName = "QXV0b1VwZGF0ZSU=";
                byte[] buffer = System.Convert.FromBase64String((string)fieldName);
                fieldName = System.Text.Encoding.UTF8.GetString(buffer, 0, buffer.Length);
                System.IO.Stream stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(fieldName);
                ResourceBytes = ProtectedStreamReader.ReadWithFallback(97L, stream);
            }
        }
        /// <summary>
        /// BitConverter uses the machine's byte order, little-endian on the usual platforms.
        /// </summary>
        internal static int ReadInt32(int offset) { return System.BitConverter.ToInt32(ResourceBytes, offset); }
        internal static long ReadInt64(int offset) { return System.BitConverter.ToInt64(ResourceBytes, offset); }
        internal static float ReadSingle(int offset) { return System.BitConverter.ToSingle(ResourceBytes, offset); }
        internal static double ReadDouble(int offset) { return System.BitConverter.ToDouble(ResourceBytes, offset); }
        internal static void ReadCompressedBlock(System.Array destination, int offset)
        {
            int length = 0;
            // Length prefix: top bit clear gives one byte (0-127); bits 10 give 14 bits over two
            // bytes; bits 11 give 30 bits over four bytes.
            if ((ResourceBytes[offset] & 128) == 0)
            {
                length = ResourceBytes[offset];
                offset++;
            }
            else if ((ResourceBytes[offset] & 64) == 0)
            {
                // -129 clears bit 7, so bytes 0x81 0x2C give a length of 0x012C = 300.
                length = (ResourceBytes[offset] & -129) << 8;
                length |= ResourceBytes[offset + 1];
                offset += 2;
            }
            else
            {
                // -193 clears bits 7 and 6, leaving the 30-bit length.
                length = (ResourceBytes[offset] & -193) << 24;
                length |= ResourceBytes[offset + 1] << 16;
                length |= ResourceBytes[offset + 2] << 8;
                length |= ResourceBytes[offset + 3];
                offset += 4;
            }
            if (length < 1)
            {
                return;
            }
            // Copies the length in bytes to the start of destination, which must be a primitive
            // array at least that large.
            System.Buffer.BlockCopy((System.Array)ResourceBytes, offset, destination, 0, length);
        }
    }
}
