using CookComputing.Meerkat;
using CookComputing.Blogger;
using CookComputing.MetaWeblog;
using CookComputing.XmlRpc;
using System.ComponentModel;

namespace CookComputing.Blogger
{
    /// <summary>
    /// BlogInfo structure.
    /// </summary>
    public struct BlogInfo 
    {
        /// <summary>
        /// blogid member.
        /// </summary>
        public string blogid;
        /// <summary>
        /// url member.
        /// </summary>
        public string url;
        /// <summary>
        /// blogName member.
        /// </summary>
        [XmlRpcMember("blogName")]
        public string blogName;
    }

    /// <summary>
    /// UserInfo structure
    /// </summary>
    public struct UserInfo 
    {
        /// <summary>
        /// url member.
        /// </summary>
        public string url;
        /// <summary>
        /// email member.
        /// </summary>
        public string email;
        /// <summary>
        /// nickname member.
        /// </summary>
        public string nickname;
        /// <summary>
        /// lastname member.
        /// </summary>
        [XmlRpcMember("lastname")]
        public string lastname;
        /// <summary>
        /// firstname member.
        /// </summary>
        [XmlRpcMember("firstname")]
        public string firstname;
    }
    /// <summary>
    /// Category structure.
    /// </summary>
    public struct Category 
    {
        /// <summary>
        /// categoryid member.
        /// </summary>
        public string categoryid;
        /// <summary>
        /// title member.
        /// </summary>
        public string title;
        /// <summary>
        /// description member.
        /// </summary>
        public string description;
        /// <summary>
        /// htmlUrl member.
        /// </summary>
        public string htmlUrl;
        /// <summary>
        /// rssUrl member.
        /// </summary>
        public string rssUrl;
    }
}
namespace CookComputing.Meerkat
{
    public struct Category
    {
        public int id;
        [XmlRpcMember("title")]
        public string title;
    }
    public struct Channel
    {
        public int id;
        [XmlRpcMember("title")]
        public string title;

    }

    /// <summary>
    /// http://www.oreillynet.com/meerkat/XML-RPC
    /// </summary>
    [XmlRpcUrl("http://www.oreillynet.com/meerkat/xml-rpc/server.php")]
    public interface IMeerkat
    {
        [XmlRpcMethod("meerkat.getCategories")]
        Category[] GetCategories();
        [XmlRpcMethod("meerkat.getChannels")]
        Channel[] GetChannels();
        [XmlRpcMethod("meerkat.getChannelsByCategory")]
        Channel[] GetChannelsByCategory(int id);
        [XmlRpcMethod("meerkat.getItems")]
        Result[] GetItems(Recipe recipe);
    }
}
namespace CookComputing.MetaWeblog
{
    /// <summary>
    /// Category structure.
    /// </summary>
    public struct Category 
    {
        /// <summary>
        /// categoryId member.
        /// </summary>
        public string categoryId;
        /// <summary>
        /// categoryName member.
        /// </summary>
        [XmlRpcMember("categoryName")]
        public string categoryName;
    }

    /// <summary>
    /// CategoryInfo structure.
    /// </summary>
    public struct CategoryInfo 
    {
        /// <summary>
        /// description member.
        /// </summary>
        public string description;
        /// <summary>
        /// htmlUrl member.
        /// </summary>
        public string htmlUrl;
        /// <summary>
        /// rssUrl member.
        /// </summary>
        public string rssUrl;
        /// <summary>
        /// title member.
        /// </summary>
        public string title;
        /// <summary>
        /// categoryid member.
        /// </summary>
        public string categoryid;
    }

    /// <summary>
    /// Enclosure structure.
    /// </summary>
    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public struct Enclosure 
    {
        /// <summary>
        /// length member.
        /// </summary>
        public int length;
        /// <summary>
        /// type member.
        /// </summary>
        public string type;
        /// <summary>
        /// url member.
        /// </summary>
        public string url;
    }

    /// <summary>
    /// FileData structure.
    /// </summary>
    public struct FileData 
    {
        /// <summary>
        /// bits member.
        /// </summary>
        public byte[] bits;
        /// <summary>
        /// name member.
        /// </summary>
        public string name;
        /// <summary>
        /// type member.
        /// </summary>
        public string type;
    }
}
