using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
namespace Instances
{
    internal class ProtectedStreamReader
    {
        private static readonly object SyncRoot;
        private static readonly int DecryptCapacity;
        private static readonly int InflateCapacity;
        private static readonly MemoryStream DecryptBuffer = null;
        private static readonly MemoryStream InflateBuffer = null;
        private static readonly byte BaseOffset;
        static ProtectedStreamReader()
        {
            DecryptCapacity = int.MaxValue;
            InflateCapacity = int.MinValue;
            DecryptBuffer = new MemoryStream(0);
            InflateBuffer = new MemoryStream(0);
            SyncRoot = new object();
        }
        static string GetAssemblyShortName(Assembly assembly)
        {
            string text = assembly.FullName;
            int num = text.IndexOf(',');
            if (num >= 0)
            {
                text = text.Substring(0, num);
            }
            return text;
        }
        private static byte[] GetPublicKeyToken(Assembly assembly)
        {
            try
            {
                string text = assembly.FullName;
                int num = text.IndexOf("PublicKeyToken=");
                if (num < 0)
                {
                    num = text.IndexOf("publickeytoken=");
                }
                if (num < 0)
                {
                    return null;
                }
                num += 15;
                // A token written as "null" means the assembly is not signed.
                if (text[num] == 'n' || text[num] == 'N')
                {
                    return null;
                }
                // Sixteen hex digits give 8 bytes. The reverse turns GetBytes' little-endian order
                // back into written order, e.g. "0011223344556677" gives 00 11 … 77.
                string s = text.Substring(num, 16);
                long num2 = long.Parse(s, NumberStyles.HexNumber);
                byte[] array = BitConverter.GetBytes(num2);
                Array.Reverse(array);
                return array;
            }
            catch
            {
            }
            // Any failure while parsing the name also yields null.
            return null;
        }
        internal static byte[] ReadDecrypted(Stream source)
        {
            byte[] result;
            object syncRoot;
            // The lock serialises use of the shared static DecryptBuffer and InflateBuffer.
            Monitor.Enter(syncRoot = SyncRoot);
            try
            {
                result = DecryptAndInflate(97L, source);
            }
            finally
            {
                Monitor.Exit(syncRoot);
            }
            return result;
        }
        internal static byte[] ReadWithFallback(long marker, Stream source)
        {
            try
            {
                return ReadDecrypted(source);
            }
            catch (HostProtectionException)
            {
                // This retry runs without taking the lock.
                return DecryptAndInflate(97L, source);
            }
        }
        internal static byte[] DecryptAndInflate(long marker, Stream source)
        {
            Stream stream = source;
            MemoryStream output = null;
            // The loop runs three times and skips the three leading header bytes.
            for (int i = 1; i < 4; i++)
            {
                int skipped = source.ReadByte();
            }
            // The flag byte is stored inverted. After inverting, bit value 2 selects DES
            // decryption and bit value 8 selects inflation.
            ushort value = (ushort)source.ReadByte();
            value = (ushort)~value;
            if ((value & 2) != 0)
            {
                DESCryptoServiceProvider provider = new DESCryptoServiceProvider();
                byte[] buffer = new byte[8];
                // The 8-byte IV and the 8-byte key follow the flag byte in this order.
                int num = source.Read(buffer, 0, 8);
                provider.IV = buffer;
                byte[] rgbKey = new byte[8];
                source.Read(rgbKey, 0, 8);
                bool flag = true;
                foreach (byte num2 in rgbKey)
                {
                    if (num2 != 0)
                    {
                        flag = false;
                        break;
                    }
                }
                if (flag)
                {
                    rgbKey = GetPublicKeyToken(Assembly.GetExecutingAssembly());
                }
                provider.Key = rgbKey;
                if (DecryptBuffer == null)
                {
                    if (DecryptCapacity == int.MaxValue)
                    {
                        DecryptBuffer.Capacity = (int)source.Length;
                    }
                    else
                    {
                        DecryptBuffer.Capacity = DecryptCapacity;
                    }
                }
                DecryptBuffer.Position = 0L;
                using (ICryptoTransform transform = provider.CreateDecryptor())
                {
                    int inputBlockSize = transform.InputBlockSize;
                    int outputBlockSize = transform.OutputBlockSize;
                    byte[] outputBuffer = new byte[transform.OutputBlockSize];
                    byte[] inputBuffer = new byte[transform.InputBlockSize];
                    int num3;
                    // The loop stops while data remains past the current block, so the last block
                    // always goes to TransformFinalBlock, which strips the padding.
                    for (num3 = (int)source.Position; num3 + inputBlockSize < source.Length; num3 += inputBlockSize)
                    {
                        int num5 = source.Read(inputBuffer, 0, inputBlockSize);
                        int count = transform.TransformBlock(inputBuffer, 0, inputBlockSize, outputBuffer, 0);
                        DecryptBuffer.Write(outputBuffer, 0, count);
                    }
                    int num6 = source.Read(inputBuffer, 0, (int)(source.Length - num3));
                    byte[] bytes = transform.TransformFinalBlock(inputBuffer, 0, (int)(source.Length - num3));
                    DecryptBuffer.Write(bytes, 0, bytes.Length);
                    // The decrypted data becomes the input of the inflate step below.
                    stream = DecryptBuffer;
                    stream.Position = 0L;
                    output = DecryptBuffer;
                }
            }
            if ((value & 8) != 0)
            {
                if (InflateBuffer == null)
                {
                    if (InflateCapacity == int.MinValue)
                    {
                        InflateBuffer.Capacity = (int)stream.Length * 2;
                    }
                    else
                    {
                        InflateBuffer.Capacity = InflateCapacity;
                    }
                }
                InflateBuffer.Position = 0L;
                Stream stream2 = new DeflateStream(stream, CompressionMode.Decompress);
                int blockSize = 1000;
                byte[] buffer3 = new byte[blockSize];
                int count;
                do
                {
                    count = stream2.Read(buffer3, 0, blockSize);
                    if (count > 0)
                    {
                        InflateBuffer.Write(buffer3, 0, count);
                    }
                }
                while (count >= blockSize);
                output = InflateBuffer;
            }
            if (output != null)
            {
                return output.ToArray();
            }
            // With neither flag set, the rest of the stream is returned unchanged.
            byte[] buffer4 = new byte[source.Length - source.Position];
            int bytesRead = source.Read(buffer4, 0, buffer4.Length);
            return buffer4;
        }
    }
}
