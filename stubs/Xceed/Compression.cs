// Stand-in for Xceed's compression library (Xceed.Compression.Formats), which is not to be had here.
// Compress/Decompress do real work: a Deflate stream behind a small header of this stand-in's own
// ("XCS" + lengths), so Decompress refuses data it did not make. CalculateCrc32 is a real CRC-32.
using System;
using System.IO;
using System.IO.Compression;

namespace Xceed.Compression.Formats
{
	public static class Licenser
	{
		public static string LicenseKey { get; set; }
	}

	public static class XceedCompressedStreamEx
	{
		private static readonly byte[] Magic = { (byte)'X', (byte)'C', (byte)'S' };
		private const int HeaderSize = 11;	//magic, int32 plain length, int32 packed length

		public static byte[] Compress(byte[] buffer)
		{
			MemoryStream packed = new MemoryStream();
			using (DeflateStream deflate = new DeflateStream(packed, CompressionMode.Compress, true))
				deflate.Write(buffer, 0, buffer.Length);
			byte[] result = new byte[HeaderSize + packed.Length];
			Array.Copy(Magic, result, Magic.Length);
			BitConverter.GetBytes(buffer.Length).CopyTo(result, 3);
			BitConverter.GetBytes((int)packed.Length).CopyTo(result, 7);
			Array.Copy(packed.ToArray(), 0, result, HeaderSize, (int)packed.Length);
			return result;
		}

		/// <summary>Throws IOException on data that Compress did not make, or with bytes left over.</summary>
		public static byte[] Decompress(byte[] buffer)
		{
			if (buffer == null || buffer.Length < HeaderSize || buffer[0] != Magic[0] || buffer[1] != Magic[1] || buffer[2] != Magic[2])
				throw new IOException("The data is not in the compressed format.");
			int plainLength = BitConverter.ToInt32(buffer, 3);
			int packedLength = BitConverter.ToInt32(buffer, 7);
			if (plainLength < 0 || packedLength != buffer.Length - HeaderSize)
				throw new IOException("The compressed data has a wrong length.");
			byte[] result = new byte[plainLength];
			using (DeflateStream inflate = new DeflateStream(new MemoryStream(buffer, HeaderSize, packedLength), CompressionMode.Decompress))
			{
				int read = 0, count;
				while (read < plainLength && (count = inflate.Read(result, read, plainLength - read)) > 0)
					read += count;
				if (read != plainLength)
					throw new IOException("The compressed data is truncated.");
			}
			return result;
		}
	}

	public static class ChecksumStream
	{
		private static readonly uint[] Table = BuildTable();

		private static uint[] BuildTable()
		{
			uint[] table = new uint[256];
			for (uint n = 0; n < 256; n++)
			{
				uint c = n;
				for (int k = 0; k < 8; k++)
					c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
				table[n] = c;
			}
			return table;
		}

		/// <summary>The standard CRC-32 of buffer[offset, offset+count), continuing from previousCrc (0 to start).</summary>
		public static int CalculateCrc32(byte[] buffer, int offset, int count, int previousCrc)
		{
			uint crc = ~(uint)previousCrc;
			for (int i = offset; i < offset + count; i++)
				crc = Table[(crc ^ buffer[i]) & 0xFF] ^ (crc >> 8);
			return (int)~crc;
		}
	}
}
