namespace MMO.Common.Operations
{
    /// <summary>
    /// Asks for an item's properties; the server answers with an ItemProperties event.
    /// </summary>
    public class GetProperties : Operation
    {
        public override EType Type { get { return EType.GetProperties; } }

        public class Request
        {
            public string m_itemId;
            public byte m_itemType;
        }

        public class Response
        {
        }
    }
}
