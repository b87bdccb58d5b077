using System.Text;
using pelroNex.Common;

namespace pelroNex
{
	public class Melsec
	{
		private MelsecProtocolType Protocol;

		private MelsecMCAscii mcascii;

		private MelsecMC mcbinary;

		private MelsecA1E a1ENet;

		public DataFormat DataFormat { get; set; }

		public int ConnectTimeOut
		{
			set
			{
				switch (Protocol)
				{
				case MelsecProtocolType.MCBinary:
					mcbinary.ConnectTimeOut = value;
					break;
				case MelsecProtocolType.MCASCII:
					mcascii.ConnectTimeOut = value;
					break;
				case MelsecProtocolType.A1EBinary:
					a1ENet.ConnectTimeOut = value;
					break;
				}
			}
		}

		public Melsec(MelsecProtocolType Protocol, bool IsFX5U = false, DataFormat dataformat = DataFormat.DCBA)
		{
			this.Protocol = Protocol;
			DataFormat = dataformat;
			switch (Protocol)
			{
			case MelsecProtocolType.MCBinary:
				mcbinary = new MelsecMC(dataformat);
				mcbinary.IsFx5U = IsFX5U;
				break;
			case MelsecProtocolType.MCASCII:
				mcascii = new MelsecMCAscii(dataformat);
				mcascii.IsFx5U = IsFX5U;
				break;
			case MelsecProtocolType.A1EBinary:
				a1ENet = new MelsecA1E(dataformat);
				break;
			}
		}

		public bool Connect(string Ip, int Port)
		{
			if (Protocol == MelsecProtocolType.MCBinary)
			{
				return mcbinary.Connect(Ip, Port);
			}
			if (Protocol == MelsecProtocolType.MCASCII)
			{
				return mcascii.Connect(Ip, Port);
			}
			if (Protocol == MelsecProtocolType.A1EBinary)
			{
				return a1ENet.Connect(Ip, Port);
			}
			return false;
		}

		public void DisConnect()
		{
			switch (Protocol)
			{
			case MelsecProtocolType.MCBinary:
				mcbinary.DisConnect();
				break;
			case MelsecProtocolType.MCASCII:
				mcascii.DisConnect();
				break;
			case MelsecProtocolType.A1EBinary:
				a1ENet.DisConnect();
				break;
			}
		}

		public byte[] ReadBytes(string startAddress, ushort length)
		{
			if (Protocol == MelsecProtocolType.MCBinary)
			{
				return mcbinary.ReadBytes(startAddress, length);
			}
			if (Protocol == MelsecProtocolType.MCASCII)
			{
				return mcascii.ReadBytes(startAddress, length);
			}
			if (Protocol == MelsecProtocolType.A1EBinary)
			{
				return a1ENet.ReadBytes(startAddress, length);
			}
			return null;
		}

		public bool Readbool(string address, ref bool value)
		{
			if (Protocol == MelsecProtocolType.MCBinary)
			{
				return mcbinary.Readbool(address, ref value);
			}
			if (Protocol == MelsecProtocolType.MCASCII)
			{
				return mcascii.Readbool(address, ref value);
			}
			if (Protocol == MelsecProtocolType.A1EBinary)
			{
				return a1ENet.Readbool(address, ref value);
			}
			return false;
		}

		public bool Readshort(string address, ref short value)
		{
			if (Protocol == MelsecProtocolType.MCBinary)
			{
				return mcbinary.Readshort(address, ref value);
			}
			if (Protocol == MelsecProtocolType.MCASCII)
			{
				return mcascii.Readshort(address, ref value);
			}
			if (Protocol == MelsecProtocolType.A1EBinary)
			{
				return a1ENet.Readshort(address, ref value);
			}
			return false;
		}

		public bool Readushort(string address, ref ushort value)
		{
			if (Protocol == MelsecProtocolType.MCBinary)
			{
				return mcbinary.Readushort(address, ref value);
			}
			if (Protocol == MelsecProtocolType.MCASCII)
			{
				return mcascii.Readushort(address, ref value);
			}
			if (Protocol == MelsecProtocolType.A1EBinary)
			{
				return a1ENet.Readushort(address, ref value);
			}
			return false;
		}

		public bool Readint(string address, ref int value)
		{
			if (Protocol == MelsecProtocolType.MCBinary)
			{
				return mcbinary.Readint(address, ref value);
			}
			if (Protocol == MelsecProtocolType.MCASCII)
			{
				return mcascii.Readint(address, ref value);
			}
			if (Protocol == MelsecProtocolType.A1EBinary)
			{
				return a1ENet.Readint(address, ref value);
			}
			return false;
		}

		public bool Readuint(string address, ref uint value)
		{
			if (Protocol == MelsecProtocolType.MCBinary)
			{
				return mcbinary.Readuint(address, ref value);
			}
			if (Protocol == MelsecProtocolType.MCASCII)
			{
				return mcascii.Readuint(address, ref value);
			}
			if (Protocol == MelsecProtocolType.A1EBinary)
			{
				return a1ENet.Readuint(address, ref value);
			}
			return false;
		}

		public bool Readfloat(string address, ref float value)
		{
			if (Protocol == MelsecProtocolType.MCBinary)
			{
				return mcbinary.Readfloat(address, ref value);
			}
			if (Protocol == MelsecProtocolType.MCASCII)
			{
				return mcascii.Readfloat(address, ref value);
			}
			if (Protocol == MelsecProtocolType.A1EBinary)
			{
				return a1ENet.Readfloat(address, ref value);
			}
			return false;
		}

		public bool Readlong(string address, ref long value)
		{
			if (Protocol == MelsecProtocolType.MCBinary)
			{
				return mcbinary.Readlong(address, ref value);
			}
			if (Protocol == MelsecProtocolType.MCASCII)
			{
				return mcascii.Readlong(address, ref value);
			}
			if (Protocol == MelsecProtocolType.A1EBinary)
			{
				return a1ENet.Readlong(address, ref value);
			}
			return false;
		}

		public bool Readulong(string address, ref ulong value)
		{
			if (Protocol == MelsecProtocolType.MCBinary)
			{
				return mcbinary.Readulong(address, ref value);
			}
			if (Protocol == MelsecProtocolType.MCASCII)
			{
				return mcascii.Readulong(address, ref value);
			}
			if (Protocol == MelsecProtocolType.A1EBinary)
			{
				return a1ENet.Readulong(address, ref value);
			}
			return false;
		}

		public bool Readdouble(string address, ref double value)
		{
			if (Protocol == MelsecProtocolType.MCBinary)
			{
				return mcbinary.Readdouble(address, ref value);
			}
			if (Protocol == MelsecProtocolType.MCASCII)
			{
				return mcascii.Readdouble(address, ref value);
			}
			if (Protocol == MelsecProtocolType.A1EBinary)
			{
				return a1ENet.Readdouble(address, ref value);
			}
			return false;
		}

		public bool Readstring(string address, int length, ref string value)
		{
			if (Protocol == MelsecProtocolType.MCBinary)
			{
				return mcbinary.Readstring(address, length, ref value);
			}
			if (Protocol == MelsecProtocolType.MCASCII)
			{
				return mcascii.Readstring(address, length, ref value);
			}
			if (Protocol == MelsecProtocolType.A1EBinary)
			{
				return a1ENet.Readstring(address, length, ref value);
			}
			return false;
		}

		public MelrotroResult Write(string address, string value, DataType vartype)
		{
			if (Protocol == MelsecProtocolType.MCBinary)
			{
				return mcbinary.Write(address, value, vartype);
			}
			if (Protocol == MelsecProtocolType.MCASCII)
			{
				return mcascii.Write(address, value, vartype);
			}
			return a1ENet.Write(address, value, vartype);
		}

		public bool Write(string address, byte[] value)
		{
			switch (Protocol)
			{
			case MelsecProtocolType.MCBinary:
				return mcbinary.Write(address, value).IsSuccess;
			case MelsecProtocolType.MCASCII:
				return mcascii.Write(address, value).IsSuccess;
			case MelsecProtocolType.A1EBinary:
				return a1ENet.Write(address, value).IsSuccess;
			default:
				return false;
			}
		}

		public bool Write(string address, bool value)
		{
			switch (Protocol)
			{
			case MelsecProtocolType.MCBinary:
				return mcbinary.Write(address, value).IsSuccess;
			case MelsecProtocolType.MCASCII:
				return mcascii.Write(address, value).IsSuccess;
			case MelsecProtocolType.A1EBinary:
				return a1ENet.Write(address, value).IsSuccess;
			default:
				return false;
			}
		}

		public bool Write(string address, bool value, bool IsRegBool)
		{
			switch (Protocol)
			{
			case MelsecProtocolType.MCBinary:
				return mcbinary.Write(address, value, IsRegBool).IsSuccess;
			case MelsecProtocolType.MCASCII:
				return mcascii.Write(address, value, IsRegBool).IsSuccess;
			case MelsecProtocolType.A1EBinary:
				return a1ENet.Write(address, value, IsRegBool).IsSuccess;
			default:
				return false;
			}
		}

		public bool Write(string address, short value)
		{
			switch (Protocol)
			{
			case MelsecProtocolType.MCBinary:
				return mcbinary.Write(address, value).IsSuccess;
			case MelsecProtocolType.MCASCII:
				return mcascii.Write(address, value).IsSuccess;
			case MelsecProtocolType.A1EBinary:
				return a1ENet.Write(address, value).IsSuccess;
			default:
				return false;
			}
		}

		public bool Write(string address, ushort value)
		{
			switch (Protocol)
			{
			case MelsecProtocolType.MCBinary:
				return mcbinary.Write(address, value).IsSuccess;
			case MelsecProtocolType.MCASCII:
				return mcascii.Write(address, value).IsSuccess;
			case MelsecProtocolType.A1EBinary:
				return a1ENet.Write(address, value).IsSuccess;
			default:
				return false;
			}
		}

		public bool Write(string address, int value)
		{
			switch (Protocol)
			{
			case MelsecProtocolType.MCBinary:
				return mcbinary.Write(address, value).IsSuccess;
			case MelsecProtocolType.MCASCII:
				return mcascii.Write(address, value).IsSuccess;
			case MelsecProtocolType.A1EBinary:
				return a1ENet.Write(address, value).IsSuccess;
			default:
				return false;
			}
		}

		public bool Write(string address, uint value)
		{
			switch (Protocol)
			{
			case MelsecProtocolType.MCBinary:
				return mcbinary.Write(address, value).IsSuccess;
			case MelsecProtocolType.MCASCII:
				return mcascii.Write(address, value).IsSuccess;
			case MelsecProtocolType.A1EBinary:
				return a1ENet.Write(address, value).IsSuccess;
			default:
				return false;
			}
		}

		public bool Write(string address, float value)
		{
			switch (Protocol)
			{
			case MelsecProtocolType.MCBinary:
				return mcbinary.Write(address, value).IsSuccess;
			case MelsecProtocolType.MCASCII:
				return mcascii.Write(address, value).IsSuccess;
			case MelsecProtocolType.A1EBinary:
				return a1ENet.Write(address, value).IsSuccess;
			default:
				return false;
			}
		}

		public bool Write(string address, long value)
		{
			switch (Protocol)
			{
			case MelsecProtocolType.MCBinary:
				return mcbinary.Write(address, value).IsSuccess;
			case MelsecProtocolType.MCASCII:
				return mcascii.Write(address, value).IsSuccess;
			case MelsecProtocolType.A1EBinary:
				return a1ENet.Write(address, value).IsSuccess;
			default:
				return false;
			}
		}

		public bool Write(string address, ulong value)
		{
			switch (Protocol)
			{
			case MelsecProtocolType.MCBinary:
				return mcbinary.Write(address, value).IsSuccess;
			case MelsecProtocolType.MCASCII:
				return mcascii.Write(address, value).IsSuccess;
			case MelsecProtocolType.A1EBinary:
				return a1ENet.Write(address, value).IsSuccess;
			default:
				return false;
			}
		}

		public bool Write(string address, double value)
		{
			switch (Protocol)
			{
			case MelsecProtocolType.MCBinary:
				return mcbinary.Write(address, value).IsSuccess;
			case MelsecProtocolType.MCASCII:
				return mcascii.Write(address, value).IsSuccess;
			case MelsecProtocolType.A1EBinary:
				return a1ENet.Write(address, value).IsSuccess;
			default:
				return false;
			}
		}

		public bool Write(string address, string value, Encoding encoding)
		{
			switch (Protocol)
			{
			case MelsecProtocolType.MCBinary:
				return mcbinary.Write(address, value, encoding).IsSuccess;
			case MelsecProtocolType.MCASCII:
				return mcascii.Write(address, value, encoding).IsSuccess;
			case MelsecProtocolType.A1EBinary:
				return a1ENet.Write(address, value, encoding).IsSuccess;
			default:
				return false;
			}
		}
	}
}
