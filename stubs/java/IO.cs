// Stand-in for the Java-compatibility library's java.io: streams over System.IO and big-endian
// read/write helpers, a working replacement.
using System;
using System.IO;

namespace java
{
}

namespace java.io
{
	public class OutputStream
	{
		public readonly Stream stream_;
		public OutputStream(Stream stream) { stream_ = stream; }
		public void Write(int b) { stream_.WriteByte((byte)b); }
	}

	public class InputStream
	{
		public readonly Stream stream_;
		public InputStream(Stream stream) { stream_ = stream; }
		public int Read()
		{
			int b = stream_.ReadByte();
			// At end of stream this stub throws EOFException, unlike java.io.InputStream.read,
			// which returns -1.
			if (b < 0) throw new EOFException("end of stream");
			return b;
		}
	}

	public class EOFException : Exception
	{
		public EOFException(string message) : base(message) { }
	}

	public static class StreamUtil
	{
		public static void WriteByte(OutputStream os, int value) { os.Write(value); }
		public static void WriteBoolean(OutputStream os, bool value) { os.Write(value ? 1 : 0); }
		public static void WriteShort(OutputStream os, int value) { os.Write(value >> 8); os.Write(value); }
		public static int ReadByte(InputStream stream) { return (sbyte)stream.Read(); }
		public static bool ReadBoolean(InputStream stream) { return stream.Read() != 0; }
		public static int ReadShort(InputStream stream) { return (short)((stream.Read() << 8) | stream.Read()); }
	}
}
