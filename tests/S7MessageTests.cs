using System.Net;
using System.Net.Sockets;
using pelroNex;
using Xunit;

namespace Tests
{
    public class S7MessageTests
    {
        // a connected pair of sockets on 127.0.0.1: the test writes on one, ReceiveByMessage reads the other
        static (Socket peer, Socket socket) Pair()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            socket.Connect((IPEndPoint)listener.LocalEndpoint);
            Socket peer = listener.AcceptSocket();
            listener.Stop();
            return (peer, socket);
        }

        [Fact]
        public void ReceiveByMessage_takes_a_TPKT_head_then_the_content_it_announces()
        {
            var (peer, socket) = Pair();
            peer.Send(new byte[] { 3, 0, 0, 7, 0xAA, 0xBB, 0xCC, 3, 0, 0, 5, 0xDD });
            var message = new S7Message();
            var first = new NetDeviceBase().ReceiveByMessage(socket, 1000, message);
            Assert.True(first.IsSuccess);
            Assert.Equal(new byte[] { 3, 0, 0, 7, 0xAA, 0xBB, 0xCC }, first.Content);
            Assert.Equal(new byte[] { 0xAA, 0xBB, 0xCC }, message.ContentBytes);
            Assert.Equal(new byte[] { 3, 0, 0, 5, 0xDD }, new NetDeviceBase().ReceiveByMessage(socket, 1000, new S7Message()).Content);
        }

        [Fact]
        public void ReceiveByMessage_fails_when_the_content_does_not_come()
        {
            var (peer, socket) = Pair();
            peer.Send(new byte[] { 3, 0, 0, 9, 0xAA });
            Assert.False(new NetDeviceBase().ReceiveByMessage(socket, 200, new S7Message()).IsSuccess);
            peer.Close();
            Assert.False(new NetDeviceBase().ReceiveByMessage(socket, 200, new S7Message()).IsSuccess);
        }

        [Theory]
        [InlineData(new byte[] { 0x21, 0x23 }, 123.0)]   // time base 10 = 1 s
        [InlineData(new byte[] { 0x30, 0x05 }, 50.0)]    // time base 11 = 10 s
        [InlineData(new byte[] { 0x09, 0x99 }, 9.99)]    // time base 00 = 10 ms
        public void Timers_decode_S7_BCD_timer_bytes(byte[] bytes, double seconds)
        {
            Assert.Equal(seconds, Timers.FromByteArray(bytes), 6);
            Assert.Equal(new[] { seconds, seconds }, Timers.ToArray(Timers.ToByteArray(new[] { (ushort)(bytes[0] << 8 | bytes[1]), (ushort)(bytes[0] << 8 | bytes[1]) })));
        }
    }
}
