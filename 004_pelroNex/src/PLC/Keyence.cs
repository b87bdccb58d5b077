/*
 * Wraps three Keyence PLC communication backends (MC binary, MC ASCII and a link protocol) behind
 * one class, picking one of them from the protocol value given to the constructor. After
 * construction every member does the same thing: it switches on the Protocol field and forwards
 * its arguments to the backend object that was created for that protocol. Connect is the entry
 * point, and the read and write calls that follow go to the same backend object. Reads report
 * success as a bool and hand the value back through a ref parameter. Writes turn the MC backends'
 * result objects into a bool through IsSuccess, and take the link backend's bool as it is.
 */
using pelroNex.Common;

namespace pelroNex.PLC
{
    public class Keyence
    {
        /// <summary>
        /// Only one of these three backend fields is assigned, by the constructor, for the chosen
        /// protocol; the other two stay null for the life of the object.
        /// </summary>
        private KeyencsMCAscii mcascii;

        private KeyenceMCBinary mcbinary;

        private KeyenceLink keyencelink;

        /// <summary>
        /// Every member routes on this public field. Only the backend matching the value passed to
        /// the constructor exists, so the field must keep that value.
        /// </summary>
        public KeyenceProtocolType Protocol;
        /// <summary>
        /// Stored for callers to read. The backend receives the byte order once, through its
        /// constructor, and this class does not pass on later changes to this property.
        /// </summary>
        public DataFormat DataFormat { get; set; }

        /// <summary>
        /// For example, new Keyence(KeyenceProtocolType.KeyenceLink) builds only a KeyenceLink
        /// using DataFormat.DCBA. A protocol value that matches none of the three cases builds no
        /// backend at all.
        /// </summary>
        public Keyence(KeyenceProtocolType Protocol, DataFormat dataformat = DataFormat.DCBA)
        {
            this.Protocol = Protocol;
            this.DataFormat = dataformat;
            switch (Protocol)
            {
                case KeyenceProtocolType.KeyenceMCBinary:
                    mcbinary = new KeyenceMCBinary(dataformat);
                    break;
                case KeyenceProtocolType.KeyenceMCASCII:
                    mcascii = new KeyencsMCAscii(dataformat);
                    break;
                case KeyenceProtocolType.KeyenceLink:
                    keyencelink = new KeyenceLink(dataformat);
                    break;
            }
        }
       

        /// <summary>
        /// Write-only: the value is pushed straight into the active backend and this class keeps no
        /// copy of it, so there is no getter to read it back.
        /// </summary>
        public int ConnectTimeOut
        {
            set
            {
                switch (Protocol)
                {
                    case KeyenceProtocolType.KeyenceMCBinary:
                        mcbinary.ConnectTimeOut = value;
                        break;
                    case KeyenceProtocolType.KeyenceMCASCII:
                        mcascii.ConnectTimeOut = value;
                        break;
                    case KeyenceProtocolType.KeyenceLink:
                        keyencelink.ConnectTimeOut = value;
                        break;
                }
            }
        }

        /// <summary>
        /// Returns the backend's own connect result. An unrecognized protocol value gives false
        /// without any network activity.
        /// </summary>
        public bool Connect(string Ip, int Port)
        {
            switch (Protocol)
            {
                    case KeyenceProtocolType.KeyenceMCBinary:
                    return mcbinary.Connect(Ip, Port);
                    case KeyenceProtocolType.KeyenceMCASCII:
                    return mcascii.Connect(Ip, Port);
                    case KeyenceProtocolType.KeyenceLink:
                    return keyencelink.Connect(Ip, Port);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Forwards to the active backend. An unrecognized protocol value makes this a silent
        /// no-op.
        /// </summary>
        public void DisConnect()
        {
            switch (Protocol)
            {
                case KeyenceProtocolType.KeyenceMCBinary:
                    mcbinary.DisConnect();
                    break;
                case KeyenceProtocolType.KeyenceMCASCII:
                    mcascii.DisConnect();
                    break;
                case KeyenceProtocolType.KeyenceLink:
                    keyencelink.DisConnect();
                    break;
            }
        }

        /// <summary>
        /// 字节读取
        /// </summary>
        /// <param name="isBit">是否字读写 link协议特有</param>
        public byte[] ReadBytes(string startAddress, ushort length,bool isBit=false)
        {
            // isBit reaches only the link backend. The two MC backends take just the address and
            // length, so the flag has no effect for them. An unrecognized protocol returns null
            // rather than an empty array, so callers must check for null.
            switch (Protocol)
            {
                case KeyenceProtocolType.KeyenceMCBinary:
                    return mcbinary.ReadBytes(startAddress, length);
                case KeyenceProtocolType.KeyenceMCASCII:
                    return mcascii.ReadBytes(startAddress, length);
                case KeyenceProtocolType.KeyenceLink:
                    return keyencelink.ReadBytes(startAddress, length,isBit);
                default:
                    return null;
            }
        }
       
        /// <summary>
        /// Like all the typed reads below, the bool return reports success and the value comes back
        /// through the ref parameter. In the default branch value is left exactly as the caller
        /// passed it, so it should not be trusted when false is returned.
        /// </summary>
        public bool Readbool(string address, ref bool value)
        {
            switch (Protocol)
            {
                case KeyenceProtocolType.KeyenceMCBinary:
                    return mcbinary.Readbool(address, ref value);
                case KeyenceProtocolType.KeyenceMCASCII:
                    return mcascii.Readbool(address, ref value);
                case KeyenceProtocolType.KeyenceLink:
                    return keyencelink.Readbool(address, ref value);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Signed 16-bit read, forwarded without any conversion in this class; the byte order is
        /// applied inside the backend.
        /// </summary>
        public bool Readshort(string address, ref short value)
        {
            switch (Protocol)
            {
                case KeyenceProtocolType.KeyenceMCBinary:
                    return mcbinary.Readshort(address, ref value);
                case KeyenceProtocolType.KeyenceMCASCII:
                    return mcascii.Readshort(address, ref value);
                case KeyenceProtocolType.KeyenceLink:
                    return keyencelink.Readshort(address, ref value);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Unsigned 16-bit counterpart of Readshort, following the same ref/bool contract.
        /// </summary>
        public bool Readushort(string address, ref ushort value)
        {
            switch (Protocol)
            {
                case KeyenceProtocolType.KeyenceMCBinary:
                    return mcbinary.Readushort(address, ref value);
                case KeyenceProtocolType.KeyenceMCASCII:
                    return mcascii.Readushort(address, ref value);
                case KeyenceProtocolType.KeyenceLink:
                    return keyencelink.Readushort(address, ref value);
                default:
                    return false;
            }
        }

        /// <summary>
        /// 32-bit read. How many PLC words it spans, and how they are ordered, is decided inside
        /// each backend using the DataFormat it was built with.
        /// </summary>
        public bool Readint(string address, ref int value)
        {
            switch (Protocol)
            {
                case KeyenceProtocolType.KeyenceMCBinary:
                    return mcbinary.Readint(address, ref value);
                case KeyenceProtocolType.KeyenceMCASCII:
                    return mcascii.Readint(address, ref value);
                case KeyenceProtocolType.KeyenceLink:
                    return keyencelink.Readint(address, ref value);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Unsigned 32-bit read with the same routing and failure behaviour as Readint.
        /// </summary>
        public bool Readuint(string address, ref uint value)
        {
            switch (Protocol)
            {
                case KeyenceProtocolType.KeyenceMCBinary:
                    return mcbinary.Readuint(address, ref value);
                case KeyenceProtocolType.KeyenceMCASCII:
                    return mcascii.Readuint(address, ref value);
                case KeyenceProtocolType.KeyenceLink:
                    return keyencelink.Readuint(address, ref value);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Single-precision read. This class never touches the raw bytes; the backend decodes them.
        /// </summary>
        public bool Readfloat(string address, ref float value)
        {
            switch (Protocol)
            {
                case KeyenceProtocolType.KeyenceMCBinary:
                    return mcbinary.Readfloat(address, ref value);
                case KeyenceProtocolType.KeyenceMCASCII:
                    return mcascii.Readfloat(address, ref value);
                case KeyenceProtocolType.KeyenceLink:
                    return keyencelink.Readfloat(address, ref value);
                default:
                    return false;
            }
        }

        /// <summary>
        /// 64-bit signed read forwarded unchanged to the active backend.
        /// </summary>
        public bool Readlong(string address, ref long value)
        {
            switch (Protocol)
            {
                case KeyenceProtocolType.KeyenceMCBinary:
                    return mcbinary.Readlong(address, ref value);
                case KeyenceProtocolType.KeyenceMCASCII:
                    return mcascii.Readlong(address, ref value);
                case KeyenceProtocolType.KeyenceLink:
                    return keyencelink.Readlong(address, ref value);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Unsigned 64-bit read with the same contract as Readlong.
        /// </summary>
        public bool Readulong(string address, ref ulong value)
        {
            switch (Protocol)
            {
                case KeyenceProtocolType.KeyenceMCBinary:
                    return mcbinary.Readulong(address, ref value);
                case KeyenceProtocolType.KeyenceMCASCII:
                    return mcascii.Readulong(address, ref value);
                case KeyenceProtocolType.KeyenceLink:
                    return keyencelink.Readulong(address, ref value);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Double-precision read. In the default branch value stays as passed, as with every other
        /// typed read.
        /// </summary>
        public bool Readdouble(string address, ref double value)
        {
            switch (Protocol)
            {
                case KeyenceProtocolType.KeyenceMCBinary:
                    return mcbinary.Readdouble(address, ref value);
                case KeyenceProtocolType.KeyenceMCASCII:
                    return mcascii.Readdouble(address, ref value);
                case KeyenceProtocolType.KeyenceLink:
                    return keyencelink.Readdouble(address, ref value);
                default:
                    return false;
            }
        }
        /// <summary>
        /// length is passed through unchanged. Its unit, and how the bytes become text, are defined
        /// by each backend.
        /// </summary>
        public bool Readstring(string address, int length, ref string value)
        {
            switch (Protocol)
            {
                case KeyenceProtocolType.KeyenceMCBinary:
                    return mcbinary.Readstring(address, length, ref value);
                case KeyenceProtocolType.KeyenceMCASCII:
                    return mcascii.Readstring(address, length, ref value);
                case KeyenceProtocolType.KeyenceLink:
                    return keyencelink.Readstring(address, length, ref value);
                default:
                    return false;
            }
        }
        /// <summary>
        /// 写入
        /// </summary>
        public MelrotroResult Write(string address, string value, DataType vartype)
        {   
            // Unlike the switch-based members, this uses an if/else chain with no default, so any
            // protocol other than the two MC values is sent to the link backend. It returns the
            // backend's MelrotroResult itself rather than collapsing it to a bool.
            if(Protocol == KeyenceProtocolType.KeyenceMCBinary)
            {
                return mcbinary.Write(address, value, vartype);
            }
            else if(Protocol == KeyenceProtocolType.KeyenceMCASCII)
            {
                return mcascii.Write(address, value, vartype);
            }
            else
            {
                return keyencelink.Write(address, value, vartype);
            }
        }
        /// <summary>
        /// The MC backends return a result object whose IsSuccess is taken here, while the link
        /// backend's Write already returns a bool and is passed back as is.
        /// </summary>
        public bool Write(string address, byte[] value)
        {
            switch (Protocol)
            {
                case KeyenceProtocolType.KeyenceMCBinary:
                    return mcbinary.Write(address, value).IsSuccess;
                case KeyenceProtocolType.KeyenceMCASCII:
                    return mcascii.Write(address, value).IsSuccess;
                case KeyenceProtocolType.KeyenceLink:
                    return keyencelink.Write(address, value);
                default:
                    return false;
            }
        }

        /// <summary>
        /// IsRegBool decides which backend overload runs. When it is false, the two-argument bool
        /// overload is called. When it is true, the three-argument overload is called with the flag
        /// passed along.
        /// </summary>
        public bool Write(string address, bool value, bool IsRegBool = false)
        {
            switch (Protocol)
            {
                case KeyenceProtocolType.KeyenceMCBinary:
                    // The conditional expression chooses between the two result objects first, and
                    // IsSuccess is then read from whichever one was returned.
                    return (IsRegBool ? mcbinary.Write(address, value, IsRegBool) : mcbinary.Write(address, value)).IsSuccess;
                case KeyenceProtocolType.KeyenceMCASCII:
                    return (IsRegBool ? mcascii.Write(address, value, IsRegBool) : mcascii.Write(address, value)).IsSuccess;
                case KeyenceProtocolType.KeyenceLink:
                    // The link backend's two bool overloads both return a bool directly, so there
                    // is no IsSuccess step here.
                    return IsRegBool ? keyencelink.Write(address, value, IsRegBool) : keyencelink.Write(address, value);
                default:
                    return false;
            }
        }

        /// <summary>
        /// The numeric writes from here on share one pattern: MC results are reduced to IsSuccess,
        /// link results are already bool, and an unrecognized protocol gives false without sending
        /// anything.
        /// </summary>
        public bool Write(string address, short value)
        {
            switch (Protocol)
            {
                case KeyenceProtocolType.KeyenceMCBinary:
                    return mcbinary.Write(address, value).IsSuccess;
                case KeyenceProtocolType.KeyenceMCASCII:
                    return mcascii.Write(address, value).IsSuccess;
                case KeyenceProtocolType.KeyenceLink:
                    return keyencelink.Write(address, value);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Unsigned 16-bit write, routed exactly like the short overload.
        /// </summary>
        public bool Write(string address, ushort value)
        {
            switch (Protocol)
            {
                case KeyenceProtocolType.KeyenceMCBinary:
                    return mcbinary.Write(address, value).IsSuccess;
                case KeyenceProtocolType.KeyenceMCASCII:
                    return mcascii.Write(address, value).IsSuccess;
                case KeyenceProtocolType.KeyenceLink:
                    return keyencelink.Write(address, value);
                default:
                    return false;
            }
        }

        /// <summary>
        /// 32-bit write. Word splitting and byte order are handled in the backend, not here.
        /// </summary>
        public bool Write(string address, int value)
        {
            switch (Protocol)
            {
                case KeyenceProtocolType.KeyenceMCBinary:
                    return mcbinary.Write(address, value).IsSuccess;
                case KeyenceProtocolType.KeyenceMCASCII:
                    return mcascii.Write(address, value).IsSuccess;
                case KeyenceProtocolType.KeyenceLink:
                    return keyencelink.Write(address, value);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Unsigned 32-bit write following the same routing as the int overload.
        /// </summary>
        public bool Write(string address, uint value)
        {
            switch (Protocol)
            {
                case KeyenceProtocolType.KeyenceMCBinary:
                    return mcbinary.Write(address, value).IsSuccess;
                case KeyenceProtocolType.KeyenceMCASCII:
                    return mcascii.Write(address, value).IsSuccess;
                case KeyenceProtocolType.KeyenceLink:
                    return keyencelink.Write(address, value);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Single-precision write forwarded unchanged to the active backend.
        /// </summary>
        public bool Write(string address, float value)
        {
            switch (Protocol)
            {
                case KeyenceProtocolType.KeyenceMCBinary:
                    return mcbinary.Write(address, value).IsSuccess;
                case KeyenceProtocolType.KeyenceMCASCII:
                    return mcascii.Write(address, value).IsSuccess;
                case KeyenceProtocolType.KeyenceLink:
                    return keyencelink.Write(address, value);
                default:
                    return false;
            }
        }

        /// <summary>
        /// 64-bit signed write using the shared pattern above.
        /// </summary>
        public bool Write(string address, long value)
        {
            switch (Protocol)
            {
                case KeyenceProtocolType.KeyenceMCBinary:
                    return mcbinary.Write(address, value).IsSuccess;
                case KeyenceProtocolType.KeyenceMCASCII:
                    return mcascii.Write(address, value).IsSuccess;
                case KeyenceProtocolType.KeyenceLink:
                    return keyencelink.Write(address, value);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Unsigned 64-bit write following the same pattern as the long overload.
        /// </summary>
        public bool Write(string address, ulong value)
        {
            switch (Protocol)
            {
                case KeyenceProtocolType.KeyenceMCBinary:
                    return mcbinary.Write(address, value).IsSuccess;
                case KeyenceProtocolType.KeyenceMCASCII:
                    return mcascii.Write(address, value).IsSuccess;
                case KeyenceProtocolType.KeyenceLink:
                    return keyencelink.Write(address, value);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Double-precision write. An unrecognized protocol returns false before any backend is
        /// touched.
        /// </summary>
        public bool Write(string address, double value)
        {
            switch (Protocol)
            {
                case KeyenceProtocolType.KeyenceMCBinary:
                    return mcbinary.Write(address, value).IsSuccess;
                case KeyenceProtocolType.KeyenceMCASCII:
                    return mcascii.Write(address, value).IsSuccess;
                case KeyenceProtocolType.KeyenceLink:
                    return keyencelink.Write(address, value);
                default:
                    return false;
            }
        }

        /// <summary>
        /// C# picks this overload over the DataType overload whenever only an address and a string
        /// are given. The two MC backends get just the address and text.
        /// </summary>
        public bool Write(string address, string value)
        {
            switch (Protocol)
            {
                case KeyenceProtocolType.KeyenceMCBinary:
                    return mcbinary.Write(address, value).IsSuccess;
                case KeyenceProtocolType.KeyenceMCASCII:
                    return mcascii.Write(address, value).IsSuccess;
                case KeyenceProtocolType.KeyenceLink:
                    // The link backend's string write takes a third argument, and
                    // LinkDataType.None is passed for it here; the two-argument MC calls have no
                    // such argument.
                    return keyencelink.Write(address, value,LinkDataType.None);
                default:
                    return false;
            }
        }
    }
}
