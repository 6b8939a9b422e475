#region Using Directives

using System;
using System.IO;

#endregion

namespace CookComputing.XmlRpc
{
  /// <summary>
  /// Provides data for the reponse events of a client proxy.
  /// <para>
  /// Event arguments passed to the event handlers of the events triggerd
  /// when XML-RPC.NET sends an XML-RPC HTTP response. This class provides
  /// the ID of the client proxy that sent the response, the number
  /// of the request generating the response, and a stream that contains
  /// the XML-RPC response in XML format.
  /// </para>
  /// </summary>
  /// <remarks>
  /// The <see cref="RequestNum"/> property provided by
  /// this class allows responses to the same method together. The request
  /// number is also provided to the client proxy in the
  /// call from BeginInvoke to a client proxy.
  /// <para>
  /// The <see cref="ResponseStream"/> provided by this class is the XML-RPC
  /// response Xml from XML-RPC.NET.
  /// </para>
  /// </remarks>
  public class XmlRpcResponseEventArgs : EventArgs
  {
    #region Constructors
    /// <summary>
    /// Initializes a new instance of the <see cref="XmlRpcResponseEventArgs"/> class.
    /// </summary>
    public XmlRpcResponseEventArgs( Guid guid, long request,
      Stream responseStream )
    {
      // Values are stored as passed, with no checks, so ResponseStream is null whenever the caller
      // passed null.
      _guid = guid;
      _request = request;
      _responseStream = responseStream;
    }
    #endregion

    #region Properties
    /// <summary>
    /// Gets the Id of the client proxy that sent the XML-RPC request.
    /// </summary>
    /// <value>This must be used with the RequestNum property to uniquely identify the number.</value>
    public Guid ProxyID
    {
      // A proxy sends many requests, so this ID identifies a response only when paired with
      // RequestNum.
      get { return _guid; }
    }

    /// <summary>
    /// Gets the number of the XML-RPC request. This can be matched
    /// to the return value from the BeginInvoke method on the client proxy.
    /// </summary>
    /// <value>The request num.</value>
    public long RequestNum
    {
      get { return _request; }
    }

    /// <summary>
    /// Gets the response stream containing the XML-RPC response from the server.
    /// </summary>
    /// <value>The response stream.</value>
    public Stream ResponseStream
    {
      // Returns the same stream instance every time. A handler that reads it moves the position
      // seen by every later handler.
      get { return _responseStream; }
    }
    #endregion

    #region Data members
    /// <summary>
    /// These fields are set only in the constructor, so the arguments cannot change after creation.
    /// </summary>
    private Guid _guid;
    private long _request;
    private Stream _responseStream;
    #endregion
  }
}
