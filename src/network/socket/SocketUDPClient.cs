/*
 * Exchanges packets over UDP, one datagram per packet. Receiving runs asynchronously, and the rest
 * runs on Handle calls. Connect resolves the host to its first IPv4 address, fixes the remote
 * endpoint and starts a receive chain: each ReceiveCallback stores one datagram in receive_buffer_
 * and starts the next receive. Handle moves the stored datagrams into receive_packet_, then groups
 * queued commands into packets and sends them with BeginSend. udpState_ carries the client and the
 * endpoint to both callbacks.
 */
using System;
using System.Net;
using System.Net.Sockets;
using kairo.unity.util;
using java.util;
using java.lang;

namespace network.socket{    
	public class SocketUDPClient : ASocketBase
	{	
		/// <summary>
		/// ソケット
		/// </summary>
		private UdpClient udpClient_;
		
		/// <summary>
		/// ソケット状態
		/// </summary>
		private UdpState udpState_;
		
		/// <summary>
		/// 受信バッファ
		/// </summary>
		private Vector<byte[]> receive_buffer_;
		
		public SocketUDPClient(){
			receive_buffer_ = new Vector<byte[]>();
		}
		
		public override void Connect(string ipOrHost , int port){
			udpClient_ = new UdpClient();
			
			//接続先IPアドレス
			IPAddress ipAdd = Array.Find(Dns.GetHostAddresses(ipOrHost), a => a.AddressFamily == AddressFamily.InterNetwork);					
			IPEndPoint endpoint = new IPEndPoint(ipAdd, port);			
						
			// Sets the default remote, so BeginSend needs no endpoint argument.
			udpClient_.Connect(endpoint);
			
			udpState_ = new UdpState();
			udpState_.endpoint_ = endpoint;
			udpState_.client_ = udpClient_;
			
			// The callback runs on a thread-pool thread and adds to receive_buffer_, which Handle
			// reads on the caller's thread; both hold its lock.
			IAsyncResult async = udpClient_.BeginReceive(new AsyncCallback(ReceiveCallback) , udpState_);			
			// Logs whether the receive completed synchronously and which local endpoint was bound.
			Log.Info("_udpClient.ToString() " + async.CompletedSynchronously + " " + udpClient_.Client.LocalEndPoint + " " + async.ToString());
			
			ChangeState(STATE_CONNECTED);
		}
		
		public override string GetLocalEndPoint(){
			if(udpClient_ != null && State == STATE_CONNECTED) {
				return "" + udpClient_.Client.LocalEndPoint;						
			}	
			else {				
				return "未接続";			
			}			
		}
		
		public override void Close(){					
			if(udpClient_ != null) {		
				udpClient_.Close();				
			}				
			// After Close, the pending receive ends with an exception and ReceiveCallback returns
			// without starting another one.
			udpClient_ = null;
			
			ChangeState(STATE_CLOSE);
		}		
		
		public override void Handle(){			
			HandlePreProcessing();
			
			if(udpClient_ == null) return;
			
			// This size check is made outside the lock; Read takes the lock before touching the
			// items.
			if(receive_buffer_.Size() > 0) {
				Read();
			}
			
			Write();		
		}

		protected override void Read() {			
			if(udpClient_ == null) return;
			
			lock (receive_buffer_) {
				// Each datagram becomes exactly one packet; unlike TCP, there is no size-prefix
				// reassembly.
				for (int i = 0 ; i < receive_buffer_.Size();  i++){
					//---ReceiveCallbackで受信したデータを取得---
					byte[] receive_bytes = receive_buffer_.ElementAt(i);
				
					//---受信したデータを書き込む---			
					Packet packet = new Packet(receive_bytes);
					receive_packet_.AddElement(packet);					
				}
				// Clearing happens under the same lock as copying, so a datagram added by the
				// callback cannot be lost in between.
				receive_buffer_.Clear();
			}
		}

		protected override void Write(){			
			if(udpClient_ == null) return;

			if(send_buffer_.IsUpdated() == false) return;
			
			Packet packet = null;
			Command before_command = null;
			
			// Reliable commands are packed regardless of Sequence; only a refusal from AddCommand
			// splits them.
			for(int count = 0 ; count < send_buffer_.reliable_buffer_.Size() ; count ++){
				bool is_set = false;
				Command command = send_buffer_.reliable_buffer_.ElementAt(count);

				if(packet == null)
				{				
					packet = send_buffer_.MakeRUDPPacket(command);
					is_set = true;
				}
				else
				{
					is_set = packet.AddCommand(command);
				}

				if(is_set == false){					
					// Each datagram gets a new array holding exactly Size bytes, read from
					// position 0.
					byte[] write_bytes = new byte[packet.Size];
					packet.Bytes.Position(0);
					packet.Bytes.Get(write_bytes , 0 , write_bytes.Length);
					
					udpClient_.BeginSend(write_bytes , write_bytes.Length , new AsyncCallback(SendCallback) , udpState_);	
					// Counted when the send is queued, not when it completes.
					AddSendDataSize(write_bytes.Length);
					
					packet = send_buffer_.MakeRUDPPacket(command);
				}		

				before_command = command;
			}
			
			// Unreliable commands continue filling the packet left by the reliable loop.
			for(int count = 0 ; count < send_buffer_.unreliable_buffer_.Size() ; count ++){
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

				if(is_set == false){					
					byte[] write_bytes = new byte[packet.Size];
					packet.Bytes.Position(0);
					packet.Bytes.Get(write_bytes , 0 , write_bytes.Length);
					
					udpClient_.BeginSend(write_bytes , write_bytes.Length , new AsyncCallback(SendCallback) , udpState_);	
					AddSendDataSize(write_bytes.Length);
					
					packet = send_buffer_.MakeRUDPPacket(command);
				}				
			}

			// Sends the final, possibly partial, packet.
			if(packet != null)
			{			
				byte[] write_bytes = new byte[packet.Size];
				packet.Bytes.Position(0);
				packet.Bytes.Get(write_bytes , 0 , write_bytes.Length);								

				udpClient_.BeginSend(write_bytes , write_bytes.Length , new AsyncCallback(SendCallback) , udpState_);	
				AddSendDataSize(write_bytes.Length);
			}

			// Only the unreliable queue is emptied here; reliable commands stay in
			// reliable_buffer_ after they are sent.
			send_buffer_.unreliable_buffer_.RemoveAllElements();
			send_buffer_.SendFinish();			
		}
		
		/// <summary>
		/// Runs on a thread-pool thread; a failed send is only logged, not rethrown.
		/// </summary>
		public void SendCallback(IAsyncResult async_result)
		{
			UdpState state = (UdpState)async_result.AsyncState;
			try {
				state.client_.EndSend(async_result);
			} catch (Exception e) {
				Log.Error(e);
			}
		}
		
		public void ReceiveCallback(IAsyncResult async_result)
		{
			UdpState state = (UdpState)async_result.AsyncState;
			UdpClient client = state.client_;
			IPEndPoint endpoint = state.endpoint_;
			
			//---データの終端まで受信したデータを取得---
			byte[] receive_bytes;
			try {
				// The sender's address is written to the local endpoint variable, so
				// udpState_.endpoint_ is left unchanged.
				receive_bytes = client.EndReceive(async_result , ref endpoint);
			} catch (Exception) {
				// Close などで受信待ちが終わった（受信をやめる）
				return;
			}

			// This total is updated on the callback thread.
			AddReceiveDataSize(receive_bytes.Length);
			lock (receive_buffer_) {
				receive_buffer_.AddElement(receive_bytes);
			}
			//---データを受信するための状態に戻す---
			client.BeginReceive(new AsyncCallback(ReceiveCallback) , state);		
		}
		
		public int GetLocalPort(){
			if(udpClient_ == null) return -1;
			
			//---自分が使用しているポート番号を調べる---									
			string[] port = kairo.unity.util.StringUtil.Split("" + udpClient_.Client.LocalEndPoint , ":");			
			return JInteger.ParseInt(port[1]);
		}
		
		/// <summary>
		/// Passed as AsyncState, so both callbacks can reach the client and the endpoint.
		/// </summary>
		private class UdpState {
			public UdpClient client_;
			public IPEndPoint endpoint_;
		}
	}
}
