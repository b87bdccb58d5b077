using System.IO;
using lanvoTra;
using Xunit;

namespace Tests
{
    public class LanvoTraModbusRTUCFGTests
    {
        [Fact]
        public void LoadsTheBmsSettingsFile()
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "<?xml version=\"1.0\" encoding=\"utf-8\"?><Configuration><Device>" +
                "<ChannelSettings CommMode=\"1000\" Name=\"BMS\" Description=\"BMS\" PortNum=\"COM1\" Paud=\"9600\" Parity=\"None\" DataBits=\"8\" StopBits=\"One\" IsActive=\"True\" SleepTime=\"10\" DataFormat=\"ABCD\" ConnectTimeOut=\"2000\" ReConnectTime=\"5000\" MaxErrorTimes=\"3\"/>" +
                "</Device></Configuration>");
            var nodes = ModbusRTUCFG.LoadXmlFile(path);
            Assert.Single(nodes);
            Assert.Equal(9600, nodes[0].Paud);
        }
    }
}
