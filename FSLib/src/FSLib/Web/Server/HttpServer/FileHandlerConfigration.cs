/*
 * Holds the file handler's settings and builds them from the XML configuration section. The
 * constructor supplies empty lists, application/octet-stream, buffering on and AND matching, which
 * stay in place for any element the section omits. Create reads the buffer attribute from the
 * section, the contentType element, and the matchrole element with its type attribute and regex
 * rules, then the extension and IP lists from elements nested under matchrole.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Web;
using System.Text.RegularExpressions;
using System.Xml;

namespace FSLib.Web.Server.HttpServer
{
    public class FileHandlerConfigration
    {
        /// <summary>
        /// 文本类型
        /// </summary>
        public string ContentType { get; set; }
        /// <summary>
        /// 匹配规则
        /// </summary>
        public MatchType MatchMethod { get; set; }
        /// <summary>
        /// 匹配器
        /// </summary>
        public List<Regex> Matches { get; set; }
        /// <summary>
        /// 是否开启Buffer
        /// </summary>
        public bool Buffer { get; set; }
        /// <summary>
        /// 充许的扩展名
        /// </summary>
        public List<string> AllowExtensions { get; set; }
        /// <summary>
        /// 禁止的扩展名
        /// </summary>
        public List<string> DisallowExtensions { get; set; }
        /// <summary>
        /// 充许IP
        /// </summary>
        public List<string> AllowIP { get; set; }
        /// <summary>
        /// 禁止IP
        /// </summary>
        public List<string> DisallowIP { get; set; }

        public FileHandlerConfigration()
        {
            Matches = new List<Regex>();
            AllowExtensions = new List<string>();
            DisallowExtensions = new List<string>();
            AllowIP = new List<string>();
            DisallowIP = new List<string>();
            ContentType = "application/octet-stream";
            Buffer = true;
        }
        /// <summary>
        /// 匹配模式
        /// </summary>
        public enum MatchType : byte
        {
            /// <summary>
            /// AND requires every rule to match the url; OR requires at least one.
            /// </summary>
            AND = 0, OR = 1
        }
    }
    /// <summary>
    /// 安全文件处理Handler配置处理器
    /// </summary>
    public class FileHandlerConfigrationHandler : IConfigurationSectionHandler
    {
        public object Create(object parent, object configContext, XmlNode section)
        {
            FileHandlerConfigration config = new FileHandlerConfigration();
            if (section.Attributes["buffer"] != null)
            {
                // Only the exact text "true" turns buffering on; any other value, including
                // "True", turns it off.
                config.Buffer = section.Attributes["buffer"].Value == "true";
            }
            XmlNode node = section.SelectSingleNode("contentType");
            if (node != null)
            {
                config.ContentType = node.InnerText;
            }
            // The matchrole element is required; without it node is null and the following
            // attribute lookup throws.
            node = section.SelectSingleNode("matchrole");
            config.MatchMethod = FileHandlerConfigration.MatchType.AND;
            // Only lower-case "or" selects OR; any other value leaves AND.
            if (node.Attributes["type"] != null && node.Attributes["type"].Value == "or")
            {
                config.MatchMethod = FileHandlerConfigration.MatchType.OR;
            }

            // Direct add children only, so the entries inside AllowExtensions and the other lists
            // do not become rules.
            XmlNodeList nodes = node.SelectNodes("add");
            foreach (XmlNode matchNode in nodes)
            {
                // Patterns match case-insensitively; an invalid pattern makes the Regex
                // constructor throw, failing the section load.
                config.Matches.Add(new Regex(matchNode.InnerText, System.Text.RegularExpressions.RegexOptions.IgnoreCase));
            }

            // Entries are stored exactly as written, without trimming or lower-casing, while
            // FileHandler compares them with a lower-cased extension without its dot, so entries
            // must be written that way.
            nodes = node.SelectNodes("AllowExtensions/add");
            if (nodes != null)
            {
                foreach (XmlNode allowNode in nodes)
                {
                    config.AllowExtensions.Add(allowNode.InnerText);
                }
            }
            nodes = node.SelectNodes("DisallowExtensions/add");
            if (nodes != null)
            {
                foreach (XmlNode disallowNode in nodes)
                {
                    config.DisallowExtensions.Add(disallowNode.InnerText);
                }
            }
            nodes = node.SelectNodes("AllowIP/add");
            if (nodes != null)
            {
                foreach (XmlNode allowIP in nodes)
                {
                    config.AllowIP.Add(allowIP.InnerText);
                }
            }
            nodes = node.SelectNodes("DisallowIP/add");
            if (nodes != null)
            {
                foreach (XmlNode disallowIP in nodes)
                {
                    config.DisallowIP.Add(disallowIP.InnerText);
                }
            }

            return config;
        }
    }
}
