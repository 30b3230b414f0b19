/*
 * Pins down the byte format at several layers. Commands have an 8-byte big-endian header (size,
 * sequence, id), and packets have a 16-byte header followed by whole commands. RUDPManager assigns
 * sequences, keeps unacknowledged reliable commands, and maintains a 32-wide window of received
 * sequences. ByteBufferUtil handles primitives and length-prefixed strings. WireTests use no
 * shared state. WireAppTests runs in the "app" collection because a failed read writes a dump into
 * the shared AppData save strings.
 */
using System;
using System.Linq;
using network.socket;
using Xunit;

namespace Game.Tests
{
	public class WireTests
	{
		// Each MakeCommand form, then a payload of every Add* kind and Commit.
		[Theory]
		[InlineData(0)]
		[InlineData(1)]
		[InlineData(2)]
		[InlineData(3)]
		[InlineData(4)]
		public void MakeCommandAddCommitReadsBack(int form)
		{
			Command c;
			int head = 0;
			// head counts the extra bytes each MakeCommand form puts after the header: two ints 8,
			// two shorts 4, two longs 16.
			switch (form) {
				case 0:
					c = Command.MakeCommand((short)9, 7L);
					c.WriteSequence(5);
					// Rebuilding from an existing command keeps neither its 7L nor its sequence 5:
					// the size check counts no head bytes and the sequence reads -1.
					c = Command.MakeCommand(c, (short)300);
					break;
				case 1: c = Command.MakeCommand((short)300); break;
				case 2: c = Command.MakeCommand((short)300, 5, -6); head = 8; break;
				case 3: c = Command.MakeCommand((short)300, (short)5, (short)-6); head = 4; break;
				default: c = Command.MakeCommand((short)300, 5L, -6L); head = 16; break;
			}
			c.AddBoolean(true);
			c.AddByte(200);
			c.AddShort(-2);
			c.AddInt(123456789);
			c.AddLong(-9876543210L);
			c.AddFloat(1.5f);
			c.AddDouble(-2.25);
			c.AddString("日本");
			c.Add(new byte[] { 1, 2, 3 });
			c.Commit();

			// Worked sum: 8 + 1 + 1 + 2 + 4 + 8 + 4 + 8 + 10 + 3 = 49 plus head, with "日本" taking
			// 6 bytes after its 4-byte length.
			int size = 8 + head + 1 + 1 + 2 + 4 + 8 + 4 + 8 + (4 + 6) + 3;
			Assert.Equal(size, c.Size());
			// Reading starts at offset 0, so the first short is the size field. BeginRead then
			// moves past the header fields so the id can be read.
			Assert.Equal(size, c.ReadShort());
			Assert.Equal(-1, c.ReadSequence());
			Assert.Equal(-1, c.Sequence);
			c.BeginRead();
			Assert.Equal(300, c.ReadCommandId());
			if (form == 2) { Assert.Equal(5, c.ReadInt()); Assert.Equal(-6, c.ReadInt()); }
			if (form == 3) { Assert.Equal(5, c.ReadShort()); Assert.Equal(-6, c.ReadShort()); }
			if (form == 4) { Assert.Equal(5L, c.ReadLong()); Assert.Equal(-6L, c.ReadLong()); }
			Assert.True(c.ReadBoolean());
			// A byte written as 200 reads back as 200, not as a negative value.
			Assert.Equal(200, c.ReadByte());
			Assert.Equal(-2, c.ReadShort());
			Assert.Equal(123456789, c.ReadInt());
			Assert.Equal(-9876543210L, c.ReadLong());
			Assert.Equal(1.5f, c.ReadFloat());
			Assert.Equal(-2.25, c.ReadDouble());
			Assert.Equal("日本", c.ReadString());
			Assert.Equal(new byte[] { 1, 2, 3 }, c.ReadRemainingBytes());
			Assert.Equal(0, c.Available());
		}

		// Layout: 2-byte size, 4-byte sequence at offset 2, 2-byte id, big-endian.
		[Fact]
		public void CommandHeaderLayoutAndSequenceField()
		{
			Command c = Command.MakeCommand((short)0x0102);
			// A new command's sequence field holds four 0xFF bytes, which read as -1.
			Assert.Equal(new byte[] { 0, 8, 255, 255, 255, 255, 1, 2 }, c.bytes_.Array());
			c.WriteSequence(0x01020304);
			Assert.Equal(new byte[] { 0, 8, 1, 2, 3, 4, 1, 2 }, c.bytes_.Array());
			// WriteSequence writes in place and leaves the read position at 0.
			Assert.Equal(0, c.GetPosition());
			Command back = new Command(c.bytes_.Array());
			Assert.Equal(0x01020304, back.Sequence);
			// A command counts as reliable once its sequence field holds anything other than -1.
			Assert.True(back.Reliable);
			Assert.False(new Command(Command.MakeCommand((short)1).bytes_.Array()).Reliable);
		}

		[Fact]
		public void PacketHeaderAndCommandsRoundTrip()
		{
			Command a = Command.MakeCommand((short)401, 11, 12);
			Command b = Command.MakeCommand((short)402);
			b.AddString("hi");
			b.Commit();
			b.SetReliable(true);
			Packet p = Packet.MakeRUDPPacket(7, 5, 0b1011, a);
			// Adding a reliable command stamps it with the packet's sequence 7. The unreliable
			// command a keeps -1.
			Assert.True(p.AddCommand(b));
			Assert.Equal(7, b.Sequence);

			byte[] bytes = p.Bytes.Array();
			Packet q = new Packet(bytes);
			Assert.Equal(16 + a.Size() + b.Size(), bytes.Length);
			Assert.Equal(bytes.Length, q.Size);
			Assert.Equal(7, q.Sequence);
			Assert.Equal(5, q.Ack);
			Assert.Equal(0b1011, q.AckBitfield);
			var list = q.GetCommandList().ToList();
			Assert.Equal(2, list.Count);
			Assert.Equal(-1, list[0].Sequence);
			list[0].BeginRead();
			Assert.Equal(401, list[0].ReadCommandId());
			Assert.Equal(11, list[0].ReadInt());
			Assert.Equal(12, list[0].ReadInt());
			Assert.Equal(7, list[1].Sequence);
			Assert.True(list[1].Reliable);
			list[1].BeginRead();
			Assert.Equal(402, list[1].ReadCommandId());
			Assert.Equal("hi", list[1].ReadString());
		}

		// A packet holds at most MAX_PACKET_SIZE bytes; a command past that is refused untouched.
		[Fact]
		public void PacketRefusesCommandThatNoLongerFits()
		{
			Packet p = Packet.MakeRUDPPacket(1, 0, 0, Command.MakeCommand((short)1));
			Command big = Command.MakeCommand((short)2);
			// The packet header 16 plus the first command's 8 bytes makes 24, and this command
			// adds 8 more around its payload, so the packet lands exactly on MAX_PACKET_SIZE.
			big.Add(new byte[Packet.MAX_PACKET_SIZE - 24 - 8]);
			big.Commit();
			Assert.True(p.AddCommand(big));
			Assert.Equal(Packet.MAX_PACKET_SIZE, p.Size);
			// The refused command leaves both the bytes and the command count unchanged.
			Assert.False(p.AddCommand(Command.MakeCommand((short)3)));
			Assert.Equal(Packet.MAX_PACKET_SIZE, p.Bytes.Array().Length);
			Assert.Equal(2, new Packet(p.Bytes.Array()).GetCommandList().Size());
		}

		static Packet Incoming(int seq, int ack = 0, int bits = 0)
		{
			return Packet.MakeRUDPPacket(seq, ack, bits);
		}

		// Reliable commands sent as sequences 1, 2, 3 and one still unsent: those whose bit
		// (ack - sequence) is set in the peer's bitfield, at or below its ack, leave the buffer.
		[Theory]
		[InlineData(3, 0b101, new[] { 2, -1 })]
		[InlineData(3, 0b001, new[] { 1, 2, -1 })]
		[InlineData(2, 0b011, new[] { 3, -1 })]
		public void ReliableCommandLeavesBufferWhenAcked(int ack, int bits, int[] left)
		{
			RUDPManager m = new RUDPManager();
			// The first three commands go out in packets 1, 2 and 3 and take those sequences. The
			// fourth is never sent and keeps -1.
			for (int i = 0; i < 4; i++) {
				Command c = Command.MakeCommand((short)(500 + i));
				m.AddReliableCommand(c);
				if (i < 3) m.MakeRUDPPacket(c);
			}
			Assert.True(m.Update(Incoming(1, ack, bits)));
			// Unsent commands sort last. Example: ack 3 with bits 0b101 covers 3 and 1, leaving 2
			// and the unsent one.
			Assert.Equal(left, m.reliable_buffer_.Select(c => c.Sequence).OrderBy(s => s == -1 ? int.MaxValue : s).ToArray());
		}

		[Fact]
		public void PacketAlreadyInWindowIsRefused()
		{
			RUDPManager m = new RUDPManager();
			Command c = Command.MakeCommand((short)500);
			m.AddReliableCommand(c);
			m.MakeRUDPPacket(c);
			// Packet 4 enters the receive window. Seeing 4 again returns false and its ack is
			// ignored, so the command with sequence 1 stays.
			Assert.True(m.Update(Incoming(4)));
			Assert.True(m.IsAlreadyReceive(4));
			Assert.False(m.Update(Incoming(4, 1, 1)));
			Assert.Single(m.reliable_buffer_);
			// Older packet 3 was never seen, so it is accepted and its ack 1 with bit 0 removes
			// that command.
			Assert.True(m.Update(Incoming(3, 1, 1)));
			Assert.Empty(m.reliable_buffer_);
		}

		// The window (ack = newest sequence, bit i = ack - i received) as the next outgoing
		// packet carries it.
		[Theory]
		[InlineData(new[] { 1 }, 1, 0b1)]
		[InlineData(new[] { 1, 3 }, 3, 0b101)]
		[InlineData(new[] { 1, 3, 2 }, 3, 0b111)]
		[InlineData(new[] { 9, 40 }, 40, unchecked((int)0x80000001))]
		[InlineData(new[] { 40, 9 }, 40, unchecked((int)0x80000001))]
		[InlineData(new[] { 40, 8 }, 40, 0b1)]
		[InlineData(new[] { 1, 2, 34 }, 34, 0b1)]
		public void AckWindowMoves(int[] received, int ack, int bits)
		{
			RUDPManager m = new RUDPManager();
			// The window is 32 wide. 40 - 9 = 31 sets the top bit, while 8, or 2 under ack 34,
			// lies 32 behind and is dropped.
			foreach (int s in received) m.UpdateAckBitfield(Incoming(s));
			Packet p = m.MakeRUDPPacket(Command.MakeCommand((short)1));
			Assert.Equal(ack, p.Ack);
			Assert.Equal(Packet.GetACKBitFieldText(bits), Packet.GetACKBitFieldText(p.AckBitfield));
			// The int overload reports whether a sequence still fits in the window, and it is
			// false for 8 under ack 40.
			Assert.Equal(received.Last() >= ack - 31, m.UpdateAckBitfield(received.Last()));
		}

		// A reliable command takes the packet's sequence once and keeps it when resent, up to
		// 31 sequences later; an unreliable one stays at -1.
		[Fact]
		public void ReliableSendGivesSequenceOnce()
		{
			RUDPManager m = new RUDPManager();
			Command r = Command.MakeCommand((short)1);
			Command u = Command.MakeCommand((short)2);
			m.AddReliableCommand(r);
			m.AddUnReliableCommand(u);
			Assert.Equal(-1, r.Sequence);
			Assert.Equal(1, m.MakeRUDPPacket(r).Sequence);
			Assert.Equal(1, r.ReadSequence());
			Assert.Equal(2, m.MakeRUDPPacket(u).Sequence);
			Assert.Equal(-1, u.ReadSequence());
			// Resending r in packets 3 through 32 keeps its sequence 1. Packet 33 would be 32 past
			// it and throws.
			for (int s = 3; s <= 32; s++) {
				Packet p = m.MakeRUDPPacket(r);
				Assert.Equal(s, p.Sequence);
				Assert.Equal(1, p.GetCommandList().ElementAt(0).Sequence);
			}
			Assert.Throws<Exception>(() => m.MakeRUDPPacket(r));
		}

		// Empty, shorter and longer than the 4-byte length prefix (writeString widens in two steps).
		[Theory]
		[InlineData("", 4)]
		[InlineData("abc", 7)]
		[InlineData("日本語", 13)]
		public void StringRoundTrips(string s, int length)
		{
			ByteBuffer b = ByteBuffer.Allocate(32);
			ByteBufferUtil.writeString(b, s);
			ByteBufferUtil.writeByte(b, 9);
			b.Flip();
			// The length is the 4-byte prefix plus the UTF-8 bytes, for example 4 + 9 = 13 for
			// three kana. The extra 1 is the trailing byte, which also proves the string read
			// stops in the right place.
			Assert.Equal(length + 1, b.Limit());
			Assert.Equal(s, ByteBufferUtil.readString(b));
			Assert.Equal(9, ByteBufferUtil.readByte(b));
		}

		[Fact]
		public void WritePastCapacityThrows()
		{
			ByteBuffer b = ByteBuffer.Allocate(4);
			ByteBufferUtil.writeInt(b, 1);
			// The int fills all 4 bytes, so one more byte exceeds capacity.
			Assert.Throws<java.io.EOFException>(() => ByteBufferUtil.writeByte(b, 1));
		}
	}

	[Collection("app")]
	public class WireAppTests
	{
		[Fact]
		public void ShortReadThrowsAndKeepsDump()
		{
			ByteBuffer b = ByteBuffer.Allocate(8);
			ByteBufferUtil.write(b, new byte[] { 1, 2, 255 });
			b.Flip();
			ByteBufferUtil.readByte(b);
			// The slot is cleared first, so the comparison sees only this failure's dump.
			main.AppData.GetInstance().sysSave_.strs[14] = "";
			// Only two bytes remain when an int needs four. The read throws, records the buffer's
			// bytes, and leaves the position at 1.
			Assert.Throws<java.io.EOFException>(() => ByteBufferUtil.readInt(b));
			Assert.Equal("1,2,255,", main.AppData.GetInstance().sysSave_.strs[14]);
			Assert.Equal(1, b.Position());
			// Because the failed read consumed nothing, the next short reads bytes 2 and 255
			// big-endian as 0x02FF.
			Assert.Equal(0x02FF, ByteBufferUtil.readShort(b));
		}
	}
}
