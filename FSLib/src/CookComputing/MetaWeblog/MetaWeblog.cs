/*
 * Plain structs whose public fields hold MetaWeblog XML-RPC data: a source with a name and URL, a
 * single URL, and a user's blog.
 */
namespace CookComputing.MetaWeblog
{
	using CookComputing.XmlRpc;

	[XmlRpcMissingMapping(MappingAction.Ignore)]
	public struct Source 
	{
		public string		name;
		public string		url;
	}
}
namespace CookComputing.MetaWeblog
{
	using CookComputing.XmlRpc;

	public struct UrlData 
	{
		public string		url;
	}
}
namespace CookComputing.MetaWeblog
{
	public struct UserBlog 
	{
		public string		url;
		public string		blogid;
		public string		blogName;
	}
}
