using System.Runtime.CompilerServices;

namespace pelroNex;

/// <summary>
/// Modbus RTU over a serial port: ModbusAscii's API and requests, sent on the wire as binary RTU frames
/// (dev fc … CRC16, low byte first) instead of ':' hex LRC CRLF.
/// </summary>
public class ModbusRtu : ModbusAscii
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	protected override bool SendAndReceive(byte[] sendByte, ref byte[] response)
	{
		// ':' + hex(dev fc … LRC) + CRLF  ->  dev fc … CRC
		byte[] core = ByteArrayLib.GetBytesArrayFromASCIIByteArray(ByteArrayLib.GetByteArray(sendByte, 1, sendByte.Length - 5));
		ByteArray rtu = new ByteArray();
		rtu.Add(core);
		rtu.Add(CRC16(core, core.Length));
		byte[] reply = null;
		if (!base.SendAndReceive(rtu.array, ref reply) || reply.Length < 3)
		{
			return false;
		}
		byte[] crc = CRC16(reply, reply.Length - 2);
		if (crc[0] != reply[reply.Length - 2] || crc[1] != reply[reply.Length - 1])
		{
			return false;
		}
		// dev fc … CRC  ->  the ASCII frame the base class parses
		ByteArray frame = new ByteArray();
		frame.Add(ByteArrayLib.GetByteArray(reply, 0, reply.Length - 2));
		frame.Add(LRC(frame.array));
		response = ByteArrayLib.CombineThreeByteArray(new byte[1] { 58 }, ByteArrayLib.GetAsciiBytesFromByteArray(frame.array), new byte[2] { 13, 10 });
		return true;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private static byte[] CRC16(byte[] buffer, int len)
	{
		ushort crc = 0xFFFF;
		for (int i = 0; i < len; i++)
		{
			crc ^= buffer[i];
			for (int j = 0; j < 8; j++)
			{
				crc = (ushort)((crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1);
			}
		}
		return new byte[2]
		{
			(byte)(crc % 256),
			(byte)(crc / 256)
		};
	}
}
