/*
 * A single command in its wire form: a 2-byte size, a 4-byte sequence number (-1 when none is
 * set), a 2-byte command id, then the payload, all kept in one ByteBuffer. Outgoing commands are
 * built with MakeCommand and extended with the Add methods, which append at the limit. Commit then
 * writes the final size into the first two bytes and rewinds. Received commands are rebuilt from
 * raw bytes, which also reads the sequence to decide reliability. Reads go through ByteBufferUtil
 * from the current position, so BeginRead, SetPosition and the Mark/Reset pair decide where a
 * field is read.
 */
using kairo.unity.util;

namespace network.socket
{
public class Command {

	/// <summary>
	/// コマンドのサイズ
	/// </summary>
	public const  short  BYTESIZE_COMMAND_SIZE   = 2;
	
	/// <summary>
	/// コマンドのシーケンス番号
	/// </summary>
	public const  short  BYTESIZE_SEQUENCE_NO    = 4;
	
	/// <summary>
	/// コマンドID
	/// </summary>
	public const  short  BYTESIZE_COMMAND_ID     = 2;

	/// <summary>
	/// ヘッダーサイズ	
	/// </summary>
	public const  short  BYTESIZE_COMMAND_HEADER = BYTESIZE_COMMAND_SIZE + BYTESIZE_SEQUENCE_NO + BYTESIZE_COMMAND_ID;

	/// <summary>
	/// データ
	/// </summary>
	public  ByteBuffer  bytes_;

	/// <summary>
	/// 信頼性のフラグ
	/// </summary>
	private bool  reliable_ = false;

	/// <summary>
	/// シーケンス番号
	/// </summary>
	private int sequence_ = -1;
	
	public Command () {
		// The capacity is 1400 - 20 - 8 - 16 = 1356 bytes, which is what remains of the MTU after
		// IP, UDP and packet headers. It equals Packet.MAX_PACKET_SEGMENT_SIZE.
		this.bytes_ = ByteBuffer.Allocate( Packet.MTU - Packet.IP_HEADER_SIZE - Packet.UDP_HEADER_SIZE - Packet.HEADER_LENGTH_BYTES );
	}
	
	public Command( byte[] data ) {
		this.bytes_ = ByteBuffer.Allocate( Packet.MTU - Packet.IP_HEADER_SIZE - Packet.UDP_HEADER_SIZE - Packet.HEADER_LENGTH_BYTES );
		this.bytes_.Put( data );
		// Flip leaves the limit at the data length and the position at 0, so ReadSequence can read
		// offset 2 and then restore the position.
		this.bytes_.Flip();
		this.sequence_ = this.ReadSequence();
		// A received command counts as reliable exactly when its sequence slot holds something
		// other than -1.
		if( this.sequence_ != -1 ){
			this.reliable_ = true;
		}
	}

	/// <summary>
	/// Gets the sequence.
	/// </summary>
	/// <value>The sequence.</value>
	public int Sequence {
		get{ return sequence_; }
		protected set{
			this.sequence_ = value;
		}
	}
	/// <summary>
	/// Gets a value indicating whether this <see cref="Command"/> is reliable.
	/// </summary>
	/// <value><c>true</c> if reliable; otherwise, <c>false</c>.</value>
	public bool Reliable {
		get { return this.reliable_; }
		protected set { this.reliable_ = value; }
	}
	/// <summary>
	/// コマンドIDを読み込む（参照位置サイズ・シーケンス省く）
	/// </summary>
	/// <returns>The command identifier.</returns>
	public short ReadCommandId(){
		// Reads a short at the current position, so it yields the id only after BeginRead has
		// moved the position to offset 6.
		return this.ReadShort();
	}
	
	public void SetReliable( bool reliable ) {
		this.reliable_ = reliable;
	}
	
	#region Read
	public bool ReadBoolean(){
		return ByteBufferUtil.readBoolean( this.bytes_ );
	}
	
	public int ReadInt() {
		return ByteBufferUtil.readInt( this.bytes_ );
	}
	
	public short ReadShort(){
		return ByteBufferUtil.readShort( this.bytes_ );
	}
	
	public byte ReadByte() {
		return ByteBufferUtil.readByte( this.bytes_ );
	}
	
	public long ReadLong() {
		return ByteBufferUtil.readLong( this.bytes_ );
	}
	
	public float ReadFloat() {
		return ByteBufferUtil.readFloat( this.bytes_ );
	}
	
	public double ReadDouble() {
		return ByteBufferUtil.readDouble( this.bytes_ );
	}
	
	public string ReadString(){
		return ByteBufferUtil.readString( this.bytes_ );
	}
	
	public byte[] Read( int size ){
		return ByteBufferUtil.read( this.bytes_, size );
	}
	
	public int Available(){
		return this.bytes_.Remaining();
	}
	#endregion

	#region Write
	/// <summary>
	/// The Write methods write at the current position and overwrite what is there. Right after
	/// MakeCommand the position is 0, so use the Add methods to append after the header.
	/// </summary>
	public void WriteBoolean( bool data ){
		ByteBufferUtil.writeBoolean( this.bytes_, data );
	}
	
	public void WriteInt( int data ){
		ByteBufferUtil.writeInt( this.bytes_, data );
	}
	
	public void WriteShort( short data ){
		ByteBufferUtil.writeShort( this.bytes_, data );
	}
	
	public void WriteByte( byte data ){
		ByteBufferUtil.writeByte( this.bytes_, data );
	}
	
	public void WriteLong( long data ){
		ByteBufferUtil.writeLong( this.bytes_, data );
	}
	
	public void WriteFloat( float data ){
		ByteBufferUtil.writeFloat( this.bytes_, data );
	}
	
	public void WriteDouble( double data ){
		ByteBufferUtil.writeDouble( this.bytes_, data );
	}
	
	public void WriteString( string data ){
		ByteBufferUtil.writeString( this.bytes_, data );
	}
	
	public void Write( byte[] data ){
		ByteBufferUtil.write( this.bytes_, data );
	}
	
	#endregion
	#region Add
	public void AddBoolean( bool data ){
		// Moving to the limit first makes this an append to the end of the data, whatever the read
		// position was.
		this.bytes_.Position( this.bytes_.Limit() );
		ByteBufferUtil.writeBoolean( this.bytes_, data );
	}
	
	public void AddInt( int data ){
		this.bytes_.Position( this.bytes_.Limit() );
		ByteBufferUtil.writeInt( this.bytes_, data );
	}
	
	public void AddShort( short data ){
		this.bytes_.Position( this.bytes_.Limit() );
		ByteBufferUtil.writeShort( this.bytes_, data );
	}
	
	public void AddByte( byte data ){
		this.bytes_.Position( this.bytes_.Limit() );
		ByteBufferUtil.writeByte( this.bytes_, data );
	}
	
	public void AddLong( long data ){
		this.bytes_.Position( this.bytes_.Limit() );
		ByteBufferUtil.writeLong( this.bytes_, data );
	}
	
	public void AddFloat( float data ){
		this.bytes_.Position( this.bytes_.Limit() );
		ByteBufferUtil.writeFloat( this.bytes_, data );
	}
	
	public void AddDouble( double data ){
		this.bytes_.Position( this.bytes_.Limit() );
		ByteBufferUtil.writeDouble( this.bytes_, data );
	}
	
	public void AddString( string data ){
		this.bytes_.Position( this.bytes_.Limit() );
		ByteBufferUtil.writeString( this.bytes_, data );
	}
	
	public void Add( byte[] data ){
		this.bytes_.Position( this.bytes_.Limit() );
		ByteBufferUtil.write( this.bytes_, data );
	}
	#endregion

	public static Command MakeCommand( Command command, short cmdId ){
		// Clear stretches the limit to the full capacity. The header is then rewritten from offset
		// 0, and Flip cuts the limit back to 8, dropping the old payload.
		command.bytes_.Clear();
		// The size field starts at the header length, 8; Commit later replaces it with the real
		// total.
		command.WriteShort( Command.BYTESIZE_COMMAND_HEADER );
		command.WriteInt( -1 );
		command.WriteShort( cmdId );
		command.bytes_.Flip();
		command.sequence_ = -1;
		command.reliable_ = false;
		return command;
	}
	
	/// <summary>
	/// サイズ、シーケンス番号、コマンドID付きCommandインスタンスを生成する
	/// </summary>
	public static Command MakeCommand( short cmdId ){
		Command command = new Command();
		command.WriteShort( Command.BYTESIZE_COMMAND_HEADER );
		command.WriteInt( -1 );
		command.WriteShort( cmdId );
		command.bytes_.Flip();
		command.sequence_ = -1;
		command.reliable_ = false;
		return command;
	}
	
	public static Command MakeCommand( short cmdId, params int[] argi ){
		Command command = new Command();
		//Size
		int size = Command.BYTESIZE_COMMAND_HEADER + ( argi.Length * sizeof(int));
		command.WriteShort( (short)size );
		//Sequence
		command.WriteInt( -1 );
		//Cmd
		command.WriteShort( cmdId );
		for( int i = 0; i < argi.Length; ++i ){
			command.WriteInt( argi[i] );
		}
		command.bytes_.Flip();
		command.sequence_ = -1;
		command.reliable_ = false;
		return command;
	}

	public static Command MakeCommand( short cmdId, params short[] args ){
		Command command = new Command();
		//Size
		int size = Command.BYTESIZE_COMMAND_HEADER + ( args.Length * sizeof(short));
		command.WriteShort( (short)size );
		//Sequence
		command.WriteInt( -1 );
		//Cmd
		command.WriteShort( cmdId );
		for( int i = 0; i < args.Length; ++i ){
			command.WriteShort( args[i] );
		}
		command.bytes_.Flip();
		command.sequence_ = -1;
		command.reliable_ = false;
		return command;
	}

	public static Command MakeCommand( short cmdId, params long[] argl ){
		Command command = new Command();
		//Size
		int size = Command.BYTESIZE_COMMAND_HEADER + ( argl.Length * sizeof(long));
		command.WriteShort( (short)size );
		//Sequence
		command.WriteInt( -1 );
		//Cmd
		command.WriteShort( cmdId );
		for( int i = 0; i < argl.Length; ++i ){
			command.WriteLong( argl[i] );
		}
		command.bytes_.Flip();
		command.sequence_ = -1;
		command.reliable_ = false;
		return command;
	}

	/// <summary>
	/// サイズ取得
	/// </summary>
	/// <value>The size of the bytes.</value>
	public int Size() {
		// The length of the data, header included, as bounded by the limit.
		return this.bytes_.Limit();
	}
	
	/// <summary>
	/// ByteBufferの加工を終了し、通信可能状態にする
	/// </summary>
	public void Commit() {
		// Expects the position at the end of the data, where the Add methods leave it; Flip then
		// sets the limit there. Example: the header plus one AddInt leaves the position at 12, so
		// 12 is written to offset 0.
		this.bytes_.Flip();
		ByteBufferUtil.writeShort(this.bytes_, (short)this.bytes_.Limit());
		this.bytes_.Position( 0 );
	}
	
	/// <summary>
	/// シーケンス書き込み
	/// </summary>
	/// <param name="sequence">Sequence.</param>
	public void WriteSequence( int sequence ){
		// The mark saves the caller's position so the sequence can be patched at offset 2 without
		// moving it. Any mark set earlier through Mark is overwritten.
		this.bytes_.Mark();
		this.bytes_.Position( BYTESIZE_COMMAND_SIZE );
		ByteBufferUtil.writeInt(this.bytes_, sequence);
		this.bytes_.Reset();
		this.sequence_ = sequence;
	}

	/// <summary>
	/// シーケンス読み込み
	/// </summary>
	public int  ReadSequence(){
		this.bytes_.Mark();
		this.bytes_.Position( BYTESIZE_COMMAND_SIZE );
		int sequence = ByteBufferUtil.readInt(this.bytes_);
		this.bytes_.Reset();
		return sequence;
	}

	/// <summary>
	/// 読み込み準備
	/// 読まないデータの分だけ減らしておく
	/// </summary>
	public void BeginRead(){
		// Offset 6 skips the size and sequence. The next ReadShort returns the command id, and
		// later reads return the payload.
		this.bytes_.Position( Command.BYTESIZE_COMMAND_SIZE + Command.BYTESIZE_SEQUENCE_NO);
	}
	
	/// <summary>
	/// 読み込み終了
	/// </summary>
	public void EndRead() {
		this.bytes_.Position(0);
	}


	/// <summary>
	/// 読み込みポジション変更
	/// </summary>
	/// <param name="position">Position.</param>
	public void SetPosition( int position ){
		this.bytes_.Position( position );
	}
	
	/// <summary>
	/// 読み込みポジションの取得
	/// </summary>
	public int GetPosition() {
		return this.bytes_.Position();
	}

	/// <summary>
	/// コマンドをデバックプリント
	/// </summary>
	public static void PrintCommand( Command command ){
		Log.Info( Command.GetCommandDataText( command ), null );
	}
	
	public static string GetCommandDataText( Command command ){
		
		// The position is saved and restored so that printing does not disturb a command being
		// read.
		int position = command.GetPosition();
		
		command.SetPosition(0);
		
		int size = command.ReadShort();
		int sequence = command.ReadInt();
		int cmd = command.ReadShort();
		string data = string.Empty;
		while( command.bytes_.Remaining() > 0 ){
			int  num = command.ReadByte() & 0xFF;
			data += num + ",";
		}
		command.SetPosition( position );
		return "size:" + size + "\nsequence:" + sequence + "\ncmdId:" + cmd + "\ndata:" + data;
	}

	/// <summary>
	/// コマンドIDを抜いたコマンドデータを返す
	/// </summary>
	/// <returns>The datab ytes.</returns>
	public byte[] ToDataBytes() {
		// Returns only the payload after the 8-byte header and leaves the position as it was.
		int position = GetPosition();
		
		SetPosition(0);
		
		int size = ReadShort();
		int sequence = ReadInt();
		int cmd = ReadShort();
		byte[] data = Read( bytes_.Remaining() );
		SetPosition( position );

		return data;
	}
	
	/// <summary>
	/// 残っているポジションのデータを返してしまう
	/// ※ポジションは動く
	/// </summary>
	/// <returns>The remaining bytes.</returns>
	public byte[] ReadRemainingBytes(){
		// Unlike ToDataBytes, this reads from the current position and leaves the position at the
		// limit.
		byte[] data = Read( bytes_.Remaining() );
		return data;
	}

	/////////////////////////////////
	public void Mark(){
		this.bytes_.Mark ();
	}
	
	public void Reset(){
		this.bytes_.Reset ();
	}
}
}
