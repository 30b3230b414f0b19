/*
 * Runs the NetController against a local GameServer over TCP or UDP. It checks the login payload,
 * logout on stop and restart, reliable delivery and acknowledgement, suspend and resume, server
 * errors, the system-response history, silence timeouts and traffic counters. The constructor
 * installs a minimal application and a friend id so that login carries known values, and Dispose
 * stops the controller, closes the server and clears forms. Tests drive the controller by calling
 * Update or Handle themselves, then poll the list of commands the server received.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using form;
using network;
using network.socket;
using server;
using Xunit;

namespace Game.Tests
{
	[Collection("app")]
	public class NetworkTests : IDisposable
	{
		/// <summary>
		/// Lifecycle hooks do nothing. GetFormManager hands the network code the shared
		/// FormManager, so any dialog it opens can be inspected by the tests.
		/// </summary>
		private class NetApp : kairo.unity.ui.IApplication
		{
			protected override void OnUpdate() { }
			protected override void OnDraw() { }
			protected override void OnResume() { }
			protected override void OnSuspend() { }
			protected override void OnDestroy() { }
			public override kairo.unity.form.FormManagerBase GetFormManager() { return FormManager.GetInstance(); }
		}

		private readonly NetController net_ = NetController.GetInstance();
		private GameServer server_;

		public NetworkTests()
		{
			// The package name and friend id set here are the values the login test reads back
			// from the login payload.
			kairo.unity.ui.IApplication.Init(new NetApp() { packageName_ = "jp.example.town" });
			system.friend.MyFriend.GetInstance().myFriendId_ = 123456789012L;
		}

		public void Dispose()
		{
			net_.Stop();
			if (server_ != null) server_.Close();
			FormManager.GetInstance().RemoveAllForms();
		}

		/// <summary>
		/// Port 0 lets the OS pick a free port, which server_.Port then reports. Tests read the
		/// login from the server and expect an active connection right after this returns, so the
		/// start calls finish the login exchange first.
		/// </summary>
		private void Start(bool udp, string host = "127.0.0.1")
		{
			server_ = new GameServer(udp, 0);
			if (udp) net_.StartUDP(host, server_.Port, "pw");
			else net_.StartTCP(host, server_.Port, "pw");
		}

		/// <summary>
		/// Ids of every command the server has received, in arrival order.
		/// </summary>
		private short[] Ids() { return server_.GetReceived().Select(r => r.Id).ToArray(); }

		/// <summary>Runs Update until the condition holds (at most 2 s).</summary>
		private void UpdateUntil(Func<bool> done)
		{
			for (int i = 0; i < 200 && !done(); i++) {
				net_.Update();
				Thread.Sleep(10);
			}
			Assert.True(done());
		}

		[Theory]
		[InlineData(false, "127.0.0.1")]
		[InlineData(true, "127.0.0.1")]
		[InlineData(true, "localhost")]
		public void Start_logs_in_with_the_login_fields_in_order(bool udp, string host)
		{
			Start(udp, host);

			Assert.True(net_.IsConnectionActive());
			// The local server hands out 1001 to the first login. The stop test shows the next
			// login gets 1002.
			Assert.Equal(1001, net_.GetConnectionId());
			Assert.Equal(udp, net_.IsConnectedUDP());
			GameServer.Received login = server_.GetReceived()[0];
			Assert.Equal(NetCommand.SYS_H_REQUEST_LOGIN, login.Id);
			// Login payload order: friend id, package name, a false flag, country of the default
			// locale, password, then the short 101, with nothing left over.
			Command c = login.Payload;
			Assert.Equal(123456789012L, c.ReadLong());
			Assert.Equal("jp.example.town", c.ReadString());
			Assert.False(c.ReadBoolean());
			Assert.Equal(java.util.JLocale.GetDefault().GetCountry(), c.ReadString());
			Assert.Equal("pw", c.ReadString());
			Assert.Equal(101, c.ReadShort());
			Assert.Equal(0, c.Available());
		}

		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void Start_again_logs_the_earlier_connection_out_first(bool udp)
		{
			Start(true);
			// server_ is about to point at the second server, which Dispose closes, so the first
			// one is closed here.
			GameServer first = server_;
			try {
				Start(udp);
				Assert.Equal(NetCommand.SYS_H_REQUEST_LOGOUT, first.GetReceived().Last().Id);
				Assert.Equal(udp, net_.IsConnectedUDP());
				Assert.Equal(NetCommand.SYS_H_REQUEST_LOGIN, server_.GetReceived()[0].Id);
			} finally {
				first.Close();
			}
		}

		[Fact]
		public void Udp_keeps_every_datagram_that_arrives_while_it_reads()
		{
			UdpClient peer = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
			SocketUDPClient socket = new SocketUDPClient();
			socket.Connect("127.0.0.1", ((IPEndPoint)peer.Client.LocalEndPoint).Port);
			socket.RequestSend(new RUDPManager());
			IPEndPoint to = new IPEndPoint(IPAddress.Loopback, socket.GetLocalPort());
			// Sending 20000 datagrams from another thread makes packets arrive while the main
			// thread is inside Handle.
			Thread sender = new Thread(() => { for (int i = 0; i < 20000; i++) peer.Send(new byte[16], 16, to); });
			sender.Start();
			long read = 0;
			// Reading goes on while the sender runs or while reads lag behind the socket's own
			// receive count, capped at 300 rounds.
			for (int i = 0; i < 300 && (sender.IsAlive || read < socket.GetReceivePacketPerTotal()); i++) {
				for (int j = 0; j < 1000; j++) {
					socket.Handle();
					read += socket.GetReceivePacket(true).Size();
				}
				Thread.Sleep(10);
			}
			socket.Close();
			peer.Close();
			Assert.Equal(socket.GetReceivePacketPerTotal(), read);
		}

		[Fact]
		public void ReadyInputText_twice_suspends_once()
		{
			Start(true);
			net_.ReadyInputText();
			net_.ReadyInputText();
			try {
				for (int i = 0; i < 200 && !net_.Suspend; i++) Thread.Sleep(10);
				// The extra wait gives a second suspend time to arrive, so the single-count check
				// is meaningful.
				Thread.Sleep(300);
				Assert.True(net_.Suspend);
				Assert.Single(Ids(), i => i == NetCommand.H_SUSPEND);
			} finally {
				net_.ConnectRequestResume();
			}
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void SendCommandSequence_returns_once_acknowledged(bool udp)
		{
			Start(udp);
			Command command = Command.MakeCommand(NetCommand.H_UPDATE_STATE);
			command.AddInt(7);
			// Commit runs before sending, so the server can read the int 7 back.
			command.Commit();

			net_.SendCommandSequence(command);

			// The call returns only after the command has left the reliable buffer, that is, after
			// its acknowledgement.
			Assert.False(net_.rudp_.reliable_buffer_.Contains(command));
			GameServer.Received got = server_.GetReceived().Single(r => r.Id == NetCommand.H_UPDATE_STATE);
			Assert.Equal(7, got.Payload.ReadInt());
		}

		[Fact]
		public void Udp_reliable_command_is_resent_until_an_ack_covers_it()
		{
			Start(true);
			Command command = Command.MakeCommand(NetCommand.H_UPDATE_STATE);
			net_.SendCommandReliable(command);
			net_.Handle();
			// The ACK goes out in a second packet. Nothing has been received yet, so the
			// unacknowledged reliable command travels in that packet as well.
			net_.SendCommand(Command.MakeCommand(NetCommand.SYS_C_ACK));
			net_.Handle();

			// No receive pass yet: the command is still queued and went out in both packets.
			Assert.True(net_.rudp_.reliable_buffer_.Contains(command));
			for (int i = 0; i < 200 && Ids().Count(id => id == NetCommand.H_UPDATE_STATE) < 2; i++) Thread.Sleep(10);
			var sent = server_.GetReceived().Where(r => r.Id == NetCommand.H_UPDATE_STATE).ToList();
			Assert.Equal(2, sent.Count);
			// A resend keeps the sequence number the command first took.
			Assert.Equal(sent[0].Payload.Sequence, sent[1].Payload.Sequence);

			UpdateUntil(() => !net_.rudp_.reliable_buffer_.Contains(command));
		}

		[Fact]
		public void Suspend_then_resume_reach_the_server()
		{
			Start(true);

			Assert.True(net_.ConnectRequestSuspend());
			Assert.True(net_.Suspend);
			net_.ConnectRequestResume();
			Assert.False(net_.Suspend);

			// Filtering leaves only suspend and resume, which must arrive in that order.
			short[] ids = Ids().Where(i => i == NetCommand.H_SUSPEND || i == NetCommand.H_RESUME).ToArray();
			Assert.Equal(new[] { NetCommand.H_SUSPEND, NetCommand.H_RESUME }, ids);
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void Server_error_during_Update_stops_the_client(bool udp)
		{
			Start(udp);

			// The controller reports this error as id 117 with the matching message.
			server_.SendError(NetCommand.ERROR_S_MAINTENANCE);
			UpdateUntil(() => net_.IsError());

			Assert.False(net_.IsConnectionActive());
			Assert.Equal(117, net_.GetErrorId());
			Assert.Equal(NetCommand.GetErrorMessage(117), net_.GetException().Message);
			Assert.Contains(NetCommand.SYS_H_REQUEST_LOGOUT, Ids());
			Assert.IsType<SubForm>(FormManager.GetInstance().GetCurrentForm());
			// The error dialog's text is recorded only once the manager draws.
			FormManager.GetInstance().OnDraw();
			Assert.Contains(kairo.unity.ui.Canvas.GetInstance().GetGraphics().Texts(), t => t.StartsWith(NetCommand.GetErrorMessage(117)));
		}

		[Fact]
		public void System_responses_keep_the_newest_ten_newest_first()
		{
			Start(false);

			for (int i = 1; i <= 11; i++) server_.SendSystemResponse("news" + i);
			// Waiting for news11 at the front ensures all eleven responses were processed.
			UpdateUntil(() => net_.GetSystemResponseText().Size() > 0 && net_.GetSystemResponseText().ElementAt(0) == "news11");

			Assert.Equal(10, net_.GetSystemResponseText().Size());
			// The list is newest first and capped at ten, so news1 is dropped and news2 is last.
			Assert.Equal("news2", net_.GetSystemResponseText().ElementAt(9));
			Assert.True(net_.IsConnectionActive());
		}

		[Fact]
		public void Silence_sends_one_validation_after_4s_and_stops_after_10s()
		{
			Start(true);
			// The private time of the last receive is set by reflection to simulate silence
			// without waiting.
			FieldInfo last = typeof(ANetworkClient).GetField("lastReceivedMillsecond_", BindingFlags.NonPublic | BindingFlags.Instance);
			long now = java.lang.JSystem.CurrentTimeMillis();

			// At 4.9 s of silence no validation request goes out. At 5.1 s exactly one does, even
			// after two Updates.
			last.SetValue(net_, now - 4900);
			net_.Update();
			net_.Update();
			Assert.DoesNotContain(NetCommand.SYS_C_REQUEST_VALIDATION, Ids());

			last.SetValue(net_, now - 5100);
			net_.Update();
			net_.Update();
			UpdateUntil(() => Ids().Contains(NetCommand.SYS_C_REQUEST_VALIDATION));
			Assert.Single(Ids().Where(i => i == NetCommand.SYS_C_REQUEST_VALIDATION));
			// The server's answer acknowledges the request and counts as traffic again.
			UpdateUntil(() => net_.rudp_.reliable_buffer_.Size() == 0);
			Assert.True(net_.IsConnectionActive());

			// At 11.1 s of silence a single Update ends the connection and logs out.
			last.SetValue(net_, java.lang.JSystem.CurrentTimeMillis() - 11100);
			net_.Update();
			Assert.False(net_.IsConnectionActive());
			Assert.Contains(NetCommand.SYS_H_REQUEST_LOGOUT, Ids());
		}

		[Fact]
		public void Stop_logs_out_and_a_new_start_logs_in_again_with_fresh_counts()
		{
			Start(false);
			// Login: one packet each way; every size counts 28 bytes of IP and UDP headers.
			int login = 16 + 8 + 8 + 4 + "jp.example.town".Length + 1 + 4 + java.util.JLocale.GetDefault().GetCountry().Length + 4 + 2 + 2;
			Assert.Equal(1, net_.GetSendPacketPerTotal());
			Assert.Equal(1, net_.GetReceivePacketPerTotal());
			Assert.Equal(login + 28, net_.GetSendDataSizeTotalTCP());
			// The reply is packet header 16, command header 8 and 8 bytes of payload, plus the 28
			// counted bytes.
			Assert.Equal(16 + 8 + 8 + 28, net_.GetReceiveDataSizeTotalTCP());

			net_.Stop();
			Assert.False(net_.IsConnectionActive());
			Assert.Equal(-1, net_.GetConnectionId());
			Assert.Equal(NetCommand.SYS_H_REQUEST_LOGOUT, Ids().Last());
			// Stop clears the counters, so the next login counts again from 1.
			Assert.Equal(0, net_.GetSendPacketPerTotal());

			net_.StartTCP("127.0.0.1", server_.Port, "pw");
			Assert.True(net_.IsConnectionActive());
			Assert.Equal(1002, net_.GetConnectionId());
			Assert.Equal(1, net_.GetSendPacketPerTotal());
		}

		[Fact]
		public void ChatMessage_Update_counts_frames()
		{
			// The null first argument is enough for Update, which only advances frame_ here.
			ChatMessage message = new ChatMessage(null, "hi", 1, 2);
			message.Update();
			message.Update();
			Assert.Equal(2, message.frame_);
		}
	}
}
