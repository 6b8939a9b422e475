/*
 * Value structs for MovableType XML-RPC data: a post category, a post title entry and a trackback
 * ping, with attributes that mark optional members or add descriptions.
 */
namespace CookComputing.MovableType
{
	using System;
	using CookComputing.XmlRpc;

	public struct Category 
	{
		public string		categoryId;
		/// <summary>
		/// Only categoryId is required; when the name or primary flag is absent from the data, the
		/// field keeps its struct default (null or false).
		/// </summary>
		[XmlRpcMissingMapping(MappingAction.Ignore)] public string		categoryName;
		[XmlRpcMissingMapping(MappingAction.Ignore)] public bool		isPrimary;
	}
}
namespace CookComputing.MovableType
{
	using System;
	using CookComputing.XmlRpc;

	public struct PostTitle 
	{
		[XmlRpcMember(Description="This is in the timezone of the weblog blogid.")] public DateTime		created;
		public string		postid;
		public string		userid;
		public string		title;
	}
}
namespace CookComputing.MovableType
{
	using System;
	using CookComputing.XmlRpc;

	public struct TrackbackPing 
	{
		[XmlRpcMember(Description="The title of the entry sent in the ping.")] public string		pingTitle;
		[XmlRpcMember(Description="The URL of the entry.")] public string		pingURL;
		[XmlRpcMember(Description="The IP address of the host that sent the ping.")] public string		pingIP;
	}
}
