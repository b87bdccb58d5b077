// Device stand-ins: each device keeps its own state and answers its protocol on 127.0.0.1 or a pseudo-terminal.
using System;

namespace Devices
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            switch (args.Length > 0 ? args[0] : "")
            {
                case "bms": return BmsDevice.Run(args);
                case "mc": return McDevice.Run(args);
                case "modbus": return ModbusDevice.Run(args);
                case "keyence": return KeyenceDevice.Run(args);
                default:
                    Console.Error.WriteLine("usage: mono Devices.exe <device> [options]   (README: Stand-ins)");
                    return 2;
            }
        }
    }
}
