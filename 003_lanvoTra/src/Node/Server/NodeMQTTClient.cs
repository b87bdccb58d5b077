using lanvoTra.Node.NodeBase;

namespace lanvoTra.Node.Server
{
    /// <summary>
    /// MQTT客户端
    /// </summary>
    public class NodeMQTTClient : NodeClass
    {
        public string ServerURL { get; set; }
        public bool IsActive { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string PublishTopic { get; set; }
        public int PublishPeriod { get; set; }
        public bool IsSubsribe { get; set; }
    }
}
