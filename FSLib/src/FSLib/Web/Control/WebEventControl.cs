/*
 * Routes a page request to a handler chosen by an action name. The constructor hooks the
 * container's Init event, so handlers must be added with AddEventHandler before Init fires. At
 * Init the action value named by ItemName is read from the query string or the posted form,
 * lower-cased, and the handler under that name is called with the container as sender. When
 * AutoSetResponseAttr is true, the default, the response is marked no-cache and ended after the
 * handler, so the rest of the page does not run.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web;
using FSLib.Web;

namespace FSLib.Web.Control
{
    /// <summary>
    /// 控件常用事件管理类
    /// </summary>
    public class WebEventControl
    {
        /// <summary>
        /// 控件事件列表
        /// </summary>
        private Dictionary<string, EventHandler> _list;
        private System.Web.UI.Control _container;

        /// <summary>
        /// 动作环境变量名称（如action）
        /// </summary>
        public string ItemName { get; set; }
        /// <summary>
        /// True, the default from the shorter constructors, reads the action from the query string;
        /// false reads it from the posted form.
        /// </summary>
        public bool QueryMode { get; set; }
        public bool AutoSetResponseAttr { get; set; }

        public WebEventControl(System.Web.UI.Control Container)
            : this("action", Container)
        {
        }
        public WebEventControl(string ActionItemName, System.Web.UI.Control Container)
            : this(ActionItemName, true, Container)
        {
        }
        public WebEventControl(bool ActionQueryMode, System.Web.UI.Control Container)
            : this("action", ActionQueryMode, Container)
        {
        }
        public WebEventControl(string ActionItemName, bool ActionQueryMode, System.Web.UI.Control Container)
        {
            ItemName = ActionItemName;
            QueryMode = ActionQueryMode;
            AutoSetResponseAttr = true;
            _container = Container;
            Container.Init += new EventHandler(WebEventControl_Init);
            _list = new Dictionary<string, EventHandler>();
        }
        /// <summary>
        /// 添加处理事件
        /// </summary>
        /// <param name="key">对应的动作名</param>
        /// <param name="handler">处理事件</param>
        public void AddEventHandler(string key, EventHandler handler)
        {
            // Keys are lower-cased to match the lower-cased request value; registering the same
            // name twice, in any case, throws from Dictionary.Add.
            _list.Add(key.ToLower(), handler);
        }
        private void WebEventControl_Init(object sender, EventArgs e)
        {
            string key = QueryMode ? FSLib.Web.Request.QueryForm.GetQuery(ItemName) : FSLib.Web.Request.QueryForm.GetForm(ItemName);
            // With no action value the page runs on normally.
            if (string.IsNullOrEmpty(key))
            {
                return;
            }
            key = key.ToLower();
            foreach (string action in _list.Keys)
            {
                if (action == key)
                {
                    if (_list[action] != null)
                    {
                        if (AutoSetResponseAttr)
                        {
                            HttpContext.Current.Response.CacheControl = "no-cache";
                        }
                        _list[action](_container, new EventArgs());
                        if (AutoSetResponseAttr)
                        {
                            HttpContext.Current.Response.End();
                        }
                    }
                }
            }
        }

    }
}
