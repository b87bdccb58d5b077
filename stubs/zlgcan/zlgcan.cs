// Stand-in for the ZLG USB-CAN adapter API (zlgcan.dll and its C# wrapper, a Windows driver):
// only the types and members BMS Pro uses, with no namespace as the program uses them.
// Instead of a USB adapter it carries CAN frames over TCP to a CAN device stand-in on
// 127.0.0.1, port from the environment variable ZLGCAN_PORT (default 6710).
// Each frame on the wire, both directions: can_id uint32 little-endian, data length (0-8), 8 data bytes zero-padded.
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;

public struct DeviceInfo
{
    public uint device_type;
    public uint channel_count;

    public DeviceInfo(uint type, uint chn_count)
    {
        device_type = type;
        channel_count = chn_count;
    }
}

public interface IProperty
{
}

[StructLayout(LayoutKind.Sequential)]
public struct ZCAN_DEVICE_INFO
{
    public ushort hw_Version;
    public ushort fw_Version;
    public ushort dr_Version;
    public ushort in_Version;
    public ushort irq_Num;
    public byte can_Num;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
    public byte[] str_Serial_Num;
}

[StructLayout(LayoutKind.Sequential)]
public struct ZCAN_CHANNEL_SUB_CONFIG
{
    public uint acc_code;
    public uint acc_mask;
    public byte filter;
    public byte mode;
}

[StructLayout(LayoutKind.Sequential)]
public struct ZCAN_CHANNEL_INIT_CONFIG
{
    public uint can_type; // 0 CAN, 1 CANFD
    public ZCAN_CHANNEL_SUB_CONFIG can;
    public ZCAN_CHANNEL_SUB_CONFIG canfd;
}

[StructLayout(LayoutKind.Sequential)]
public struct ZCAN_CAN_FRAME
{
    public uint can_id;
    public byte can_dlc;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
    public byte[] data;
}

[StructLayout(LayoutKind.Sequential)]
public struct ZCAN_Transmit_Data
{
    public ZCAN_CAN_FRAME frame;
    public uint transmit_type;
}

[StructLayout(LayoutKind.Sequential)]
public struct ZCANFD_FRAME
{
    public uint can_id;
    public byte len;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
    public byte[] data;
}

[StructLayout(LayoutKind.Sequential)]
public struct ZCAN_ReceiveFD_Data
{
    public ZCANFD_FRAME frame;
    public ulong timestamp;
}

[StructLayout(LayoutKind.Sequential)]
public struct ZCANCANFDData
{
    public ulong timeStamp;
    public ZCANFD_FRAME frame;
}

[StructLayout(LayoutKind.Sequential)]
public struct ZCANDataObj
{
    public byte dataType;
    public ZCANCANFDData zcanCANFDData;
}

public enum ZCANDataType
{
    ZCAN_DT_ZCAN_CAN_CANFD_DATA = 1,
    ZCAN_DT_ERR_DATA = 2,
    ZCAN_DT_ZCAN_MEDIA_STATUS = 3,
    ZCAN_LIN_MSG_TYPE_ERROR = 4,
    ZCAN_LIN_MSG_TYPE_WAKEUP = 5,
}

[StructLayout(LayoutKind.Sequential)]
public struct ZCANLINPID
{
    public byte rawVal;
}

[StructLayout(LayoutKind.Sequential)]
public struct ZCANLINRxData
{
    public ulong timeStamp;
    public byte datalen;
    public byte dir;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
    public byte[] data;
}

[StructLayout(LayoutKind.Sequential)]
public struct ZCANLINData
{
    public ZCANLINPID pid;
    public ZCANLINRxData rxData;
}

[StructLayout(LayoutKind.Sequential)]
public struct ZCAN_LIN_MSG
{
    public byte chnl;
    public byte dataType;
    public ZCANLINData zcanLINData;
}

[StructLayout(LayoutKind.Sequential)]
public struct ZCANLINEventData
{
    public ulong timeStamp;
    public byte type;
}

public static class Method
{
    public const int FrameSize = 13;
    private static readonly Dictionary<IntPtr, NetworkStream> streams = new Dictionary<IntPtr, NetworkStream>();
    private static int lastHandle;
    private static readonly IntPtr valueBuffer = Marshal.AllocHGlobal(256);

    internal static NetworkStream Stream(IntPtr handle)
    {
        lock (streams)
        {
            NetworkStream s;
            return streams.TryGetValue(handle, out s) ? s : null;
        }
    }

    private static IntPtr Add(NetworkStream s)
    {
        lock (streams)
        {
            IntPtr h = (IntPtr)(++lastHandle);
            streams[h] = s;
            return h;
        }
    }

    /// <summary>Connects to the CAN device stand-in; IntPtr.Zero when nothing listens.</summary>
    public static IntPtr ZCAN_OpenDevice(uint device_type, uint device_index, uint reserved)
    {
        int port;
        if (!int.TryParse(Environment.GetEnvironmentVariable("ZLGCAN_PORT"), out port))
        {
            port = 6710;
        }
        try
        {
            TcpClient client = new TcpClient();
            client.Connect("127.0.0.1", port);
            client.NoDelay = true;
            return Add(client.GetStream());
        }
        catch (SocketException)
        {
            return IntPtr.Zero;
        }
    }

    public static uint ZCAN_CloseDevice(IntPtr device_handle)
    {
        NetworkStream s = Stream(device_handle);
        if (s == null)
        {
            return 0;
        }
        lock (streams)
        {
            foreach (IntPtr h in new List<IntPtr>(streams.Keys))
            {
                if (streams[h] == s) streams.Remove(h);
            }
        }
        s.Close();
        return 1;
    }

    public static uint ZCAN_GetDeviceInf(IntPtr device_handle, IntPtr pInfo)
    {
        return Stream(device_handle) != null ? 1u : 0u;
    }

    public static IntPtr ZCAN_GetValue(IntPtr device_handle, string path)
    {
        return valueBuffer;
    }

    public static uint ZCAN_SetValue(IntPtr device_handle, string path, byte[] value)
    {
        return Stream(device_handle) != null ? 1u : 0u;
    }

    /// <summary>Returns a channel handle on the device's connection.</summary>
    public static IntPtr ZCAN_InitCAN(IntPtr device_handle, uint can_index, IntPtr pInitConfig)
    {
        NetworkStream s = Stream(device_handle);
        return s != null ? Add(s) : IntPtr.Zero;
    }

    public static uint ZCAN_StartCAN(IntPtr channel_handle)
    {
        return Stream(channel_handle) != null ? 1u : 0u;
    }

    /// <summary>Sends the frames in order; returns the number sent.</summary>
    public static uint ZCAN_Transmit(IntPtr channel_handle, ZCAN_Transmit_Data[] pTransmit, uint len)
    {
        NetworkStream s = Stream(channel_handle);
        if (s == null)
        {
            return 0;
        }
        uint sent = 0;
        try
        {
            for (; sent < len; sent++)
            {
                ZCAN_CAN_FRAME f = pTransmit[sent].frame;
                byte[] wire = new byte[FrameSize];
                BitConverter.GetBytes(f.can_id).CopyTo(wire, 0);
                wire[4] = f.can_dlc;
                Array.Copy(f.data, 0, wire, 5, Math.Min((int)f.can_dlc, 8));
                s.Write(wire, 0, wire.Length);
            }
        }
        catch (Exception)
        {
        }
        return sent;
    }
}

/// <summary>Receives frames on a background thread and raises RecvCANData for each.</summary>
public class recvdatathread
{
    public delegate void RecvCANDataEventHandler(ZCAN_ReceiveFD_Data[] data, uint len);

    public event RecvCANDataEventHandler RecvCANData;

    private IntPtr channel_handle_;
    private IntPtr device_handle_;
    private int merge_flag_;
    private Thread thread_;

    public void setChannelHandle(IntPtr channel_handle)
    {
        channel_handle_ = channel_handle;
    }

    public void setDeviceHandle(IntPtr device_handle)
    {
        device_handle_ = device_handle;
    }

    public void setMerge_flag(int merge_flag)
    {
        merge_flag_ = merge_flag;
    }

    public void setStart(bool start)
    {
        if (start && thread_ == null)
        {
            thread_ = new Thread(RecvDataFunc) { IsBackground = true, Name = "zlgcan recv" };
            thread_.Start();
        }
    }

    private void RecvDataFunc()
    {
        byte[] wire = new byte[Method.FrameSize];
        while (true)
        {
            NetworkStream s = Method.Stream(channel_handle_);
            if (s == null)
            {
                Thread.Sleep(10);
                continue;
            }
            try
            {
                int got = 0;
                while (got < wire.Length)
                {
                    int n = s.Read(wire, got, wire.Length - got);
                    if (n == 0) throw new System.IO.IOException("closed");
                    got += n;
                }
            }
            catch (Exception)
            {
                Method.ZCAN_CloseDevice(channel_handle_);
                continue;
            }
            ZCAN_ReceiveFD_Data d = new ZCAN_ReceiveFD_Data();
            d.frame.can_id = BitConverter.ToUInt32(wire, 0);
            d.frame.len = Math.Min(wire[4], (byte)8);
            d.frame.data = new byte[64];
            Array.Copy(wire, 5, d.frame.data, 0, 8);
            try
            {
                RecvCANData?.Invoke(new[] { d }, 1);
            }
            catch (Exception ex)
            {
                // a failing handler does not end the receive thread
                Console.Error.WriteLine(ex);
            }
        }
    }
}
