/*
 * Declares an attribute that marks XML-RPC service classes or interfaces with a name, a
 * description and documentation flags, and an abstract logger that subscribes its two overridable
 * hooks to a proxy's request and response events. A logger sees traffic only after Attach, and
 * stops only when the same instance calls Detach. The attribute only holds what its properties are
 * given.
 */
namespace CookComputing.XmlRpc
{
    using System;

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    public class XmlRpcServiceAttribute : Attribute
    {
        private bool introspection;
#pragma warning disable 0414
        /// <summary>
        /// Defaults when the attribute is applied without named arguments: empty description and
        /// name, and both documentation flags on, while Introspection stays false.
        /// </summary>
        private string description = "";
        private bool autoDocumentation = true;
        private bool autoDocVersion = true;
        private string name = "";
#pragma warning restore 0414

        public bool AutoDocumentation
        {
            get
            {return autoDocumentation;}
            set
            {autoDocumentation = value;}
        }

        public bool AutoDocVersion
        {
            get
            {return autoDocVersion;}
            set
            {autoDocVersion = value;}
        }

        public string Description
        {
            get
            {return description;}
            set
            {description = value;}
        }

        public bool Introspection
        {
            get
            {return introspection;}
            set
            {introspection = value;}
        }

        public string Name
        {
            get
            {return name;}
            set
            {name = value;}
        }

        /// <summary>
        /// Reports only the description, so attributes that differ in other settings print the
        /// same.
        /// </summary>
        public override string ToString()
        {
            return "Description : " + this.description;
        }
    }

    public abstract class XmlRpcLogger
    {
        // Methods
        public void Attach(XmlRpcClientProtocol proxy)
        {
#pragma warning disable 0618
            proxy.RequestEvent += new XmlRpcRequestEventHandler(this.OnRequest);
            proxy.ResponseEvent += new XmlRpcResponseEventHandler(this.OnResponse);
#pragma warning restore 0618
        }

        public void Attach(IXmlRpcProxy proxy)
        {
            proxy.RequestEvent += new XmlRpcRequestEventHandler(this.OnRequest);
            proxy.ResponseEvent += new XmlRpcResponseEventHandler(this.OnResponse);
        }

        public void Detach(XmlRpcClientProtocol proxy)
        {
#pragma warning disable 0618
            // Removing a freshly created delegate works because delegates compare equal when they
            // wrap the same method on the same instance.
            proxy.RequestEvent -= new XmlRpcRequestEventHandler(this.OnRequest);
            proxy.ResponseEvent -= new XmlRpcResponseEventHandler(this.OnResponse);
#pragma warning restore 0618
        }

        public void Detach(IXmlRpcProxy proxy)
        {
            proxy.RequestEvent -= new XmlRpcRequestEventHandler(this.OnRequest);
            proxy.ResponseEvent -= new XmlRpcResponseEventHandler(this.OnResponse);
        }

        /// <summary>
        /// Both hooks do nothing by default, so a subclass may override just one.
        /// </summary>
        protected virtual void OnRequest(object sender, XmlRpcRequestEventArgs e)
        {
        }

        protected virtual void OnResponse(object sender, XmlRpcResponseEventArgs e)
        {
        }
    }
}
