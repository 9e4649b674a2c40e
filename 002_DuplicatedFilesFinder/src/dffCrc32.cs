using System.IO;

namespace DuplicatedFilesFinder
{
    /// <summary>
    /// CRC-32 with the IEEE 802.3 polynomial, as zip and PNG use it, of a whole stream or of a
    /// sample of it.
    /// </summary>
    internal static class dffCrc32
    {
        private const int mcstBlockSize = 1024;
        private static readonly uint[] mTable = CreateTable();

        public static long Crc(Stream stream)
        {
            uint crc = 0xFFFFFFFF;
            byte[] buffer = new byte[64 * mcstBlockSize];
            int read;

            while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
            {
                crc = Update(crc, buffer, read);
            }

            return ~crc;
        }
        /// <summary>
        /// Reads one block of 1 KB every step KB from the start, so step 1024 samples 1 KB of
        /// every MB and step 1 reads the whole stream.
        /// </summary>
        public static long Crc(Stream stream, long step)
        {
            uint crc = 0xFFFFFFFF;
            byte[] buffer = new byte[mcstBlockSize];

            for (long position = 0; position < stream.Length; position += step * mcstBlockSize)
            {
                stream.Position = position;
                crc = Update(crc, buffer, stream.Read(buffer, 0, buffer.Length));
            }

            return ~crc;
        }
        public static string CrcToString(long crc)
        {
            return crc.ToString("X8");
        }

        private static uint Update(uint crc, byte[] buffer, int count)
        {
            for (int i = 0; i < count; i++)
            {
                crc = mTable[(crc ^ buffer[i]) & 0xFF] ^ (crc >> 8);
            }

            return crc;
        }
        private static uint[] CreateTable()
        {
            uint[] table = new uint[256];

            for (uint n = 0; n < 256; n++)
            {
                uint c = n;

                for (int k = 0; k < 8; k++)
                {
                    c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
                }

                table[n] = c;
            }

            return table;
        }
    }
}
