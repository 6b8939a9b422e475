// Stand-in for the parts of XML-RPC.NET (CookComputing.XmlRpc) that FSLib's own files use; no
// package registry serves that library. It is compiled into FSLib.dll.
namespace CookComputing.XmlRpc
{
    using System;
    using System.IO;
    using System.Net;
    using System.Security;
    using System.Text;

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class XmlRpcMemberAttribute : Attribute
    {
        public XmlRpcMemberAttribute() { }
        public XmlRpcMemberAttribute(string member) { Member = member; }
        public string Member { get; set; }
        public string Description { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    public class XmlRpcUrlAttribute : Attribute
    {
        public XmlRpcUrlAttribute(string uri) { Uri = uri; }
        public string Uri { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class XmlRpcMethodAttribute : Attribute
    {
        public XmlRpcMethodAttribute(string method) { Method = method; }
        public string Method { get; private set; }
    }

    public class XmlRpcMissingMappingAttribute : Attribute
    {
        public XmlRpcMissingMappingAttribute(MappingAction action) { Action = action; }
        public MappingAction Action { get; private set; }
    }

    /// <summary>Data of the request event: the proxy, the request number and the request XML.</summary>
    public class XmlRpcRequestEventArgs : EventArgs
    {
        public XmlRpcRequestEventArgs(Guid guid, long request, Stream requestStream)
        {
            ProxyID = guid;
            RequestNum = request;
            RequestStream = requestStream;
        }
        public Guid ProxyID { get; private set; }
        public long RequestNum { get; private set; }
        public Stream RequestStream { get; private set; }
    }

    public interface IXmlRpcProxy
    {
        event XmlRpcRequestEventHandler RequestEvent;
        event XmlRpcResponseEventHandler ResponseEvent;
    }

    /// <summary>Posts an XML-RPC methodCall to Url and returns the response body.</summary>
    public class XmlRpcClientProtocol : IXmlRpcProxy
    {
        private readonly Guid id = Guid.NewGuid();
        public string Url { get; set; }
        [Obsolete("Use IXmlRpcProxy")] public event XmlRpcRequestEventHandler RequestEvent;
        [Obsolete("Use IXmlRpcProxy")] public event XmlRpcResponseEventHandler ResponseEvent;

        /// <summary>
        /// Returns the response body as raw text, unlike XML-RPC.NET, whose Invoke decodes the
        /// response into a value and throws on a fault reply.
        /// </summary>
        public string Invoke(string method, params object[] parameters)
        {
            XmlRpcRequest req = new XmlRpcRequest(method, parameters);
            StringBuilder xml = new StringBuilder("<?xml version=\"1.0\"?><methodCall><methodName>");
            xml.Append(SecurityElement.Escape(method)).Append("</methodName><params>");
            foreach (object p in parameters)
                xml.Append("<param><value>").Append(Value(p)).Append("</value></param>");
            byte[] body = Encoding.UTF8.GetBytes(xml.Append("</params></methodCall>").ToString());
            if (RequestEvent != null) RequestEvent(this, new XmlRpcRequestEventArgs(id, req.number, new MemoryStream(body)));
            using (WebClient wc = new WebClient())
            {
                wc.Headers[HttpRequestHeader.ContentType] = "text/xml";
                byte[] resp = wc.UploadData(Url, "POST", body);
                if (ResponseEvent != null) ResponseEvent(this, new XmlRpcResponseEventArgs(id, req.number, new MemoryStream(resp)));
                return Encoding.UTF8.GetString(resp);
            }
        }

        /// <summary>
        /// Only int gets its own element here; every other value, bool and double included, goes
        /// out as an escaped string. XML-RPC.NET instead writes those as their own types.
        /// </summary>
        private static string Value(object p)
        {
            if (p is int) return "<int>" + p + "</int>";
            return "<string>" + SecurityElement.Escape(Convert.ToString(p)) + "</string>";
        }
    }
}

namespace CookComputing.Meerkat
{
    /// <summary>What meerkat.getItems is asked for.</summary>
    public struct Recipe
    {
    }

    /// <summary>One item that meerkat.getItems returns.</summary>
    public struct Result
    {
    }
}
