namespace lanvoTra.Node.NodeBase
{
    /// <summary>
    /// 属性列表的一行: 名称和值
    /// </summary>
    public class NodeClassRenderItem
    {
        public NodeClassRenderItem(string label, string value)
        {
            Label = label;
            Value = value;
        }

        public string Label { get; }

        public string Value { get; }
    }
}
