// Stand-in for the in-house framework's kairo.unity.util: string, encoding, bit and log utilities,
// a working replacement over the .NET base library.
using System;
using System.Buffers.Binary;
using System.Text;

namespace kairo.unity.util
{
	public static class Log
	{
		public static void Info(Exception e) { Console.Error.WriteLine(e); }
		public static void Info(string message) { Console.Error.WriteLine(message); }
		public static void Info(string message, Exception e) { Console.Error.WriteLine(message + (e != null ? " " + e : "")); }
		public static void Error(Exception e) { Console.Error.WriteLine(e); }
		public static void Error(string message, Exception e) { Console.Error.WriteLine(message + (e != null ? " " + e : "")); }
	}

	public class StringUtil
	{
		public static string[] Split(string s, string separator)
		{
			return s.Split(separator);
		}

		/// <summary>The flags of the framework's split are never set by this program: a plain split.</summary>
		public static string[] Split(string s, string separator, bool a, bool b, bool c)
		{
			return Split(s, separator);
		}

		/// <summary>Fills &lt;0&gt;, &lt;1&gt;, ... of the text with the tab-separated values.</summary>
		public static string Replace(string text, string values)
		{
			string[] v = Split(values, "\t");
			for (int i = 0; i < v.Length; i++)
			{
				text = text.Replace("<" + i + ">", v[i]);
			}
			return text;
		}

		public static string Replace(string text, string from, string to)
		{
			return text.Replace(from, to);
		}

		public static string GetString(byte[] bytes)
		{
			return Encoding.UTF8.GetString(bytes);
		}

		/// <summary>The lines of a text file of the archive, or null when it has none.</summary>
		public static string[] LoadStringArray(JarInflater inflater, string name)
		{
			byte[] bytes = inflater.GetEntry(name);
			if (bytes == null) return null;
			string text = GetString(bytes).Replace("\r\n", "\n").TrimEnd('\n');
			return Split(text, "\n");
		}
	}

	public static class BitUtil
	{
		public static bool Check(int value, int bit) { return (value & bit) != 0; }
	}

	/// <summary>Conversions between values and bytes; every caller asks for big-endian.</summary>
	public static class EncodeUtil
	{
		public static int ByteAryToInt(byte[] b, bool bigEndian)
		{
			return bigEndian ? BinaryPrimitives.ReadInt32BigEndian(b) : BinaryPrimitives.ReadInt32LittleEndian(b);
		}

		public static short ByteAryToShort(byte[] b, bool bigEndian)
		{
			return bigEndian ? BinaryPrimitives.ReadInt16BigEndian(b) : BinaryPrimitives.ReadInt16LittleEndian(b);
		}

		public static long ByteAryToLong(byte[] b, bool bigEndian)
		{
			return bigEndian ? BinaryPrimitives.ReadInt64BigEndian(b) : BinaryPrimitives.ReadInt64LittleEndian(b);
		}

		public static float ByteAryToFloat(byte[] b, bool bigEndian)
		{
			return BitConverter.Int32BitsToSingle(ByteAryToInt(b, bigEndian));
		}

		public static double ByteAryToDouble(byte[] b, bool bigEndian)
		{
			return BitConverter.Int64BitsToDouble(ByteAryToLong(b, bigEndian));
		}

		public static byte[] IntToByteAry(int value, byte[] b, bool bigEndian)
		{
			if (bigEndian) BinaryPrimitives.WriteInt32BigEndian(b, value); else BinaryPrimitives.WriteInt32LittleEndian(b, value);
			return b;
		}

		public static byte[] ShortToByteAry(short value, byte[] b, bool bigEndian)
		{
			if (bigEndian) BinaryPrimitives.WriteInt16BigEndian(b, value); else BinaryPrimitives.WriteInt16LittleEndian(b, value);
			return b;
		}

		public static byte[] LongToByteAry(long value, byte[] b, bool bigEndian)
		{
			if (bigEndian) BinaryPrimitives.WriteInt64BigEndian(b, value); else BinaryPrimitives.WriteInt64LittleEndian(b, value);
			return b;
		}

		public static byte[] FloatToByteAry(float value, bool bigEndian)
		{
			return IntToByteAry(BitConverter.SingleToInt32Bits(value), new byte[4], bigEndian);
		}

		public static byte[] DoubleToByteAry(double value, bool bigEndian)
		{
			return LongToByteAry(BitConverter.DoubleToInt64Bits(value), new byte[8], bigEndian);
		}
	}
}
