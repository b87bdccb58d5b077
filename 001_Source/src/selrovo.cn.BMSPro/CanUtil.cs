using System;
using System.Collections.Generic;
using selrovo.cn.BMSModels;

namespace selrovo.cn.BMSPro
{
    /// <summary>
    /// CAN 通讯（ZLG 接口）。BMS 帧与 CAN 帧的约定：
    /// 发送：一条 BMS 请求按顺序切成经典 CAN 帧，ID 0x670，每帧最多 8 字节（最后一帧为余下字节）。
    /// 接收：只收 ID 0x671（程序的滤波即设为 0x671），各帧数据按顺序拼接；首字节须为 EB 或 BD，否则丢弃。
    /// 0x1D 应答（[4]=0x77,[5]=0x1D，[6]=电芯数 N）在收满 92+2N 个数据字节后以 F5 结束（中间可有校验字节）；
    /// 其他帧在收到至少 8 字节且最后一个字节为 F5 时结束。拼好的整帧交给 ReceviData。
    /// </summary>
    public static class CanUtil
    {
        public const uint SendId = 0x670;
        public const uint ReceiveId = 0x671;

        public static int canopened = 0;
        public static CommSet set;
        public static IntPtr device_handle;
        public static IntPtr channel_handle;
        public static CanHomeDelegate ReceviData;

        private static readonly List<byte> frame = new List<byte>();

        /// <summary>
        /// 发送 BMS 数据（按 8 字节分帧）
        /// </summary>
        public static void sendCanData(byte[] data)
        {
            int count = (data.Length + 7) / 8;
            ZCAN_Transmit_Data[] can_data = new ZCAN_Transmit_Data[count];
            for (int i = 0; i < count; i++)
            {
                can_data[i].frame.can_id = SendId;
                can_data[i].frame.can_dlc = (byte)Math.Min(8, data.Length - i * 8);
                can_data[i].frame.data = new byte[8];
                Array.Copy(data, i * 8, can_data[i].frame.data, 0, can_data[i].frame.can_dlc);
            }
            Method.ZCAN_Transmit(channel_handle, can_data, (uint)count);
        }

        public static void can_send(byte[] data)
        {
            sendCanData(data);
        }

        /// <summary>
        /// 接收线程回调：拼接 0x671 帧，收齐一条 BMS 帧后回调 ReceviData
        /// </summary>
        public static void AddCanData(ZCAN_ReceiveFD_Data[] data, uint len)
        {
            for (uint i = 0; i < len; i++)
            {
                if (data[i].frame.can_id != ReceiveId)
                {
                    continue;
                }
                byte[] complete = null;
                lock (frame)
                {
                    for (int j = 0; j < data[i].frame.len; j++)
                    {
                        if (frame.Count == 0 && data[i].frame.data[j] != 0xEB && data[i].frame.data[j] != 0xBD)
                        {
                            continue;
                        }
                        frame.Add(data[i].frame.data[j]);
                        if (IsComplete())
                        {
                            complete = frame.ToArray();
                            frame.Clear();
                        }
                    }
                }
                if (complete != null && ReceviData != null)
                {
                    ReceviData(complete);
                }
            }
        }

        private static bool IsComplete()
        {
            if (frame[frame.Count - 1] != 0xF5 || frame.Count < 8)
            {
                return false;
            }
            if (frame[4] == 0x77 && frame[5] == 0x1D)
            {
                return frame.Count >= 92 + 2 * frame[6] + 1;
            }
            return true;
        }
    }
}
