/*
 * Base for socket implementations. It holds the connection state, a queue of received packets and
 * the RUDPManager to send from, and keeps byte and packet counters for traffic. Handle runs one
 * cycle: it rolls the per-second counters over, then calls the subclass's Read and then Write.
 * Subclasses add arrivals to receive_packet_ and report sizes through AddReceiveDataSize and
 * AddSendDataSize. Callers drain arrivals with GetReceivePacket.
 */
using java.util;
using java.lang;

namespace network.socket
{
public abstract class ASocketBase {

	public const int STATE_CLOSE           = 0;
	public const int STATE_CONNECTED       = 1;
	public const int TIMEOUT_MILLSECOND    = 1000;

	private int   state_ = ASocketBase.STATE_CLOSE;

	protected Vector<Packet>  receive_packet_;

	/// <summary>
	/// Set by RequestSend. The base class only stores it; the subclass's Write decides how it is
	/// sent.
	/// </summary>
	protected RUDPManager  send_buffer_;

	private long  receive_data_size_per_second_;

	private long  receive_data_size_total_;

	private long  send_data_size_per_second_;

	private long  send_data_size_total_;

	private long  receive_packet_per_second_;

	private long  receive_packet_total_;

	private long  send_packet_per_second_;

	private long  send_packet_total_;

	/// <summary>
	/// Start of the current one-second counting window, in milliseconds. 0 means no window has
	/// started yet.
	/// </summary>
	private long  handle_millsecond_;

	public ASocketBase() {
		this.receive_packet_    = new Vector<Packet>();
		ChangeState( STATE_CLOSE );
	}

	public int State { get { return this.state_; } }

	protected void ChangeState( int state ) {
		this.state_ = state;
	}

	public abstract void Connect( string ipOrHost, int port );

	public abstract void Close();

	protected abstract void Read();

	protected abstract void Write();

	public void RequestSend( RUDPManager rudp ) {
		this.send_buffer_    = rudp;
	}

	protected void HandlePreProcessing(){
		if( handle_millsecond_ == 0L ){
			handle_millsecond_ = JSystem.CurrentTimeMillis();
		}
		long currentMillsecond = JSystem.CurrentTimeMillis();
		// Once 1000 ms or more have passed, every per-second counter restarts from zero and the
		// window begins at the current time. Totals are kept. The counters are reset, not
		// averaged, so a reading taken just after a reset can be near zero.
		if( currentMillsecond - handle_millsecond_ >= ASocketBase.TIMEOUT_MILLSECOND ){
			receive_data_size_per_second_ = 0;
			send_data_size_per_second_ = 0;
			receive_packet_per_second_ = 0;
			send_packet_per_second_ = 0;
			handle_millsecond_ = currentMillsecond;
		}
	}
	/// <summary>
	/// 必要な処理の受け取り送信などを行う
	/// </summary>
	public virtual void Handle(){
		// Rollover comes first so that this cycle's reads and writes count toward the new window.
		HandlePreProcessing();
		Read();
		Write();
	}

	/// <summary>
	/// ローカルのエンドポイントを返す
	/// </summary>
	/// <returns>The local endpoint.</returns>
	public virtual string  GetLocalEndPoint(){
		return string.Empty;
	}

	/// <summary>
	/// 受信した全てのパケットを取得する
	/// </summary>
	/// <returns>The receive packet.</returns>
	/// <param name="clear">If set to <c>true</c> clear.</param>
	public Vector<Packet> GetReceivePacket( bool clear = false ){
		// When the queue is empty, a fresh vector is returned instead of the field, so the caller
		// does not hold the live queue in that case. Without clear, the live queue itself is
		// returned and keeps growing as subclasses add to it.
		if( receive_packet_.Size() == 0 ){
			return new Vector<Packet>();
		}
		if( clear ){
			Vector<Packet> cleared = receive_packet_;
			receive_packet_ = new Vector<Packet>();
			return cleared;
		}
		return receive_packet_;
	}

	protected void AddReceiveDataSize( int size ){
		// Each packet is counted with 28 extra bytes, the sum of Packet.IP_HEADER_SIZE and
		// Packet.UDP_HEADER_SIZE. A 100-byte payload adds 128.
		receive_data_size_per_second_ += size + 20 + 8;
		receive_data_size_total_ += size + 20 + 8;
		receive_packet_per_second_ ++;
		receive_packet_total_ ++;
	}

	protected void AddSendDataSize( int size ){
		send_data_size_per_second_ += size + 20 + 8;
		send_data_size_total_ += size + 20 + 8;
		send_packet_per_second_ ++;
		send_packet_total_ ++;
	}

	public long GetReceiveDataSizePerSecond() {
		return this.receive_data_size_per_second_;
	}
	public long GetReceiveDataSizePerTotal(){
		return this.receive_data_size_total_;
	}
	public long GetSendDataSizePerSecond() {
		return this.send_data_size_per_second_;
	}
	public long GetSendDataSizePerTotal() {
		return this.send_data_size_total_;
	}
	public long GetReceivePacketPerSecond() {
		return this.receive_packet_per_second_;
	}
	public long GetReceivePacketPerTotal(){
		return this.receive_packet_total_;
	}
	public long GetSendPacketPerSecond() {
		return this.send_packet_per_second_;
	}
	public long GetSendPacketPerTotal() {
		return this.send_packet_total_;
	}
	public int GetReceivePacketNum(){
		return receive_packet_.Size();
	}
}
}
