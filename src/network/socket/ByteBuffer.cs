using System;
using System.IO;
using System.Net.Sockets;

namespace network.socket
{
/// <summary>
/// Java-style buffer over a MemoryStream: the limit is the stream length and the mark is kept here,
/// so setting a limit truncates or zero-extends the data.
/// </summary>
public class ByteBuffer {

	MemoryStream  memoryStream_;

	private int mark_ = 0;
	
	private ByteBuffer() {}

	public static ByteBuffer Allocate( int capacity ){
		return new ByteBuffer(){ memoryStream_ = new MemoryStream(capacity) };
	}

	/// <summary>
	/// Clear this instance.
	/// </summary>
	public ByteBuffer Clear(){
		this.Position(0);
		this.Mark();
		// Capacity can grow past the allocated size once writes go beyond it, so the limit is
		// reset to whatever the current capacity is.
		this.Limit( this.Capacity() );
		return this;
	}
	
	/// <summary>
	/// Mark this instance.
	/// </summary>
	public ByteBuffer Mark() {
		this.mark_ = this.Position();
		return this;
	}
	
	/// <summary>
	/// Reset this instance.
	/// </summary>
	public ByteBuffer Reset() {
		this.Position( this.mark_ );
		return this;
	}
	
	/// <summary>
	/// Flip this instance.
	/// </summary>
	public ByteBuffer Flip() {
		// Data written so far becomes the readable range, read from the start; the mark moves to 0
		// so a later Reset returns there.
		this.Limit( this.Position() );
		this.Position( 0 );
		this.Mark();
		return this;
	}
	
	/// <summary>
	/// Limit this instance.
	/// </summary>
	public int Limit() {
		return (int)memoryStream_.Length;
	}

	/// <summary>
	/// Limit the specified newLimit.
	/// </summary>
	/// <param name="newLimit">New limit.</param>
	public ByteBuffer Limit( int newLimit ) {
		// Shrinking drops bytes past the new limit; growing pads with zeros.
		memoryStream_.SetLength( newLimit );
		return this;
	}
	
	/// <summary>
	/// Position this instance.
	/// </summary>
	public int Position() {
		return (int)memoryStream_.Position;
	}
	
	/// <summary>
	/// Position the specified newPosition.
	/// </summary>
	/// <param name="newPosition">New position.</param>
	public ByteBuffer Position( int newPosition ) {
		memoryStream_.Position = newPosition;
		return this;
	}
	
	/// <summary>
	/// Capacity this instance.
	/// </summary>
	public int Capacity() {
		return memoryStream_.Capacity;
	}
	
	/// <summary>
	/// Remaining this instance.
	/// </summary>
	public int Remaining() {
		return Limit() - Position();
	}
	
	/// <summary>
	/// Put the specified src.
	/// </summary>
	/// <param name="src">Source.</param>
	public ByteBuffer Put( byte src ) {
		memoryStream_.WriteByte( src );
		return this;
	}
	
	/// <summary>
	/// Put the specified src.
	/// </summary>
	/// <param name="src">Source.</param>
	public ByteBuffer Put( ByteBuffer src ) {
		int srcPosition  = src.Position();
		int srcRemaining = src.Remaining();
		// Array() copies the whole source stream, and only the bytes from its position up to its
		// limit are written; the source position does not move.
		memoryStream_.Write( src.Array(), srcPosition, srcRemaining );
		return this;
	}

	/// <summary>
	/// Put the specified src.
	/// </summary>
	/// <param name="src">Source.</param>
	public ByteBuffer Put( byte[] src ) {
		memoryStream_.Write( src, 0, src.Length );
		return this;
	}

	/// <summary>
	/// Put the specified src, offset and length.
	/// </summary>
	/// <param name="src">Source.</param>
	/// <param name="offset">Offset.</param>
	/// <param name="length">Length.</param>
	public ByteBuffer Put( byte[] src, int offset, int length ) {
		memoryStream_.Write( src, offset, length );
		return this;
	}

	/// <summary>
	/// Get this instance.
	/// </summary>
	public ByteBuffer Get() {
		memoryStream_.ReadByte();
		return this;
	}
	
	/// <summary>
	/// Get the specified dst.
	/// </summary>
	/// <param name="dst">Dst.</param>
	public ByteBuffer Get( byte[] dst ) {
		// Fewer bytes than dst.Length may be read with no error; callers check Remaining first.
		memoryStream_.Read( dst, 0, dst.Length );
		return this;
	}

	/// <summary>
	/// Get the specified dst, offset and length.
	/// </summary>
	/// <param name="dst">Dst.</param>
	/// <param name="offset">Offset.</param>
	/// <param name="length">Length.</param>
	public ByteBuffer Get( byte[] dst, int offset, int length ) {
		memoryStream_.Read( dst, offset, length );
		return this;
	}

	/// <summary>
	/// Array this instance.
	/// </summary>
	public byte[] Array() {
		// Returns a copy of the bytes up to the limit, not the live storage.
		return memoryStream_.ToArray();
	}
}
}
