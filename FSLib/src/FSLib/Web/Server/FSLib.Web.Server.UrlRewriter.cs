/*
 * Rewrites incoming request URLs from regex rules kept in the ObvaLia.UrlMapper configuration
 * section. UrlRewriterConfig turns the section's add elements into a pattern-to-target collection.
 * UrlRewriter, hooked to BeginRequest or called as a handler, compiles those pairs into regexes
 * once per application path and caches them in the application Cache. On each request it rewrites
 * the path using the first rule that matches the raw URL.
 */
namespace FSLib.Web.Server
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Configuration;
    using System.Text.RegularExpressions;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Configuration;
    using System.Xml;

    public class UrlRewriter : IHttpModule, IHttpHandler
    {
        public void Dispose()
        {
        }

        /// <summary>
        /// Rewrite runs at BeginRequest, before a handler is chosen, so the rewritten path decides
        /// which page serves the request.
        /// </summary>
        public void Init(HttpApplication context)
        {
            context.BeginRequest += new EventHandler(this.Rewrite);
        }

        /// <summary>
        /// The cache key carries the application path, so each application keeps its own map; the
        /// entry never expires, so the section is read again only when the entry is missing.
        /// </summary>
        public void Rewrite(object sender, EventArgs e)
        {
            // 取得当前应用程序的HTTP请求上下文  
            HttpApplication app = (HttpApplication)sender;
            // 从网站的全局Cache对象中获取缓存的重写规则和目标对应表信息，
            // 其中的key值Regex表示查找规则，它的值(即Cache对象的value)则表示重写的目标格式。  
            Dictionary<Regex, string> map = (Dictionary<Regex, string>)app.Context.Cache["$ObvaLia.UrlRewriteConfig_" + app.Request.ApplicationPath];
            // 若为空，则从web.config里获取"ObvaLia.UrlMapper"中的查寻规则以及  
            // 目标串规则，进行适当的转换后缓存到Cache对象里以供下次使用。  
            if (map == null)
            {
                // 按需要创造容器对象  
                map = new Dictionary<Regex, string>();
                // 获取web.config里"ObvaLia.UrlMapper"配置信息，配置信息以  
                // key/value的形式组织和维护。  
                NameValueCollection config = (NameValueCollection)WebConfigurationManager.GetWebApplicationSection("ObvaLia.UrlMapper");    // 读重写规则 
                // Each key becomes a case-insensitive regex, and its value is the target template,
                // which may refer to captured groups.
                foreach (string key in config.AllKeys)
                {
                    // 在查找规则中以忽略大小写的方式设置单行模式且使用固定文化习惯  
                    Regex regex = new Regex(key, RegexOptions.CultureInvariant | RegexOptions.IgnoreCase | RegexOptions.Singleline);
                    // 缓存规则和表达式的对照关系
                    map.Add(regex, config[key]);
                }
                // 重写规则被缓存到Cache对象里，  
                // 当下次寻找时会被优先查找缓存里的部分数据。  
                app.Context.Cache.Add("$ObvaLia.UrlRewriteConfig_" + app.Request.ApplicationPath, map, null, Cache.NoAbsoluteExpiration, Cache.NoSlidingExpiration, CacheItemPriority.Normal, null);
            }
            {
                // 检查相关规则，以使资源正确执行 URL重写 
                Match match;

                // 遍历字典中的查找规则  
                string requestedPath = app.Request.RawUrl;
                string newPath = null;
                // Rules are tried against RawUrl, which includes the query string, and the first
                // match ends the search; for example, a key ^/news/(\d+)\.html$ with target
                // /news.aspx?id=$1 turns /news/12.html into /news.aspx?id=12 through match.Result.
                foreach (Regex regex in map.Keys)
                {
                    match = regex.Match(requestedPath);
                    if (match != null && match.Success)
                    {
                        // 按配置文件执行重写目标名称 
                        newPath = match.Result(map[regex]);
                        // 跳出循环
                        break;
                    }
                }
                // When no rule matches, newPath stays null and the request keeps its original URL.
                if (!string.IsNullOrEmpty(newPath))
                {
                    //  调用Context对象的RewritePath()方法，进行URL重写  
                    app.Context.RewritePath(newPath);
                }
            }

        }

        public bool IsReusable
        {
            get { return true; }
        }

        public void ProcessRequest(HttpContext context)
        {
            // Rewrite reads only the application from sender and ignores the event arguments, so
            // null is enough here.
            this.Rewrite(context.ApplicationInstance, null);
        }
    }

    public class UrlRewriterConfig : IConfigurationSectionHandler
    {

        public Object Create(Object parent, Object configContext, XmlNode section)
        {

            // 新建存储容器对象     
            NameValueCollection config = new NameValueCollection();

            // 从web.config里读取配置信息并存入后来的容器对象里  
            foreach (XmlNode node in section.ChildNodes)
            {
                if (node.Name == "add")
                {
                    string regex = null;
                    string target = null;

                    foreach (var item in node.ChildNodes)
                    {
                        XmlNode child = item as XmlNode;
                        // Inside an add element, searchfor gives the pattern and mapto the target;
                        // if either appears twice, the later one wins.
                        if (child.Name == "searchfor")
                        {
                            regex = child.InnerText;
                        }
                        else if (child.Name == "mapto")
                        {
                            target = child.InnerText;
                        }
                    }
                    if (!string.IsNullOrEmpty(regex) && !string.IsNullOrEmpty(target))
                    {
                        // Entries missing a pattern or a target are dropped, and a repeated
                        // pattern replaces the earlier target because the indexer sets rather than
                        // appends.
                        config[regex] = target;
                    }
                }
            }
            return config;
        }

    }
}
