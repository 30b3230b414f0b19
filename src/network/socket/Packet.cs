/*
 * A datagram in wire form: a 16-byte header of four ints (total size, sequence, ack and ack
 * bitfield) followed by whole commands back to back. Outgoing packets are built by MakeRUDPPacket
 * from commands, or grown with AddCommand; both keep the size field and size_ in step with the
 * buffer. Incoming bytes are parsed by the byte-array constructors. GetCommandList splits the body
 * back into Command objects using each command's own 2-byte size.
 */
using System;
using System.Net.Sockets;
using java.util;

namespace network.socket
{
public class Packet {

	public const int BIT_FIELD_LENGTH    = 32;
	/// <summary>
	/// -1 has all 32 bits set.
	/// </summary>
	public const int DEFAULT_ACK_BITFIELD = -1;
	public const int MTU                 = 1400;
	/// <summary>
	/// IPのヘッダーサイズ
	/// </summary>
	public const int IP_HEADER_SIZE      = 20;
	/// <summary>
	/// UDPヘッダーサイズ
	/// </summary>
	public const int UDP_HEADER_SIZE     = 8;
	/// <summary>
	/// サイズ+シーケンス番号+ACK番号+ACKビットフィールド
	/// </summary>
	public const int HEADER_LENGTH_BYTES = sizeof(int) + sizeof(int) + sizeof(int) + sizeof(int);
	//最大パケットサイズ = MTU - IPヘッダー - UDPヘッダー
	public const int MAX_PACKET_SIZE     = MTU - IP_HEADER_SIZE - UDP_HEADER_SIZE;
	//最大コマンドセグメントサイズ（最大パケットサイズ - ヘッダー長さ）
	public const int MAX_PACKET_SEGMENT_SIZE = MAX_PACKET_SIZE - HEADER_LENGTH_BYTES;
	
	protected int size_;

	protected int sequence_;

	protected int ack_;

	protected int ack_bitfield_ = DEFAULT_ACK_BITFIELD;

	protected ByteBuffer bytes_;

	private Packet() {
		this.bytes_ = ByteBuffer.Allocate( MAX_PACKET_SIZE );
	}

	public Packet( byte[] binary ) {
		this.bytes_ = ByteBuffer.Allocate( binary.Length );
		this.bytes_.Put( binary, 0, binary.Length );
		this.bytes_.Flip();
		// At least 16 bytes are needed; fewer make ByteBufferUtil.readInt throw. The position is
		// rewound so the buffer can be read or sent from the start.
		size_ = ByteBufferUtil.readInt( this.bytes_ );
		sequence_ = ByteBufferUtil.readInt( this.bytes_ );
		ack_ = ByteBufferUtil.readInt( this.bytes_ );
		ack_bitfield_ = ByteBufferUtil.readInt( this.bytes_ );
		this.bytes_.Position( 0 );
	}

	public Packet( byte[] binary, int offset, int length ) {
		this.bytes_ = ByteBuffer.Allocate( length );
		this.bytes_.Put( binary, offset, length );
		this.bytes_.Flip();
		size_ = ByteBufferUtil.readInt( this.bytes_ );
		sequence_ = ByteBufferUtil.readInt( this.bytes_ );
		ack_ = ByteBufferUtil.readInt( this.bytes_ );
		ack_bitfield_ = ByteBufferUtil.readInt( this.bytes_ );
		this.bytes_.Position( 0 );
	}
	public int Size {
		get{ return size_; }
		protected set{size_ = value;}
	}

	public int Sequence {
		get { return sequence_; }
		private set{ sequence_ = value; }
	}
	
	public int Ack {
		get { return ack_; }
		private set{ ack_ = value; }
	}
	
	public int AckBitfield {
		get { return ack_bitfield_; }
		private set{ ack_bitfield_ = value; }
	}

	public ByteBuffer Bytes {
		get { return this.bytes_; }
		private set{ this.bytes_ = value; }
	}

	/// <summary>
	/// ヘッダー情報を更新
	/// </summary>
	public void SetRUDPHeader( int sequence, int ack, int ack_bitfield ){
		this.sequence_   = sequence;
		this.ack_        = ack;
		this.ack_bitfield_ = ack_bitfield;
		// Offset 4 skips the size field, which is left untouched; the three ints fill offsets 4 to
		// 15.
		bytes_.Position( 4 );
		ByteBufferUtil.writeInt( bytes_, sequence_ );
		ByteBufferUtil.writeInt( bytes_, ack_ );
		ByteBufferUtil.writeInt( bytes_, ack_bitfield_ );
		bytes_.Position( 0 );
	}
	
	public static string GetACKBitFieldText( int ack_bitfield ){
		string bits = string.Empty;
		// Most significant bit first; for example, 5 gives 29 zeros followed by 101.
		for( int i = 31; i >= 0; i-- ){
			if( (ack_bitfield & (1 << i)) != 0 ) {
				bits += "1";
			}else{
				bits += "0";
			}
		}
		return bits;
	}

	/// <summary>
	/// RUDP用パケットを作成
	/// </summary>
	public static Packet MakeRUDPPacket( byte[] binary ){
		Packet packet = new Packet( binary, 0, binary.Length);
		return packet;
	}
	public static Packet MakeRUDPPacket( byte[] binary, int offset, int length ){
		Packet packet = new Packet( binary, offset, length);
		return packet;
	}
	/// <summary>
	/// RUDP用パケットを作成
	/// </summary>
	public static Packet MakeRUDPPacket( int sequence, int ack, int ack_bitfield, params Command[] commands ){
		Packet packet = new Packet();
		//set size
		int size = HEADER_LENGTH_BYTES;
		// Commands are written after room is left for the header, which is filled in once the body
		// is in place.
		packet.bytes_.Position( HEADER_LENGTH_BYTES );
		for( int i = 0; i < commands.Length; i++ ){
			Command command = commands[i];
			// Copies the command from its current position to its limit, while size adds the whole
			// Size(). So each command should be at position 0, as Commit leaves it.
			packet.bytes_.Put( command.bytes_ );
			size += command.Size();
		}
		
		packet.SetSize( size );
		
		// Flip sets the limit to the end of the last command before the header is written at the
		// front.
		packet.bytes_.Flip();
		packet.SetRUDPHeader( sequence, ack, ack_bitfield );
		
		return packet;
	}
	
	/// <summary>
	/// パケットにコマンド追加
	/// </summary>
	/// <param name="command">Command.</param>
	public bool AddCommand(Command command) {
		//余裕がある分だけコマンドを追加
		if( command.Size() > (MAX_PACKET_SIZE - this.size_) ){
			// Example: with size_ at 1300, an 80-byte command exceeds the 72 bytes left under
			// MAX_PACKET_SIZE, so nothing is added.
			return false;
		}

		// A reliable command that has no sequence yet takes this packet's sequence.
		if( command.Reliable && command.Sequence == -1 ){
			command.WriteSequence( sequence_ );
		}
		
		bytes_.Position( bytes_.Limit() );
		ByteBufferUtil.expandLimit( bytes_, command.bytes_.Limit() );
		// The command is copied from offset 0 to its limit regardless of its position. Commit then
		// rewrites the size field and size_ from the new limit.
		bytes_.Put( command.bytes_.Array(), 0, command.bytes_.Limit() );
		Commit();

		return true;
	}
	
	public Vector<Command> GetCommandList() {
		int position = bytes_.Position();
		bytes_.Position( HEADER_LENGTH_BYTES );
		
		Vector<Command> list = new Vector<Command>();
		while( bytes_.Remaining() > 0 ){
			int size = ByteBufferUtil.readShort( bytes_ );
			// A zero size ends the scan, so zero bytes after the last command are not read as
			// commands.
			if( size == 0 ){
				break;
			}
			// Steps back over the size just read, because each command's size counts its own
			// header and the copy must include it.
			bytes_.Position( bytes_.Position() - 2 );
			byte[] data = ByteBufferUtil.read( bytes_, size );
			Command command = new Command( data );
			list.AddElement( command );
		}
		bytes_.Position( position ); 
		
		return list;
	}

	/// <summary>
	/// サイズ変更
	/// </summary>
	private void SetSize( int size ){
		int currentPosition = bytes_.Position();
		size_ = size;
		bytes_.Position( 0 );
		ByteBufferUtil.writeInt( bytes_, size );
		bytes_.Position( currentPosition );
	}
	
	/// <summary>
	/// ByteBufferの加工を終了し、通信可能状態にする
	/// </summary>
	public void Commit() {
		// Expects the position at the end of the data; the limit becomes the total length, which
		// is written at offset 0.
		bytes_.Flip();
		ByteBufferUtil.writeInt( bytes_, bytes_.Limit() );
		bytes_.Position( 0 );
		size_ = bytes_.Limit();
	}
}
}
