/*
 * Splits a TCP byte stream into packets that each start with a 4-byte size, and sends queued
 * commands grouped into packets; both happen on repeated Handle calls. Connect must run first: it
 * opens an IPv4 stream socket and then sets it to non-blocking. On each Handle, the available
 * bytes are added to read_byte_buffer_. Every complete packet is cut off, and a partial tail is
 * kept for the next call. Then send_buffer_ is flushed. byte_buffer_ is shared scratch space, used
 * both for socket reads and for moving leftover bytes to the front.
 */
using System;
using System.Net.Sockets;
using kairo.unity.util;

namespace network.socket{    
	public class SocketTCPClient : ASocketBase
	{	
		/// <summary>
		/// socket
		/// </summary>
		private Socket socket_;
		
		/// <summary>
		/// 受信バッファ
		/// </summary>
		protected byte[] byte_buffer_;
		
		/// <summary>
		/// 受信バッファ
		/// </summary>
		protected ByteBuffer read_byte_buffer_;
		
		public SocketTCPClient()
		{
			// Both buffers have the same capacity, so a leftover tail of read_byte_buffer_ always
			// fits in byte_buffer_ when it is moved.
			byte_buffer_ = new byte[1404928];
			read_byte_buffer_ = ByteBuffer.Allocate(1404928);
		}
		
		public override void Connect(string ipOrHost , int port)
		{
			socket_ = new Socket(AddressFamily.InterNetwork , SocketType.Stream , ProtocolType.Tcp);
			// Non-blocking from after Connect on, so Receive throws instead of waiting and the two
			// timeouts set below have no effect on it.
			socket_.ReceiveTimeout = TIMEOUT_MILLSECOND;
			socket_.SendTimeout = TIMEOUT_MILLSECOND;
			socket_.Connect(ipOrHost , port);
			socket_.Blocking = false;
			// The state changes only after Connect returns, so a failed connect leaves the
			// previous state in place.
			ChangeState(STATE_CONNECTED);
		}
		
		public override string GetLocalEndPoint()
		{
			if(socket_ != null && State == STATE_CONNECTED)
			{
				// Concatenating with an empty string turns the endpoint into its text form,
				// address and port.
				return "" + socket_.LocalEndPoint;						
			}	
			else
			{				
				return "未接続";			
			}			
		}
		
		public override void Close()
		{					
			if(socket_ != null)
			{		
				socket_.Close();				
			}				
			// Once socket_ is null, Handle, Read and Write all return early until Connect is
			// called again.
			socket_ = null;
			ChangeState(STATE_CLOSE);
		}		
		
		public override void Handle()
		{			
			// Pre-processing runs even after Close, because it comes before the null check.
			HandlePreProcessing();
			
			if(socket_ == null) return;
			
			if(socket_.Available != 0)
			{
				Read();
			}
			
			Write();		
		}

		protected override void Read() 
		{			
			if(socket_ == null) return;

			// Counts the bytes reported available on entry into the received-data total.
			AddReceiveDataSize(socket_.Available);

			try
			{
				int read_size = 0;
				do 
				{
					// Each chunk is capped by the available bytes, by the scratch length and by
					// the free space left; for example, position 1404000 with 2000 bytes available
					// gives 928.
					int max_read_size = socket_.Available;
					if(max_read_size > byte_buffer_.Length) max_read_size = byte_buffer_.Length;
					if(read_byte_buffer_.Position() + max_read_size > read_byte_buffer_.Capacity()) 
					{
						max_read_size = read_byte_buffer_.Capacity() - read_byte_buffer_.Position();
					}
					// The buffer is full, so the unread bytes stay in the socket for a later
					// Handle.
					if(max_read_size <= 0)
					{
						break;
					}

					read_size = socket_.Receive(byte_buffer_ , max_read_size , SocketFlags.None);

					read_byte_buffer_.Put(byte_buffer_ , 0 , read_size);				
				} while(socket_.Available > 0 && read_byte_buffer_.Position() < read_byte_buffer_.Capacity());											

				// Parsing runs even when the loop stopped early, so freed space lets the next call
				// read more.
				Read(read_byte_buffer_);					
			}
			catch(Exception e)
			{
				Log.Error("予期せぬエラー" , null);
				Log.Error(e);
				// The exception is rethrown after logging, so the failure reaches the caller of
				// Handle.
				throw e;
			}
		}
		
		protected void Read(ByteBuffer read_buffer)
		{			
			// Fewer than 4 bytes cannot hold the size prefix yet, so wait for more data.
			if(read_buffer.Position() < 4) return;

			// Flip switches to read mode: the limit becomes the number of bytes held and the
			// position becomes 0.
			read_buffer.Flip();
			while(read_buffer.Limit() >= 4) 
			{
				read_buffer.Position(0);
				// The prefix counts the whole packet, including itself. For example, with 10 bytes
				// held and a prefix of 6, a 6-byte packet is cut and 4 bytes remain.
				int read_size = ByteBufferUtil.readInt(read_buffer);				
				// A size below 4 cannot be valid, so everything buffered is discarded.
				if(read_size < 4)
				{
					Log.Error("不正なパケットサイズ " + read_size , null);
					read_buffer.Clear();
					return;
				}
				// The packet is incomplete; it stays in the buffer until more data arrives.
				if(read_size > read_buffer.Limit())
				{					
					break;
				}
				byte[] byte_array = new byte[read_size];				
				read_buffer.Position(0);				
				read_buffer.Get(byte_array , 0, read_size);
				Packet packet = new Packet(byte_array);
				receive_packet_.AddElement(packet);

				// The remaining bytes are copied to the front through byte_buffer_, so the next
				// packet again starts at position 0, and the buffer is flipped for the next loop
				// pass.
				int otherSize = read_buffer.Remaining();
				if(otherSize > 0)
				{
					read_buffer.Get(byte_buffer_ , 0, otherSize);
					read_buffer.Clear();
					read_buffer.Put(byte_buffer_ , 0 , otherSize);					
					read_buffer.Flip();
				}
				else
				{
					// Exactly one packet's worth of bytes was consumed, so clearing restores an
					// empty buffer in write mode.
					read_buffer.Clear();
					return;
				}			
			}
			// Returns to write mode and keeps the unconsumed bytes: the position moves to the end
			// of the data and the limit to the capacity, so the next Put appends.
			read_buffer.Position(read_buffer.Limit());
			read_buffer.Limit(read_buffer.Capacity());
		}

		protected override void Write()
		{
			if(socket_ == null) return;
			
			// Nothing has been queued since the last send.
			if(send_buffer_.IsUpdated() == false) return;
								
			Packet packet = null;
			Command before_command = null;

			// A reliable command joins the current packet only if it has the same Sequence as the
			// one before it and AddCommand accepts it. Otherwise is_set stays false, the packet is
			// sent, and a new packet is started with this command.
			for(int count = 0 ; count < send_buffer_.reliable_buffer_.Size() ; count ++)
			{
				bool is_set = false;
				Command command = send_buffer_.reliable_buffer_.ElementAt(count);

				if(packet == null)
				{
					// The first command opens a packet; is_set is true, so nothing is sent yet.
					packet = send_buffer_.MakeRUDPPacket(command);
					is_set = true;
				}
				else if(before_command.Sequence == command.Sequence)
				{
					is_set = packet.AddCommand(command);
				}

				if(is_set == false)
				{					
					// Send takes Size bytes from the start of the backing array.
					packet.Bytes.Position(0);
					socket_.Send(packet.Bytes.Array() , packet.Size , SocketFlags.None);	
					AddSendDataSize(packet.Size);
					
					packet = send_buffer_.MakeRUDPPacket(command);
				}			

				before_command = command;
			}			

			// Unreliable commands keep filling the packet left by the reliable loop, without
			// checking Sequence; a new packet starts only when AddCommand refuses.
			for(int count = 0 ; count < send_buffer_.unreliable_buffer_.Size() ; count ++)
			{
				bool is_set = false;
				Command command = send_buffer_.unreliable_buffer_.ElementAt(count);

				if(packet == null)
				{
					packet = send_buffer_.MakeRUDPPacket(command);
					is_set = true;
				}
				else
				{
					is_set = packet.AddCommand(command);
				}

				if(is_set == false)
				{					
					packet.Bytes.Position(0);
					socket_.Send(packet.Bytes.Array() , packet.Size , SocketFlags.None);	
					AddSendDataSize(packet.Size);
					
					packet = send_buffer_.MakeRUDPPacket(command);
				}				
			}

			// Sends the last packet, which may be only partly filled.
			if(packet != null)
			{
				packet.Bytes.Position(0);
				socket_.Send(packet.Bytes.Array() , packet.Size, SocketFlags.None);				
				AddSendDataSize(packet.Size);
			}			
			// Both queues are emptied only after all packets have been sent.
			send_buffer_.reliable_buffer_.RemoveAllElements();
			send_buffer_.unreliable_buffer_.RemoveAllElements();
			send_buffer_.SendFinish();	
		}		
	}
}
