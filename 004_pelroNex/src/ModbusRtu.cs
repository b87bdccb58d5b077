using System.Runtime.CompilerServices;

namespace pelroNex;

/// <summary>
/// 串口Modbus RTU：接口和请求与ModbusAscii相同，报文以二进制RTU帧收发
/// （站号 功能码 … CRC16，低字节在前），而不是 ':' 十六进制 LRC CRLF
/// </summary>
public class ModbusRtu : ModbusAscii
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	protected override bool SendAndReceive(byte[] sendByte, ref byte[] response)
	{
		// ':' + 十六进制(站号 功能码 … LRC) + CRLF  ->  站号 功能码 … CRC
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
		// 站号 功能码 … CRC  ->  基类解析的ASCII报文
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
