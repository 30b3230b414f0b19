// Stand-in for the game's server: listens on 127.0.0.1 only, over TCP or UDP, and speaks the wire
// protocol with the project's own Packet, Command and RUDPManager. It accepts a login with a new
// connection id, acknowledges every reliable command, answers a validation request, accepts a logout,
// and on a caller's own call sends SYS_S_ERROR or SYS_S_SYSTEM_RESPONSE. Every command it receives is
// recorded so that a test or a run can read it.
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using network;
using network.socket;

namespace server
{
	public class GameServer
	{
		/// <summary>A received command: its id, and the command with its read position at the payload.</summary>
		public class Received
		{
			public short Id;
			public Command Payload;
		}

		/// <summary>One client: its ack state, and where replies go.</summary>
		private class Peer
		{
			public RUDPManager rudp = new RUDPManager();
			public IPEndPoint endpoint;
			public NetworkStream stream;
		}

		private readonly TcpListener tcp_;
		private readonly UdpClient udp_;
		private readonly List<Received> received_ = new List<Received>();
		private readonly Dictionary<string, Peer> peers_ = new Dictionary<string, Peer>();
		private Peer last_;
		private long nextConnectionId_ = 1001;

		/// <summary>The bound port (the one asked for, or the one given when 0 was asked).</summary>
		public int Port { get; private set; }

		/// <summary>Starts listening on 127.0.0.1:port over UDP (udp true) or TCP; port 0 takes any free port.</summary>
		public GameServer(bool udp, int port)
		{
			if (udp) {
				udp_ = new UdpClient(new IPEndPoint(IPAddress.Loopback, port));
				Port = ((IPEndPoint)udp_.Client.LocalEndPoint).Port;
				Run(UdpLoop);
			} else {
				tcp_ = new TcpListener(IPAddress.Loopback, port);
				tcp_.Start();
				Port = ((IPEndPoint)tcp_.LocalEndpoint).Port;
				Run(AcceptLoop);
			}
		}

		private static void Run(ThreadStart loop)
		{
			Thread thread = new Thread(loop);
			thread.IsBackground = true;
			thread.Start();
		}

		public void Close()
		{
			if (udp_ != null) udp_.Close();
			if (tcp_ != null) tcp_.Stop();
			lock (this) {
				foreach (Peer peer in peers_.Values) {
					if (peer.stream != null) peer.stream.Close();
				}
			}
		}

		/// <summary>A copy of the commands received so far, in order.</summary>
		public List<Received> GetReceived()
		{
			lock (this) { return new List<Received>(received_); }
		}

		/// <summary>Sends SYS_S_ERROR with the code to the last client heard from.</summary>
		public void SendError(int code)
		{
			Command command = Command.MakeCommand(NetCommand.SYS_S_ERROR);
			command.AddInt(code);
			command.Commit();
			lock (this) { Send(last_, new List<Command> { command }); }
		}

		/// <summary>Sends SYS_S_SYSTEM_RESPONSE with the text to the last client heard from.</summary>
		public void SendSystemResponse(string text)
		{
			Command command = Command.MakeCommand(NetCommand.SYS_S_SYSTEM_RESPONSE);
			command.AddString(text);
			command.Commit();
			lock (this) { Send(last_, new List<Command> { command }); }
		}

		private void UdpLoop()
		{
			try {
				while (true) {
					IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
					byte[] data = udp_.Receive(ref from);
					Receive(from.ToString(), from, null, data);
				}
			} catch (System.Exception) {
				// closed
			}
		}

		private void AcceptLoop()
		{
			try {
				while (true) {
					TcpClient client = tcp_.AcceptTcpClient();
					Run(delegate () { TcpLoop(client); });
				}
			} catch (System.Exception) {
				// closed
			}
		}

		/// <summary>Reads size-framed packets (the 4-byte size counts itself) from one TCP client.</summary>
		private void TcpLoop(TcpClient client)
		{
			NetworkStream stream = client.GetStream();
			string key = client.Client.RemoteEndPoint.ToString();
			try {
				while (true) {
					byte[] head = ReadFully(stream, 4);
					int size = (head[0] << 24) | (head[1] << 16) | (head[2] << 8) | head[3];
					byte[] data = new byte[size];
					head.CopyTo(data, 0);
					ReadFully(stream, size - 4).CopyTo(data, 4);
					Receive(key, null, stream, data);
				}
			} catch (System.Exception) {
				client.Close();
			}
		}

		private static byte[] ReadFully(NetworkStream stream, int size)
		{
			byte[] data = new byte[size];
			int read = 0;
			while (read < size) {
				int n = stream.Read(data, read, size - read);
				if (n <= 0) throw new EndOfStreamException();
				read += n;
			}
			return data;
		}

		/// <summary>Records the packet's commands, answers the system requests, and acknowledges reliable commands.</summary>
		private void Receive(string key, IPEndPoint endpoint, NetworkStream stream, byte[] data)
		{
			lock (this) {
				Peer peer;
				if (!peers_.TryGetValue(key, out peer)) {
					peer = new Peer() { endpoint = endpoint, stream = stream };
					peers_[key] = peer;
				}
				last_ = peer;

				Packet packet = new Packet(data);
				peer.rudp.Update(packet);
				List<Command> replies = new List<Command>();
				bool reliable = false;
				foreach (Command command in packet.GetCommandList()) {
					command.BeginRead();
					short id = command.ReadCommandId();
					received_.Add(new Received() { Id = id, Payload = command });
					if (!command.Reliable) continue;
					reliable = true;
					// A resent command (older than its packet and already received) is only acknowledged again.
					if (command.Sequence != packet.Sequence && peer.rudp.IsAlreadyReceive(command.Sequence)) continue;
					Command reply = null;
					if (id == NetCommand.SYS_H_REQUEST_LOGIN) {
						reply = Command.MakeCommand(NetCommand.SYS_S_ACCEPT_LOGIN);
						reply.AddLong(nextConnectionId_++);
						reply.Commit();
					} else if (id == NetCommand.SYS_H_REQUEST_LOGOUT) {
						reply = Command.MakeCommand(NetCommand.SYS_S_ACCEPT_LOGOUT);
					} else if (id == NetCommand.SYS_C_REQUEST_VALIDATION) {
						reply = Command.MakeCommand(NetCommand.SYS_C_ACCEPT_VALIDATION);
					}
					if (reply != null) replies.Add(reply);
				}
				if (reliable && replies.Count == 0) {
					replies.Add(Command.MakeCommand(NetCommand.SYS_C_ACK));
				}
				if (replies.Count > 0) Send(peer, replies);
			}
		}

		/// <summary>Sends the commands, unreliable, in one packet whose ack and bitfield cover what the peer sent.</summary>
		private void Send(Peer peer, List<Command> commands)
		{
			Packet packet = peer.rudp.MakeRUDPPacket(commands[0]);
			for (int i = 1; i < commands.Count; i++) {
				packet.AddCommand(commands[i]);
			}
			byte[] bytes = new byte[packet.Size];
			packet.Bytes.Position(0);
			packet.Bytes.Get(bytes, 0, bytes.Length);
			if (peer.stream != null) {
				peer.stream.Write(bytes, 0, bytes.Length);
			} else {
				udp_.Send(bytes, bytes.Length, peer.endpoint);
			}
		}
	}
}
