using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Devices;
using lanvoTra.Node.Modbus;
using selrovo.cn.BMSPro;
using Xunit;
using static Tests.BmsSerialTests;

namespace Tests
{
    // BMS Pro over CAN (setting Type 2): CanUtil and the zlgcan stand-in against the BMS stand-in's CAN link
    [Collection("BmsApp")]
    public class BmsCanTests
    {
        [Fact]
        public void PollGoesOutAsCanFramesAndTheReplyComesBackAsOneFrame()
        {
            using (var dev = new BmsDevice())
            {
                Environment.SetEnvironmentVariable("ZLGCAN_PORT", dev.ServeCan(0).ToString());
                var main = NewMain();
                main.set.Type = 2;
                CommonMethods.ModbusRTUList = new List<NodeModbusRTU> { new NodeModbusRTU() };
                Call(main, "InitialInfo");
                try
                {
                    Assert.Equal(1, CanUtil.canopened);
                    var frames = new BlockingCollection<byte[]>();
                    CanUtil.ReceviData = frames.Add;

                    Call(main, "getCanDataCmd", (byte)0x1D);

                    Assert.True(frames.TryTake(out byte[] frame, 3000));
                    Assert.Equal(Intervening_Variable.getParmas(0x1D), dev.LastRequest);
                    Assert.Equal(dev.Answer(dev.LastRequest), frame);
                    Call(main, "ReceviData", frame);
                    Assert.Equal(dev.Cells.Sum() / 1000f + " V", Text(main, "lbl_TotalVoltage"));
                }
                finally
                {
                    Call(main, "close_can");
                    CanUtil.canopened = 0;
                }
            }
        }
    }
}
