/*
 * Shared XML-RPC types: a fault record, request and response abstractions through which a handler
 * reads the posted stream and sets status, content type and body, the options for mapping and
 * non-standard input, and the event delegates and value kinds.
 */
namespace CookComputing.XmlRpc
{
	using System;
	using System.IO;

	internal struct Fault
	{
		public int		faultCode;
		public string		faultString;
	}

	public interface IHttpRequest
	{
		Stream InputStream
		{
			get;
		}

		string HttpMethod
		{
			get;
		}
	}

	public interface IHttpRequestHandler
	{
		void HandleHttpRequest(IHttpRequest httpReq, IHttpResponse httpResp);
	}

	public interface IHttpResponse
	{
		string ContentType
		{
			get;
			set;
		}

		TextWriter Output
		{
			get;
		}

		Stream OutputStream
		{
			get;
		}

		int StatusCode
		{
			get;
			set;
		}

		string StatusDescription
		{
			get;
			set;
		}
	}

	/// <summary>
	/// Ignore is 0, so an unset MappingAction value means Ignore.
	/// </summary>
	public enum MappingAction
	{
		Ignore = 0,
		Error = 1,
	}

	/// <summary>
	/// Options combine with bitwise OR; All is 0x7FFF, which sets every bit the six named flags (1
	/// through 32) use and more.
	/// </summary>
	[Flags]
	public enum XmlRpcNonStandard
	{
		None = 0,
		AllowStringFaultCode = 1,
		AllowNonStandardDateTime = 2,
		IgnoreDuplicateMembers = 4,
		MapZerosDateTimeToMinValue = 8,
		MapEmptyDateTimeToMinValue = 16,
		AllowInvalidHTTPContent = 32,
		All = 0x7FFF,
	}

	public delegate void XmlRpcRequestEventHandler(object sender, XmlRpcRequestEventArgs args);

	public delegate void XmlRpcResponseEventHandler(object sender, XmlRpcResponseEventArgs args);

	public enum XmlRpcType
	{
		tInvalid = 0,
		tInt32 = 1,
		tBoolean = 2,
		tString = 3,
		tDouble = 4,
		tDateTime = 5,
		tBase64 = 6,
		tStruct = 7,
		tHashtable = 8,
		tArray = 9,
		tMultiDimArray = 10,
		tVoid = 11,
	}
}
