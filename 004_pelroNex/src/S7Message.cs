/*
 * Holds a message whose fixed 4-byte head carries the frame length, so a reader can fill
 * HeadBytes, check them, then learn how many content bytes follow before filling ContentBytes. All
 * three byte arrays are plain caller-set holders.
 */
using pelroNex.Common;
using static PublicFunction.PublicFunction;


namespace pelroNex
{
    public class S7Message : INetMessage
    {
        public int ProtocolHeadBytesLength
        {
            get
            {
                return 4;
            }     
        }

        byte[] _headBytes;
        public byte[] HeadBytes
        {
            set
            {
                _headBytes = value;
            }
            get
            {
                return _headBytes;
            }
        }

        byte[] _contentBytes;
        public byte[] ContentBytes
        {
            set
            {
                _contentBytes = value;
            }
            get
            {
                return _contentBytes;
            }
        }

        /// <summary>
        /// 检查头子节是否合法的令牌
        /// </summary>
        public bool CheckHeadBytesLegal(byte[] token)
        {
            if (HeadBytes == null) return false;

            // Only the first two head bytes are compared, so a head starting 3, 0 passes whatever
            // follows.
            if (HeadBytes[0] == 3 && HeadBytes[1] == 0) return true;
            else return false;
        }

        /// <summary>
        /// 获取头子节里的命令数据字节长度
        /// </summary>
        public int GetContentLengthByHeadBytes()
        {
            // Bytes 2 and 3 form a big-endian length that counts the 4 head bytes, so those are
            // subtracted: head 03 00 00 1F gives 31 - 4 = 27. A missing or shorter head gives 0.
            if (HeadBytes?.Length >= 4)
                return (HeadBytes[2] * 256 + HeadBytes[3]) - 4;
            else
                return 0;
        }

        /// <summary>
        /// Returns 0 for every message; no identity is read from the head.
        /// </summary>
        public int GetHeadBytesIdentity()
        {
            return 0;
        }

        byte[] _sendBytes;
        public byte[] SendBytes
        {
            get
            {
                return _sendBytes;
            }
            set
            {
                _sendBytes = value;
            }
        }
    }
}
