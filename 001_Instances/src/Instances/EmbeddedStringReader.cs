using System;
using System.Reflection;
namespace Instances
{
    internal class EmbeddedStringReader
    {
        internal static readonly byte[] ResourceBytes;
        static EmbeddedStringReader()
        {
            if (ResourceBytes == null)
            {
                string fieldName = "QXV0b1VwZGF0ZSQ=";
                byte[] buffer = System.Convert.FromBase64String((string)fieldName);
                fieldName = System.Text.Encoding.UTF8.GetString(buffer, 0, buffer.Length);
                System.IO.Stream stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(fieldName);
                ResourceBytes = ProtectedStreamReader.ReadWithFallback(97L, stream);
            }
        }
        /// <summary>
        /// Uses the same length prefix as EmbeddedResourceReader.ReadCompressedBlock.
        /// </summary>
        internal static string ReadString(int offset)
        {
            int length = 0;
            if ((ResourceBytes[offset] & 128) == 0)
            {
                length = ResourceBytes[offset];
                offset++;
            }
            else if ((ResourceBytes[offset] & 64) == 0)
            {
                length = (ResourceBytes[offset] & -129) << 8;
                length |= ResourceBytes[offset + 1];
                offset += 2;
            }
            else
            {
                length = (ResourceBytes[offset] & -193) << 24;
                length |= ResourceBytes[offset + 1] << 16;
                length |= ResourceBytes[offset + 2] << 8;
                length |= ResourceBytes[offset + 3];
                offset += 4;
            }
            if (length < 1)
            {
                // A zero length gives an empty string and reads no text bytes.
                return string.Empty;
            }
            // The length counts bytes of UTF-16 text, so 10 bytes give 5 characters.
            string result = System.Text.Encoding.Unicode.GetString(ResourceBytes, offset, length);
            // Interning makes repeated reads of the same text return one shared instance.
            return string.Intern(result);
        }
    }
}
