/*
 * Reads and writes primitive values, length-prefixed byte arrays and UTF-8 strings on a
 * ByteBuffer, with numeric conversion done by EncodeUtil. Every typed read goes through
 * read(buffer, size), which checks the remaining bytes first. Every write first calls expandLimit
 * so the buffer's limit covers the new bytes. Strings and prefixed arrays use a 4-byte int length
 * followed by the bytes, so writeString and readString work as a pair.
 */
using System;
using System.Net.Sockets;
using System.Text;
using kairo.unity.util;

namespace network.socket
{
public class ByteBufferUtil {
	private ByteBufferUtil( ) { }

	public static byte[] read( ByteBuffer buffer, int size) {
		// A short read is an error, not a partial result. The whole buffer is dumped as text and
		// stored in the app's shared save data, the exception is logged, and an EOFException is
		// thrown to the caller.
		if (buffer.Remaining() < size) {
			try {
				string dataText = GetDataText( buffer );
				main.AppData.GetInstance().sysSave_.strs[14] = dataText;
				throw new java.io.EOFException("request[" + size + "] read["
						+ buffer.Remaining() + "]" + dataText);
			} catch (Exception e) {
				Log.Error(e);
				throw e;
			}
		}
		byte[] barry = new byte[size];
		buffer.Get(barry);
		return barry;
	}

	public static byte[] read(ByteBuffer buffer, byte[] buf, int size) {
		if (buffer.Remaining() < size) {
			try {
				string dataText = GetDataText( buffer );
				main.AppData.GetInstance().sysSave_.strs[14] = dataText;
				throw new java.io.EOFException("request[" + size + "] read["
						+ buffer.Remaining() + "]" + dataText);
			} catch (Exception e) {
				Log.Error(e);
				throw e;
			}
		}
		buffer.Get(buf, 0, size );
		return buf;
	}
	
	/// <summary>
	/// With size true, a 4-byte length is read first and then exactly that many bytes. With false,
	/// everything up to the limit is taken.
	/// </summary>
	public static byte[] read(ByteBuffer buffer, bool size) {
		if (size) {
			return ByteBufferUtil.read(buffer, ByteBufferUtil.readInt(buffer));
		} else {
			return ByteBufferUtil.read(buffer);
		}
	}
	
	public static byte[] read(ByteBuffer buffer ) {
		return ByteBufferUtil.read(buffer, buffer.Remaining());
	}
	
	public static bool readBoolean( ByteBuffer buffer ) {
		byte[] barry = read( buffer , 1);
		// Any nonzero byte reads as true.
		return !(barry[0] == 0);
	}

	public static int readInt( ByteBuffer buffer ) {
		byte[] barry = read( buffer, 4);
		return EncodeUtil.ByteAryToInt(barry, true);
	}

	public static short readShort( ByteBuffer buffer ) {
		byte[] barry = read( buffer, 2);
		return EncodeUtil.ByteAryToShort(barry, true);
	}
	
	public static byte readByte( ByteBuffer buffer ) {
		byte[] barry = read( buffer, 1);
		return barry[0];
	}
	
	public static long readLong( ByteBuffer buffer ) {
		byte[] barry = read( buffer, 8);
		return EncodeUtil.ByteAryToLong(barry, true);
	}
	
	public static float readFloat( ByteBuffer buffer ) {
		byte[] barry = read( buffer, 4);
		return EncodeUtil.ByteAryToFloat(barry, true);
	}

	public static double readDouble( ByteBuffer buffer ) {
		byte[] barry = read( buffer, 8);
		return EncodeUtil.ByteAryToDouble(barry, true);
	}

	public static string readString( ByteBuffer buffer ) {
		byte[] barry = read( buffer, true );
		if (barry == null) {
			return null;
		}
		return StringUtil.GetString(barry);
	}
	
	/// <summary>
	/// Grows the limit only by the shortfall. Example: limit 10, position 8 and size 4 give
	/// remaining 2, so the limit becomes 12. If 12 exceeded the capacity, an EOFException would be
	/// thrown instead.
	/// </summary>
	public static void expandLimit(ByteBuffer buffer, int size) {
		int remaining = buffer.Remaining();
		int over = size - remaining;
		if (over > 0) {
			int newLimit = buffer.Limit() + over;
			if (newLimit > buffer.Capacity()) {
				throw new java.io.EOFException("request[" + size
						+ "] expandLimit[" + buffer.Remaining() + "]");
			}
			buffer.Limit(newLimit);
		}
	}

	public static void writeBoolean( ByteBuffer buffer, bool data ) {
		ByteBufferUtil.expandLimit(buffer, 1);
		buffer.Put((byte)( data ? 1 : 0));
	}
	
	public static void writeInt( ByteBuffer buffer, int data ) {
		ByteBufferUtil.expandLimit(buffer, 4);
		buffer.Put(EncodeUtil.IntToByteAry(data, new byte[]{0,0,0,0}, true), 0, 4);
	}
	
	public static void writeShort( ByteBuffer buffer, short data ) {
		ByteBufferUtil.expandLimit(buffer, 2);
		buffer.Put(EncodeUtil.ShortToByteAry(data, new byte[]{0,0}, true), 0, 2);
	}
	
	public static void writeByte( ByteBuffer buffer, byte data ) {
		ByteBufferUtil.expandLimit(buffer, 1);
		buffer.Put(data);
	}
	
	public static void writeLong( ByteBuffer buffer, long data ) {
		ByteBufferUtil.expandLimit(buffer, 8);
		buffer.Put(EncodeUtil.LongToByteAry(data, new byte[]{0,0,0,0,0,0,0,0}, true), 0, 8);
	}
	
	public static void writeFloat( ByteBuffer buffer, float data ) {
		ByteBufferUtil.expandLimit(buffer, 4);
		byte[] barry = EncodeUtil.FloatToByteAry(data, true);
		buffer.Put(barry, 0, barry.Length);
	}

	public static void writeDouble( ByteBuffer buffer, double data ) {
		ByteBufferUtil.expandLimit(buffer, 8);
		byte[] barry = EncodeUtil.DoubleToByteAry(data, true);
		buffer.Put(barry, 0, barry.Length);
	}

	public static void writeString( ByteBuffer buffer, string data ) {
		byte[] barry = Encoding.UTF8.GetBytes(data.ToCharArray());
		// An empty string still writes a 4-byte zero length, so readString gets back an empty
		// array rather than reading into the next field.
		if (barry.Length > 0) {
			expandLimit(buffer, barry.Length);
			write(buffer, barry, true);
		} else {
			writeInt(buffer, 0);
		}
	}
	
	public static void write(ByteBuffer buffer, byte[] data) {
		ByteBufferUtil.expandLimit(buffer, data.Length);
		buffer.Put(data, 0, data.Length);
	}

	public static void write(ByteBuffer buffer, byte[] data, bool size) {
		if (size) {
			writeInt(buffer, data.Length);
		}
		if (data.Length > 0) {
			write(buffer, data);
		}
	}

	public static void Print( ByteBuffer buff) {
		string s = GetDataText( buff );
	}

	/// <summary>
	/// Lists every byte from 0 to the limit as comma-separated decimals; bytes 1 and 2 give "1,2,".
	/// Mark and Reset restore the caller's position, but any mark the caller set is replaced.
	/// </summary>
	public static string GetDataText( ByteBuffer buff ){
		buff.Mark();
		buff.Position(0);
		byte[] temp = new byte[buff.Limit()];
		buff.Get(temp);
		string cmdMessage = string.Empty;
		for (int j = 0; j < temp.Length; ++j) {
			cmdMessage += temp[j] + ",";
		}
		buff.Reset();

		return cmdMessage;
	}

}
}
