using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// A peer-to-peer packet: an id and a body of values written with push and read back in the
/// same order with pop. A packet that was pushed to can be popped from its start too
/// (send_StartGame hands its own packet to receive_StartGame).
/// Wire layout, little-endian: [int32 packetID][int32 body length][body]. In the body an int is
/// 4 bytes, a float 4 (IEEE 754), a short 2, a byte 1, a bool 1 (0 or 1), and a string is an int32
/// byte count followed by that many UTF-8 bytes.
/// The first byte on the wire is the low byte of packetID. cNetworkClient.ReceiveUdpPacket takes
/// the first bytes 64, 80, 96, 112, 128 and 148 to 153 for relay and ping codes, so no id may have
/// one of those as its low byte (1000 to 1021 give 232 to 253).
/// </summary>
public class cPacketP2P
{
	const int HEADER_SIZE = 8;

	int			m_PacketID;
	List<byte>	m_Body = new List<byte>();
	int			m_ReadPos;

	public cPacketP2P()
	{
	}

	/// <summary>
	/// Reads a packet made by GetWholePacket.
	/// </summary>
	public cPacketP2P(byte[] data)
	{
		if(data == null || data.Length < HEADER_SIZE)
		{
			throw new ArgumentException("cPacketP2P: a packet needs at least its 8-byte header");
		}
		m_PacketID = BinaryPrimitives.ReadInt32LittleEndian(new ReadOnlySpan<byte>(data, 0, 4));
		int bodyLength = BinaryPrimitives.ReadInt32LittleEndian(new ReadOnlySpan<byte>(data, 4, 4));
		if(bodyLength < 0 || bodyLength > data.Length - HEADER_SIZE)
		{
			throw new ArgumentException("cPacketP2P: body length " + bodyLength + " does not fit a packet of " + data.Length + " bytes");
		}
		m_Body.AddRange(new ArraySegment<byte>(data, HEADER_SIZE, bodyLength));
	}

	public int packetID
	{
		get { return m_PacketID; }
		set { m_PacketID = value; }
	}

	public void push(int value)
	{
		byte[] b = new byte[4];
		BinaryPrimitives.WriteInt32LittleEndian(b, value);
		m_Body.AddRange(b);
	}

	public void push(bool value)
	{
		m_Body.Add(value ? (byte)1 : (byte)0);
	}

	public void push(float value)
	{
		byte[] b = new byte[4];
		BinaryPrimitives.WriteSingleLittleEndian(b, value);
		m_Body.AddRange(b);
	}

	public void push(short value)
	{
		byte[] b = new byte[2];
		BinaryPrimitives.WriteInt16LittleEndian(b, value);
		m_Body.AddRange(b);
	}

	public void push(byte value)
	{
		m_Body.Add(value);
	}

	public void push(string value)
	{
		byte[] bytes = Encoding.UTF8.GetBytes(value ?? string.Empty);
		push(bytes.Length);
		m_Body.AddRange(bytes);
	}

	public int popInt()
	{
		return BinaryPrimitives.ReadInt32LittleEndian(Take(4));
	}

	public bool popBool()
	{
		return Take(1)[0] != 0;
	}

	public float popFloat()
	{
		return BinaryPrimitives.ReadSingleLittleEndian(Take(4));
	}

	public short popShort()
	{
		return BinaryPrimitives.ReadInt16LittleEndian(Take(2));
	}

	public byte popByte()
	{
		return Take(1)[0];
	}

	public string popString()
	{
		int length = popInt();
		if(length < 0)
		{
			throw new InvalidDataException("cPacketP2P: negative string length " + length);
		}
		return Encoding.UTF8.GetString(Take(length));
	}

	/// <summary>
	/// The header and the whole body, ready to send.
	/// </summary>
	public byte[] GetWholePacket()
	{
		byte[] whole = new byte[HEADER_SIZE + m_Body.Count];
		BinaryPrimitives.WriteInt32LittleEndian(new Span<byte>(whole, 0, 4), m_PacketID);
		BinaryPrimitives.WriteInt32LittleEndian(new Span<byte>(whole, 4, 4), m_Body.Count);
		m_Body.CopyTo(whole, HEADER_SIZE);
		return whole;
	}

	// The next count bytes of the body; reading past the end is an error, not a zero.
	byte[] Take(int count)
	{
		if(m_ReadPos + count > m_Body.Count)
		{
			throw new EndOfStreamException("cPacketP2P: packet " + m_PacketID + " has no more values to pop");
		}
		byte[] b = m_Body.GetRange(m_ReadPos, count).ToArray();
		m_ReadPos += count;
		return b;
	}
}
