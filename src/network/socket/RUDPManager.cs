/*
 * Tracks both directions of a reliable-over-UDP exchange. It numbers outgoing packets, queues
 * commands to send, and records which incoming sequences have arrived as a latest sequence plus a
 * 32-bit window. Update processes each received packet, dropping duplicates and removing reliable
 * commands the peer has acknowledged. MakeRUDPPacket stamps commands and attaches the current ack
 * state to each outgoing packet.
 */
using System;
using System.Net.Sockets;
using java.util;

namespace network.socket
{
public class RUDPManager {
	/// <summary>
	/// シーケンス番号
	/// </summary>
	private int sequence_ = 0;
	
	/// <summary>
	/// アクナリッジ番号
	/// </summary>
	private int ack_  = 0;
	/// <summary>
	/// ACK BITFIELD
	/// </summary>
	private int ack_bitfield_ = 0;
	
	
	/// <summary>
	/// Ack number reported by the peer in the newest packet accepted by UpdateAckBitfield.
	/// </summary>
	private int client_ack_ = 0;
	/// <summary>
	/// クライアントから送信されてきたACK_BITFIELD
	/// </summary>
	private int client_ack_bitfield_ = 0;
	
	/// <summary>
	/// 信頼性のあるコマンドキュー
	/// </summary>
	public Vector<Command> reliable_buffer_;
	
	/// <summary>
	/// 信頼性のないコマンドキュー
	/// </summary>
	public Vector<Command> unreliable_buffer_;
	
	/// <summary>
	/// Set when a command is queued and cleared only by SendFinish.
	/// </summary>
	private bool updated_ = false;

	private static bool DEBUG_LOG = false;
	
	public RUDPManager() {
		reliable_buffer_   = new Vector<Command>();
		unreliable_buffer_ = new Vector<Command>();
	}
	
	/// <summary>
	/// 信頼性のあるコマンドを追加する
	/// </summary>
	/// <param name="command">Command.</param>
	public void AddReliableCommand( Command command ) {
		command.SetReliable( true );
		reliable_buffer_.AddElement( command );
		updated_ = true;
	}
	
	/// <summary>
	/// 信頼性のないコマンドを追加する
	/// </summary>
	/// <param name="command">Command.</param>
	public void AddUnReliableCommand( Command command ) {
		command.SetReliable( false );
		unreliable_buffer_.AddElement( command );
		updated_ = true;
	}
	
	/// <summary>
	/// 受信パケットから、コマンドキューを更新
	/// </summary>
	public bool Update( Packet packet ){
		if( IsAlreadyReceive( packet.Sequence ) ){
			return false;
		}

		// Walks backwards so that removing an element does not shift the ones still to be visited.
		// Commands with sequence -1 have not been sent yet and cannot be acknowledged.
		for (int i = reliable_buffer_.Size() - 1; i >= 0; i--) {
			Command command = reliable_buffer_.ElementAt(i);
			if( command.Sequence == -1 ){
				continue;
			}
			int bitIndex = packet.Ack - command.Sequence;
			if( bitIndex >= Packet.BIT_FIELD_LENGTH ){
				UpdateAckBitfield( packet );
				throw new Exception ( "ACKのビット数オーバー:" + command.Sequence + " " + reliable_buffer_.Size() + " " + packet.Sequence + " " + packet.Ack + " " + bitIndex);
			}

			if( command.Sequence > packet.Ack ){
				continue;
			}

			//受信したパケットの更新をして、ビットフィールドの値が1だったら
			if( (packet.AckBitfield & (1 << bitIndex)) != 0 ) {
				// Example: Ack 10 and a command with sequence 8 give bit 2. If that bit is set in
				// the peer's bitfield, the command is acknowledged and dropped.
				reliable_buffer_.RemoveElementAt( i );
				bitIndex = packet.Ack - command.Sequence;
				if( bitIndex >= 0 && bitIndex < Packet.BIT_FIELD_LENGTH ){
					ack_bitfield_ |= (1 << bitIndex);
				}
			}
		}

		return UpdateAckBitfield( packet );
	}
	
	public bool IsAlreadyReceive( int sequence ){
		// Bit i of ack_bitfield_ stands for sequence ack_ - i. Example: ack_ 10 and sequence 7
		// test bit 3.
		int bitIndex = ack_ - sequence;
		
		if( bitIndex >= 0 && bitIndex < Packet.BIT_FIELD_LENGTH && (ack_bitfield_ & (1 << bitIndex)) != 0) {
			return true;
		}
		return false;
	}

	public bool UpdateAckBitfield( Packet packet ){
		if (ack_ < packet.Sequence) {
			//シーケンス番号とACKの差分
			int diff = packet.Sequence - ack_;
			//ACKビットフィールド更新
			ack_bitfield_ = diff < Packet.BIT_FIELD_LENGTH ? ack_bitfield_ << diff : 0;
			// The diff check matters because C# masks shift counts to 5 bits, so shifting by 32 or
			// more would not clear the window. Example: ack_ 10 with bitfield 1 and new sequence
			// 12 shifts to 100, then setting bit 0 for sequence 12 gives 101.
			ack_bitfield_ |= 1;
			//ACKの更新
			ack_ = packet.Sequence;
			//クライアントのACKの更新
			client_ack_ = packet.Ack;
			//クライアントのACK_BITFIELDの更新
			client_ack_bitfield_ = packet.AckBitfield;
			return true;
		}
		// Older or equal sequences only set their bit. A sequence more than 31 behind returns
		// false.
		return UpdateAckBitfield( packet.Sequence );
	}

	public bool UpdateAckBitfield( int sequence ){
		int bitIndex = ack_ - sequence;
		if (bitIndex >= 0 && bitIndex < Packet.BIT_FIELD_LENGTH) {
			ack_bitfield_ |= (1 << bitIndex);
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// RUDPに基づいたパケットを作る
	/// </summary>
	/// <returns>The rUDP packet.</returns>
	/// <param name="command">Command.</param>
	public Packet MakeRUDPPacket( Command command ){
		int sequenceId = MakeSequenceId();
		// A reliable command is stamped with this packet's sequence the first time it is sent. On
		// a resend it keeps its first sequence, and once that is 32 or more behind it no longer
		// fits the window, so an exception is thrown.
		if( command.Reliable ){
			if( command.Sequence == -1 ){
				command.WriteSequence( sequenceId );
			}else{
				if( (sequenceId - command.Sequence) >= Packet.BIT_FIELD_LENGTH ){
					Command.PrintCommand( command );
					if( cfg.MyConfig.DEBUG )
						throw new Exception ( "エラー：シーケンス番号がバッファ量をオーバー" );
					else
						throw new Exception ( "エラーが発生しました: -1" );
				}
			}
		}
		
		Packet packet = Packet.MakeRUDPPacket(sequenceId, ack_, ack_bitfield_, new Command[] { command } );
		
		return packet;
	}
	
	/// <summary>
	/// シーケンスID設定
	/// </summary>
	private int MakeSequenceId() {
		// Runs from 1 up to Int32.MaxValue - 1 and then wraps to 0, so the addition never
		// overflows.
		sequence_ = (sequence_ + 1) % (Int32.MaxValue);
		return sequence_;
	}
	
	/// <summary>
	/// 送信終了
	/// </summary>
	public void SendFinish() {
		updated_ = false;
	}
	
	public bool IsUpdated() {
		return updated_;
	}
}
}
