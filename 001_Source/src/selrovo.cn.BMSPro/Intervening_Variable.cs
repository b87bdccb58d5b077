/*
 * Builds the byte frames sent to the battery management board, sends them over a serial port or
 * CAN, and keeps the replies in shared static buffers. Builders such as getCmds, setOV and
 * WriteRegister lay out a header, a command byte, parameters, an XOR checksum of bytes 3 to 5 and
 * a closing 0xF5. When CommType is 3 they also swap byte 1 to 0xD6. SendData sends a frame; on the
 * serial path it waits 300 ms and reads with DataReceived, resending while no reply arrives if
 * IsRead is set. ReceviDataExtend then copies replies that start with 0xEA into a per-command
 * buffer, and ReadAllData runs five such reads in a fixed order. The class also holds parameter
 * address constants and static references to forms and UI state used across the program.
 */
using log4net;

using System;
using System.Collections.Generic;
using System.Net.Sockets;

using System.IO.Ports;

namespace selrovo.cn.BMSPro
{
    //其中包含了很多通用方法
    public class Intervening_Variable
    {
        //整个BMS电芯总电量
        public static int RemFullCap = 0;
        //整个BMS电芯总设计容量
        public static int RemFullCapDesign = 0;
        //单个电芯电量
        public static int Remcap = 0;

        /// <summary>
        /// DataReceived points this at the whole reply array when byte 5 is 0x02, 0x03, 0x04 or
        /// 0x74. Each new match replaces the reference, so code still holding the previous array
        /// keeps the old data.
        /// </summary>
        public static byte[] rev_bytes = null;
        public static byte[] current_rev_bytes = null;
        /// <summary>
        /// DataReceived points this at replies whose byte 5 is 0x75, replacing the previous
        /// reference.
        /// </summary>
        public static byte[] e_rev_bytes = null;

        public static System.Windows.Forms.Timer main_time = null;

        public static HZH_Controls.Controls.UCProcessLine uCProcessLine = null;

        /// <summary>
        /// SendData sets this to byte 5 of each frame, the command code, before it sends the frame.
        /// </summary>
        public static byte flags = 0;

        //IIC通讯
        public static byte[] getCmds(byte arr)
        {
            // Read frame for command arr: header EB D2 01 04 FF, the command byte, the checksum
            // and end marker 0xF5. For arr = 0x07 the checksum is 0x04 ^ 0xFF ^ 0x07 = 0xFC,
            // giving EB D2 01 04 FF 07 FC F5.
            byte[] b = new byte[8] { 0xEB, 0xD2, 0x01, 0x04, 0xFF, (byte)arr, 0x00 , 0xF5};
            // The checksum covers only bytes 3 to 5, so it depends on the command byte alone. It
            // is computed before byte 1 may change below.
            b[6] = checkxorsum(b, 3, 3);
            // With CommType 3 the second header byte becomes 0xD6. The checksum stays valid
            // because byte 1 lies outside its range.
            if (CommType == 3)
            {
                b[1] = 0xD6;
            }
            return b;
        }

        //获取加密的参数
        public static byte[] getParmas(byte cmd)
        {
            // Builds exactly the same frame as getCmds, with cmd in byte 5.
            byte[] b = new byte[8] { 0xEB, 0xD2, 0x01, 0x04, 0xFF, cmd, 0x00 , 0xF5};
            b[6] = checkxorsum(b, 3, 3);
            if (CommType == 3)
            {
                b[1] = 0xD6;
            }
            return b;
        }

        /// <summary>
        /// An independent function is added.
        /// This function is used to set the Cell Balance information.
        /// </summary>
        /// <param name="blv">Cell balance voltage</param>
        /// <param name="bld">Cell balance difference in voltage</param>
        /// <param name="delay">delay seconds(1~255)</param>
        /// <returns>return the full commands</returns> 
        public static byte[] setBALV(int blv, int bld, int delay, byte register) {
            // blv goes out big-endian in bytes 6 and 7, so 3600 = 0x0E10 gives 0x0E, 0x10. bld and
            // delay keep only their low byte, so 256 is sent as 0. The register byte at index 9
            // says which setting this 0x76 frame carries.
            byte[] b = new byte[13] { 0xEB, 0xD2, 0x01, 0x04, 0xFF, 0x76, (byte)(blv >> 8), (byte)(blv), (byte)bld, register, (byte)delay, 0x00, 0xF5 };
            // For command 0x76 the checksum is 0x04 ^ 0xFF ^ 0x76 = 0x8D. setOV and set0x22 use
            // the same value, since the parameters are not covered.
            b[11] = checkxorsum(b, 3, 3);
            if (CommType == 3) {
                b[1] = 0xD6;
            }
            return b;
        }
        
        public static byte[] WriteRegister(byte[] reg)
        {

            // Layout: 5 header bytes, command 0x79, payload length, the payload, checksum and
            // 0xF5, so n payload bytes make a 9 + n byte frame. For example, 3 bytes give a
            // 12-byte frame with the checksum at index 10 and 0xF5 at 11.
            byte[] b = new byte[9 + reg.Length];
            b[0] = 0xEB;
            b[1] = 0xD2;
            b[2] = 0x01;
            b[3] = 0x04;
            b[4] = 0xFF;
            b[5] = 0x79;
            // Only the low byte of the length is sent, so a payload over 255 bytes reports a
            // wrapped length.
            b[6] = (byte)reg.Length;

            for (int i = 0; i < reg.Length; i++)
                b[7 + i] = reg[i];

            // Although computed after the payload is copied, the checksum still reads only bytes 3
            // to 5, giving 0x04 ^ 0xFF ^ 0x79 = 0x82 for every payload.
            b[7 + reg.Length] = checkxorsum(b, 3, 3);
            b[7 + reg.Length + 1] = 0xF5;
            if (CommType == 3) {
                b[1] = 0xD6;
            }
            return b;
        }


        /// <summary>
        /// 写Eeprom寄存器指令
        /// </summary>
        /// <param name="reg">EEprom寄存器地址</param>
        /// <returns>返回 写Eeprom寄存器指令</returns>
        public static byte[] WriteEeprom(byte[] reg)
        {

            // Same layout as WriteRegister with command 0x80. Length 5 + 4 + n puts the checksum
            // (0x04 ^ 0xFF ^ 0x80 = 0x7B) at index n + 7 and 0xF5 at n + 8.
            byte[] b = new byte[5 + 4 + reg.Length];
            b[0] = 0xEB;
            b[1] = 0xD2;
            b[2] = 0x01;
            b[3] = 0x04;
            b[4] = 0xFF;
            b[5] = 0x80;
            b[6] = (byte)reg.Length;
            for (int i = 0; i < reg.Length; i++) { 
                b[7+i] = reg[i];
            }

            b[5 + 4 + reg.Length - 2] = checkxorsum(b, 3, 3);
            b[5 + 4 + reg.Length - 1] = 0xF5;
            if (CommType == 3) {
                b[1] = 0xD6;
            }
            return b;
        }

        public static byte[] EraseEEprom(byte[] reg)
        {

            byte[] b = new byte[5 + 4 + reg.Length];
            b[0] = 0xEB;
            b[1] = 0xD2;
            b[2] = 0x01;
            b[3] = 0x04;
            b[4] = 0xFF;
            b[5] = 0x79;
            b[6] = (byte)reg.Length;
            // reg must hold at least five bytes: reg[0] to reg[4] go to indices 7 to 11, the
            // checksum to 12 and 0xF5 to 13. Index 13 is the frame's last byte when reg has
            // exactly five entries. The command byte is 0x79, as in WriteRegister.
            b[7] = reg[0];
            b[8] = reg[1];
            b[9] = reg[2];
            b[10] = reg[3];
            b[11] = reg[4];
            b[12] = checkxorsum(b, 3, 3);
            b[13] = 0xF5;
            if (CommType == 3) {
                b[1] = 0xD6;
            }
            return b;
        }
        public static byte[] setOV(int delay, int ov, int ovr ,byte register, byte flag)
        {
            // ov and ovr are sent big-endian in bytes 6-7 and 10-11, delay as one byte at 8,
            // register at 9 and flag at 12. The checksum goes to index 13.
            byte[] b = new byte[15] { 0xEB, 0xD2, 0x01, 0x04, 0xFF, 0x76, (byte)(ov >> 8), (byte)(ov), (byte)delay,register, (byte)(ovr >> 8), (byte)(ovr), flag, 0x00, 0xF5 };
            b[13] = checkxorsum(b, 3, 3);
            if (CommType == 3) {
                b[1] = 0xD6;
            }
            return b;
        }

        //0x76
        //0x22
        //EB+D2+01+04+FF+76+EN_MOS+LD_UVR+CHG_OVR+REG+CUCH+OCRA+BALS+EOW+EOT3+SUM+F5
        //0xEB+0xD2+0x01+0x04+0xFF+0x76+EN_MOS+LD_UVR+CHG_OVR+REG+CUCH+OCRA+BALS+EOW+EOT3+SUM+0xF5
        public static byte[] set0x22(int enmos, int ld_uvr, int chg_ovr, int chs, int ocra, int bals,int eow, int eot3, byte register)
        {
            // Each argument keeps only its low byte. The byte order differs from the parameter
            // order: register sits at index 9 and chs at 10, matching the layout comment above.
            byte[] b = new byte[17] { 0xEB, 0xD2, 0x01, 0x04, 0xFF, 0x76, (byte)enmos,(byte)ld_uvr,(byte)chg_ovr,(byte)register
            , (byte)chs, (byte)ocra, (byte)bals,(byte)eow ,(byte)eot3,  0x00, 0xF5 };
            b[15] = checkxorsum(b, 3, 3);
            if (CommType == 3) {
                b[1] = 0xD6;
            }
            return b;
        }
      

      
        //下位机命令控制
        public static int sendcmdff(byte b)
        {
            // Returns -1 without sending when the port is closed. Only the send is checked; no
            // reply is read here.
            if (!com_serialport.IsOpen)
                return -1;
            byte[] buf = getCmds(b);
            int start = SendRS485DataApi(buf, 8);
            if (start == 0)
                return (0);
            return (-1);
        }

        public static float StrToFloat(string FloatString)
        {
            // Returns 0 both for null and for text that float.TryParse rejects, so a failed parse
            // looks the same as a real zero. Parsing follows the current culture's number format.
            if (FloatString != null)
            {
                float resluts = 0;
                if (float.TryParse(FloatString.ToString(), out resluts))
                {
                    return resluts;
                }
                return 0;
            }
            return 0;
        }


        //软件认证
        public static byte[] getSoftV(float vluae, int flag)
        {
            byte[] buf = new byte[40];
            return buf;
        }


        //IIC 校验和
        public static byte checkxorsum(byte[] arr, int indxex, int len)
        {
            // XORs len bytes starting at indxex. A len of 0 gives 0, and a range that runs past
            // the end of arr throws.
            byte z = 0x00;
            for (int l = indxex; l < (indxex + len); l++)
            {
                z ^= arr[l];
            }
            return z;
        }

        public static int GetbitValue(byte input, int index)
        {
            // Any index above 1 returns -1.
            if (index > 1)
            {
                return -1;
            }
            else
            {
                int value = input << (0 - index);//先左移 0与1去掉
                return value;
            }
        }


        public static byte ConvertBCDToInt(byte b)
        {
            // Packed BCD: the high nibble is tens and the low nibble ones, so 0x25 gives 25.
            // Nibbles above 9 are not rejected: 0x1A gives 1*10 + 10 = 20.
            byte a = (byte)((b >> 4) & 0x0f);
            byte c = (byte)(b & 0x0f);
            return (byte)(a * 10 + c);
        }

        //清空串口
        public static void CleranSerialPort()
        {
            // Reads and discards whatever the port has buffered, so an earlier reply is not taken
            // as the answer to the next command. Any exception is ignored.
            try
            {
                if (com_serialport != null)
                {
                    int count = com_serialport.BytesToRead;
                    byte[] buf = new byte[count];
                    if (count > 0)
                        com_serialport.Read(buf, 0, count);
                }
            }
            catch (Exception)
            {
            }
        }

        //发送数据
        public static int SendRS485DataApi(byte[] data, int length)
        {
                   
            // Returns -1 for null data, zero length or an IOException. It returns 0 when the port
            // is null or closed even though nothing was written, so a 0 does not prove a send.
            if (length == 0 || data == null)
            {
                return -1;
            }
            try
            {
                if (com_serialport == null)
                {
           
                    return 0;
                }
                if (com_serialport.IsOpen)
                {
                    // Old input is drained first and the reply is marked pending. DataReceived
                    // sets IsReviceFinsh back to true once it accepts a packet.
                    CleranSerialPort();
                    IsReviceFinsh = false;
                    com_serialport.Write(data, 0, length);
                }
            }
            catch (System.IO.IOException)
            {
                return -1;
            }

            return 0;
        }

        //485 IIC 串口数据接收
        public static byte[] DataReceived()
        {

            try
            {
                if (com_serialport != null)
                {
                    // Takes all bytes available at this moment as one packet; a reply still
                    // arriving is cut short or missed. SendData waits 300 ms before calling this.
                    int count = com_serialport.BytesToRead;
                    byte[] buf = new byte[count];
                    if (count > 0 && com_serialport.Read(buf, 0, count) != 0)
                    {
                        // Accepts a packet only if it has at least 6 bytes and at least as many
                        // bytes as byte 3 declares; for example, byte 3 = 0x20 needs 32 or more. A
                        // rejected packet returns null, and its bytes are already consumed.
                        if (buf.Length >= 6 && !(buf.Length < buf[3]))
                        {
                            IsRevice = 0;
                            // Byte 5 is the command code. Replies with other codes are not stored
                            // here, but they are still returned and still mark the reply finished.
                            switch (buf[5])
                            {
                                case 0x02:
                                case 0x03:
                                case 0x04:
                                case 0x74:
                                    {
                                        rev_bytes = null;
                                        rev_bytes = buf;
                                        break;
                                    }
                                case 0x75:
                                    {
                                        e_rev_bytes = null;
                                        e_rev_bytes = buf;
                                        break;
                                    }
                            }
                            IsReviceFinsh = true;
                            return buf;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            // null means nothing was available, the packet failed the length check, or an
            // exception was swallowed.
            return null;
        }


        /// <summary>
        /// 计算CRC。
        /// </summary>
        /// <param name="crcPoly">CRC多项式公式</param>
        /// <param name="data">要计算的数据包。</param>
        /// <returns>CRC校验和。</returns>
        public static int CRC8CCITT(byte crcPoly, byte[] data)
        {
            Byte crc = 0x85;
            // Works on a clone because the loop shifts the bytes of a in place, which leaves the
            // caller's array unchanged. An empty array throws at a[0].
            Byte[] a = (Byte[])data.Clone();
            Byte data1 = 0x00;//当前字节
            Byte crcbit = 0x00;//当前CRC位
            // The running value starts as the first byte XOR 0x85.
            data1 = (Byte)(a[0] ^ (byte)crc);//获得当前字节与CRC的异或
            int h;
            // Each later byte is shifted in most significant bit first, one bit per step, eight
            // steps per byte.
            for (int l = 1; l <= (data.Length - 1); l++)
            {
                for (int i = 0; i < 8; i++)
                {

                    if ((data1 & 0x80) == 0x00)
                    {
                        //如果当前字节最高位为0
                        data1 <<= 1;//左移一位
                        data1 |= ((a[l] & 0x80) == 0x80 ? (byte)1 : (byte)0);//把CRC的下一位移动当前字节最末位
                        a[l] <<= 1;
                    }
                    else
                    {
                        // 0x85 has bit 7 set, so this XOR clears bit 7. The i-- repeats the same
                        // step, which then shifts, so every byte still gets exactly eight shifts.
                        // Example: {0x00, 0x00} starts at 0x85, this XOR zeroes it, and eight zero
                        // shifts leave 0.
                        data1 = (Byte)(data1 ^ crc);
                        i--;
                    }
                }
            }
            // The value is returned as is, in the range 0 to 255. For a single-byte input no bits
            // are processed, and the result is data[0] ^ 0x85.
            crcbit = data1;
            h = crcbit;
            return h;
        }


        ///
        /// 按数值拆分数组
        ///
        /// 要拆分的数据
        /// 分隔值
        /// 
        public static List<int[]> SplitArray(byte[] array, int splitNumber)
        {
            // Splits on every occurrence of the byte splitNumber and drops the separators:
            // {1,0,2,3,0} with 0 gives [1] and [2,3]. A leading or doubled separator yields an
            // empty piece; a trailing one does not. An empty array gives an empty list, and a
            // value outside 0 to 255 returns the whole array as one piece.
            var result = new List<int[]>();
            int start = 0;

            while (start < array.Length)
            {
                int index = (splitNumber >= 0 && splitNumber <= 255) ? Array.IndexOf(array, (byte)splitNumber, start) : -1;
                if (index == -1)
                {
                    index = array.Length;
                }

                int[] sub = new int[index - start];
                // Array.Copy widens each byte into the int array.
                Array.Copy(array, start, sub, 0, sub.Length);
                result.Add(sub);

                start = index + 1;
            }

            return result;
        }


        public static void ReadAllData()
        {
            // Each read goes through SendData, which on the serial path waits at least 300 ms per
            // attempt, so this call blocks for about 1.5 s or longer. Replies land in
            // foundation_data_07, supplenment_data_70, exten_data_0b, waring_data_0d and
            // exten_supplenment_data_6e.
            sendcmdff07();
            sendcmdff70();//读均衡
            sendcmdff0B();
            sendcmdff0D();
            sendcmdff6E();
            // Drains anything left over after the last reply.
            CleranSerialPort();
        }

        public static int  sendcmdff6E()
        {
            int ret;
            // Read commands use header EA D1 instead of EB D2. Checksum: 0x04 ^ 0xFF ^ 0x6E =
            // 0x95.
            byte[] cmds = new byte[8] { 0xEA, 0xD1, 0x01, 0x04, 0xFF, 0x6E, 0x00, 0xF5 }; ;
            cmds[6] = checkxorsum(cmds, 3, 3);
            if (CommType == 3) {
                cmds[1] = 0xD6;
            }
            // WriteRegisterBach always returns 0, so this returns 0 whether or not a reply
            // arrived.
            ret = WriteRegisterBach(cmds);
            if (ret == 0) {
                return (0);
            } else
                return (-1);
        }
        /// <summary>
        /// 发送0x0D
        /// </summary>
        /// <returns></returns>
        public static int sendcmdff0D()
        {
            int ret;
            // Checksum: 0x04 ^ 0xFF ^ 0x0D = 0xF6. A reply starting with 0xEA is copied into
            // waring_data_0d.
            byte[] cmds = new byte[8] { 0xEA, 0xD1, 0x01, 0x04, 0xFF, 0x0D, 0x00,0xF5 }; ;
            cmds[6] = checkxorsum(cmds, 3, 3);
            if (CommType == 3) {
                cmds[1] = 0xD6;
            }
            ret = WriteRegisterBach(cmds);
            if (ret == 0)
            {
                return (0);
            } else
                return (-1);
        }



        /// <summary>
        /// 发送0x07
        /// </summary>
        /// <returns></returns>
        public static int sendcmdff07()
        {
            int ret;
            // Checksum 0xFC. A reply starting with 0xEA is copied into foundation_data_07.
            byte[] cmds = new byte[8] { 0xEA, 0xD1, 0x01, 0x04, 0xFF, 0x07, 0x00 ,0xF5};
            cmds[6] = checkxorsum(cmds, 3, 3);
            if (CommType == 3) {
                cmds[1] = 0xD6;
            }
            ret = WriteRegisterBach(cmds);
            if (ret == 0) {
                return (0);
            }else 
            return (-1);
        }





        public static int sendcmdff70()
        {
            int ret;
            // Checksum: 0x04 ^ 0xFF ^ 0x70 = 0x8B. A reply starting with 0xEA is copied into
            // supplenment_data_70.
            byte[] cmds = new byte[8] { 0xEA, 0xD1, 0x01, 0x04, 0xFF, 0x70, 0x00, 0xF5 }; ;
            cmds[6] = checkxorsum(cmds, 3, 3);
            if (CommType == 3) {
                cmds[1] = 0xD6;
            }
            ret = WriteRegisterBach(cmds);
            if (ret == 0)
            {
                return (0);
            }
            else
                return (-1);
        }


        /// <summary>
        /// 发送0x0B
        /// </summary>
        /// <returns></returns>
        public static int sendcmdff0B()
        {
            int ret;
            // Checksum: 0x04 ^ 0xFF ^ 0x0B = 0xF0. A reply starting with 0xEA is copied into
            // exten_data_0b.
            byte[] cmds = new byte[8] { 0xEA, 0xD1, 0x01, 0x04, 0xFF, 0x0B, 0x00,0xF5 }; ;
            cmds[6] = checkxorsum(cmds, 3, 3);
            if (CommType == 3) {
                cmds[1] = 0xD6;
            }
            ret = WriteRegisterBach(cmds);
            if (ret == 0)
            {
                return (0);
            } else 
                return (-1);
        }

        private static List<byte> buffer = new List<byte>(300);


        /// <summary>
        /// 0375 写数据
        /// </summary>
        /// <param name="buf"></param>
        /// <returns></returns>
        public static int WriteRegisterBach(byte[] buf)
        {
            // Hands the frame to SendData, whose errors are swallowed, and reports 0 regardless of
            // the outcome.
            SendData(buf);

            return 0;
        }

        /// <summary>
        /// 中文状态标识
        /// </summary>
        public static bool IsChinese { get => CommonMethods.myLang == Language.Chinese; internal set => CommonMethods.myLang = value ? Language.Chinese : Language.English; }

        /// <summary>
        /// A value of 3 makes every frame builder here replace byte 1 with 0xD6.
        /// </summary>
        public static int CommType { get; internal set; }
        public static void SendData(byte[] buf)
        {
            try
            {
                // sectCmd keeps the outgoing frame because buf is overwritten by the reply, and
                // resends need the original.
                byte[] sectCmd = buf;
                // Recorded before sending, so flags holds the command even when no reply comes.
                flags = buf[5];

                // canopened 0 selects serial and 1 selects CAN; any other value sends nothing.
                if (CanUtil.canopened == 0) {
                    SendRS485DataApi(buf, buf.Length);
                    // Fixed 300 ms wait for the board to answer before the single read in
                    // DataReceived.
                    System.Threading.Thread.Sleep(300);
                    buf = DataReceived();
                    // When IsRead is set, a missing reply triggers resends of the same frame, each
                    // followed by another 300 ms wait.
                    if (IsRead) {
                        while (buf == null) {
                            SendRS485DataApi(sectCmd, sectCmd.Length);
                            System.Threading.Thread.Sleep(300);
                            buf = DataReceived();
                            // Idex is static and counts resends across calls. The loop stops once
                            // Idex reaches 2, and Idex is cleared only after it passes 2.
                            Idex++;
                            if (Idex >= 2)
                                break;
                        }

                        if (Idex > 2)
                            Idex = 0;
                    }
                    // With still no reply, nothing is stored and the previous buffer contents
                    // stay.
                    if (buf == null)
                        return;
                    //处理签名返回数据
                    ReceviDataExtend(buf);
                } else if (CanUtil.canopened == 1) //can 通讯方式
                {

                    // On CAN the frame is only sent; this path reads and stores no reply.
                    CanUtil.sendCanData(buf);
                }
            }
            catch (Exception)
            {
            }
        }


        //处理数据

        public static void ReceviDataExtend(byte[] readbuf)
        {
            // Only replies starting with 0xEA and with 0xFF at index 4 are stored. Byte 5 selects
            // the buffer: 7, 11, 13, 110 and 112 are 0x07, 0x0B, 0x0D, 0x6E and 0x70.
            if (readbuf[0] == 0xEA)
            {
                int datalength = readbuf[3];
                if (readbuf[4] == 0xFF)
                {
                    switch (readbuf[5])
                    {
                        case 7: 
                            // The whole reply is copied over the start of a 255-byte buffer. A
                            // longer reply throws, and SendData's catch swallows the exception.
                            Array.Copy(readbuf, foundation_data_07, readbuf.Length);
                            break;
                        case 11:
                            Array.Copy(readbuf, exten_data_0b, readbuf.Length);
                            break;
                        case 13:                       
                            Array.Copy(readbuf, waring_data_0d, readbuf.Length);
                            break;
                        case 110:
                            Array.Copy(readbuf, exten_supplenment_data_6e, readbuf.Length);
                            break;
                        case 112:
                            Array.Copy(readbuf, supplenment_data_70, readbuf.Length);
                            break;
                    }
                }
            }
        }
       
        /// <summary>
        /// 充电过流1
        /// </summary>
        public static int CHGOC1_ADDR = 1;
        /// <summary>
        /// 过压保护
        /// </summary>
        public static int OV_ADDR = 2;
        /// <summary>
        /// 过压保护延时
        /// </summary>
        public static int OV_DLY_ADDR = 3;
        /// <summary>
        /// 欠压保护
        /// </summary>
        public static int UV_ADDR = 4;
        /// <summary>
        /// 欠压保护延时
        /// </summary>
        public static int UV_DLY_ADDR = 5;
        /// <summary>
        /// 压差过高保护
        /// </summary>
        public static int OV_H_ADDR = 6;
        /// <summary>
        /// 压差过低保护
        /// </summary>
        public static int UV_H_ADDR = 7;
        /// <summary>
        /// 过流1
        /// </summary>
        public static int OC_ADDR = 8;
        /// <summary>
        /// 从过流至保护动作延时
        /// </summary>
        public static int OC_DLY_ADDR = 9;

        //EB+D2+15+09+5A+15+Flag+D7+Delay+Eh+El+F9+Ah+Al+00+EF+00+0B+Sum+F5
        public static int OT_DSGH_ADDR = 10;
        /// <summary>
        /// Like every address field here, this is a non-readonly static int, so an assignment
        /// anywhere in the program changes it for all users.
        /// </summary>
        public static int OT_DSGH_REV_ADDR = 11;
        public static int OT_DSGL_ADDR = 12;
        public static int OT_DSGL_REV_ADDR = 13;
        public static int OT_CHGH_ADDR = 14;
        /// <summary>
        /// 充电高温恢复阀值
        /// </summary>
        public static int OT_CHGH_REV_ADDR = 15;
        public static int OT_CHGL_ADDR = 16;
        public static int OT_CHGL_REV_ADDR = 17;
        /// <summary>
        /// 电池间均衡的开启阈值
        /// </summary>
        public static int B_S_ADDR = 18;
        /// <summary>
        /// 电池间均衡的开启差值
        /// </summary>
        public static int B_DIF_ADDR = 19;
        /// <summary>
        /// 放电过流保护1
        /// </summary>
        public static int DSGOC1_ADDR = 20;
        /// <summary>
        /// 从放电过流保护触发至动作延时
        /// </summary>
        public static int DSGOC1DLY_ADDR = 21;
        /// <summary>
        /// 从充电过流保护触发至动作延时
        /// </summary>
        public static int CHGOC1DLY_ADDR = 22;
        /// <summary>
        /// 短路保护阈值
        /// </summary>
        public static int SC_ADDR = 23;
        /// <summary>
        /// 短路保护延时
        /// </summary>
        public static int SCDLY_ADDR = 24;
        /// <summary>
        /// 过流保护释放延时
        /// </summary>
        public static int OVCBDLY_ADDR = 25;
        public static int UVCBDLY_ADDR = 26;
        /// <summary>
        /// 均衡开启温度
        /// </summary>
        public static int EVOT_ADDR = 27;
        public static int EVOT_CB_ADDR = 28;
        public static int EVLT_ADDR = 29;
        public static int EVLT_CB_ADDR = 30;
        /// <summary>
        /// 充电过流保护阈值2
        /// </summary>
        public static int CHGOC2_ADDR = 31;

        //////////////////////////////////////////////////////

        public static int EXPANDCONFIG_ADDR = 32 * 9;

        /// <summary>
        /// These values restart at small numbers after EXPANDCONFIG_ADDR (32 * 9 = 288) and overlap
        /// the earlier ones; for example, TOV_ADDR and OV_ADDR are both 2.
        /// </summary>
        public static int TOV_ADDR = 2;  
        public static int TOVC_ADDR = 4; 
        public static int TUV_ADDR = 6; 
        public static int TUVC_ADDR = 8; 
        public static int TOV_DLY_ADDR = 10; 
        public static int TUV_DLY_ADDR = 11; 
        public static int CHGOCAutoCbInterval_ADDR = 12; 
        public static int CHGOCAutoCbCounter_ADDR = 13; 
        public static int DSGOCAutoCbInterval_ADDR = 14; 
        public static int DSGOCAutoCbCounter_ADDR = 15; 
        public static int STATIC_BLANCE_TIME_ADDR = 16; 
        public static int CHGLCur_ADDR = 17; 
        public static int TOVCB_DLY_ADDR = 18; 
        public static int TUVCB_DLY_ADDR = 19;
        /////////////////////2018-2-24


        public static int EXPANDCONFIG1_ADDR = EXPANDCONFIG_ADDR+20;
        /// <summary>
        /// EXPANDCONFIG1_ADDR above is 288 + 20 = 308. Static initializers run in text order, so it
        /// must stay below EXPANDCONFIG_ADDR to read 288 rather than 0.
        /// </summary>
        public static int ShutdownVlg_ADDR =20; 
        public static int ShutdownDelay_ADDR = 21; 
        public static int MOSOT_ADDR = 23; 
        public static int MOSOTCb_ADDR = 24; 
        public static int MOSOTDelay_ADDR = 25; 
        public static int SEF_DSG_ADDR = 26;


        public static int CYL_CAP_PRT_ADDR = 27;
        public static int CAP_VLG_ADDR = 28;
        /////
        public static int ALAM_ADDR = 32 * 10;

        public static int TOV_ALAM_ADDR = 1;
        public static int TUV_ALAM_ADDR = 3;
        public static int OV_ALAM_ADDR = 5;
        public static int UV_ALAM_ADDR = 6;
        public static int CHGOC_ALAM_ADDR = 7;
        public static int DSGOC_ALAM_ADDR = 8;
        public static int OTCH_ALAM_ADDR = 9;
        public static int OTCL_ALAM_ADDR = 10;
        public static int OTDH_ALAM_ADDR = 11;
        public static int OTDL_ALAM_ADDR = 12;
        public static int GJDON_TEMP_ADDR = 13;
        public static int GJDCB_TEMP_ADDR = 14;
        public static int UCBAL_ALAM_ADDR = 15;
        public static int UCBALCB_ALAM_ADDR = 17;
        public static int EVOT_ALAM_ADDR = 19;
        public static int EVLT_ALAM_ADDR = 20;
        public static int SOCL_ALAM_ADDR = 21;
        public static int HEAT_ADDR = 22;
        public static int HEAT_CB_ADDR = 23;


        /// <summary>
        /// Static slots holding single form and panel instances so any part of the program can
        /// reach them. All start as null and must be assigned before use; mianForm and bmsMain
        /// share the type BmsMain.
        /// </summary>
        public static BmsMain mianForm = null;
        public static BmsMain bmsMain = null;
        public static FrmProtect frmProtect = null;
        public static PramentSetData pramentSetData = null;
        public static FrmUpdate frmUpdate = null;
        public static NewHistoryForm newHistoryForm = null;
        public static MotorForm motorForm = null;


        public static System.Windows.Forms.Label lb_state = null;
        public static BmsState bmsState = null;
        public static BmsProduct bmsProduct = null;
        public static BmsHistory bmsHistory = null;
        public static BmsParamter bmsParamter = null;
        public static BmsPrejectSetting bmsPreject = null;


        public static int Pack_type = 0;
       

        /// <summary>
        /// The single serial port the helpers use. CleranSerialPort and DataReceived skip it when
        /// null, and SendRS485DataApi returns 0 for it.
        /// </summary>
        public static System.IO.Ports.SerialPort com_serialport = null;

        public static string PortName = "";
        /// <summary>
        /// 是否开启添加电芯数据
        /// </summary>
        public static bool IsAddCellInfo = false;


        /// <summary>
        /// 主界面是否开始获取数据
        /// </summary>
        public static bool isMainGetData = true;
        //是否接受完一包数据
        public static bool IsReviceFinsh = true;

        public static string sampling_resister = "";
        public static string adc2_k = "1000";
        public static int cell_number = 16;

        //事件驱动


        public static System.Timers.Timer timer1 = null;

        //tabar控制
        public static BmsTabar tabar = null;

        /// <summary>
        /// Password that Manager.button1_Click compares the typed text against; it is empty until
        /// assigned.
        /// </summary>
        public static string pwd = "";

        public static bool IsLugFlag = true;

        //签名数据
        public static byte[] exten_data_0b = new byte[255];

        //警告数据
        public static byte[] waring_data_0d = new byte[255];

        //基础数据
        public static byte[] foundation_data_07 = new byte[255];

        //扩展补充数据
        public static byte[] exten_supplenment_data_6e = new byte[255];

        //补充数据
        public static byte[] supplenment_data_70 = new byte[255];

        /// <summary>
        /// DataReceived resets this to 0 whenever it accepts a packet.
        /// </summary>
        public static int IsRevice = 0;

        /// <summary>
        /// Resend counter used by SendData; it keeps its value between calls.
        /// </summary>
        public static int Idex = 0;

        /// <summary>
        /// When true, SendData resends a frame while no reply is read, up to the Idex limit.
        /// </summary>
        public static bool IsRead = true;
    }
}
