namespace pelroNex
{
    /// <summary>
    /// 台达的Modbus Tcp：与DeltaModbusUdp相同的地址映射和报文，经ModbusTcp的连接收发
    /// </summary>
    public class DeltaModbusTcp : DeltaModbusUdp
    {
        private ModbusTcp modbusTcp = new ModbusTcp();

        public DeltaModbusTcp() : base(null, 0)
        {
        }

        public bool Connect(string ip, string port)
        {
            modbusTcp.ConnectTimeOut = ConnectTimeOut;
            modbusTcp.SendTimeOut = SendTimeOut;
            modbusTcp.ReceiveTimeOut = ReceiveTimeOut;
            return modbusTcp.Connect(ip, port);
        }

        public void DisConnect()
        {
            modbusTcp.DisConnect();
        }

        protected override bool SendAndReceive(byte[] SendByte, out byte[] Response)
        {
            Response = null;
            modbusTcp.WaitTimes = WaitTimes;
            return modbusTcp.SendAndReceive(SendByte, ref Response);
        }
    }
}
