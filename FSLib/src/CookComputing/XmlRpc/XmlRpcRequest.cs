/*
 * Carries one XML-RPC call: the method name, its argument array, optional reflection info, an
 * XML-RPC method name and a proxy identifier. Each constructor fills a different subset of these
 * fields. Every instance also draws a sequence number from one static counter shared by all
 * instances.
 */
using System;
using System.Threading;
using System.Reflection;

namespace CookComputing.XmlRpc
{
  public class XmlRpcRequest
  {
    public XmlRpcRequest()
    {}

    public XmlRpcRequest(
      string methodName,
      object [] parameters,
      MethodInfo methodInfo)
    {
      method = methodName;
      args = parameters;
      mi = methodInfo;
    }

    public XmlRpcRequest(
      string methodName, 
      object [] parameters, 
      MethodInfo methodInfo,
      string XmlRpcMethod,
      Guid proxyGuid
      )
    {
      method = methodName;
      args = parameters;
      mi = methodInfo;
      xmlRpcMethod = XmlRpcMethod;
      proxyId = proxyGuid;
    }

    public XmlRpcRequest(string methodName, object[] parameters)
    {
      method = methodName;
      args = parameters;
    }

    /// <summary>
    /// Interlocked.Increment keeps the numbers distinct when requests are created on several
    /// threads; the first request gets 1.
    /// </summary>
    public int number = Interlocked.Increment(ref _created);
    public string method;
    public object[] args;
    public MethodInfo mi;
	public Guid proxyId;
    private static int _created;
	public string xmlRpcMethod;
  }
}
