/*
 * Relays ASP.NET application, session and request events to a list of IApplicationServer plug-ins,
 * handing each one the original sender and arguments plus this application instance.
 * Application_Start loads the list from the "ObvaLia.ApplicationManager" configuration section
 * into a static field. ApplicationManagerConfigration.Create builds a list of that shape from the
 * section's add elements. Every other handler does nothing while the list is null, so no plug-in
 * sees an event before Application_Start has stored a list, and plug-ins are called one after
 * another in list order.
 */
using System;
using System.Collections.Generic;
namespace FSLib.Web.Server.HttpServer
{
    public class ApplicationManager : System.Web.HttpApplication
    {
        public void Application_End(object sender, EventArgs e)
        {
            if (_apps != null)
                foreach(IApplicationServer app in _apps)
                    app.Application_End(sender, e, this);
        }

        public void Application_Error(object sender, EventArgs e)
        {
            if (_apps != null)
                foreach(IApplicationServer app in _apps)
                    app.Application_Error(sender, e, this);
        }

        /// <summary>
        /// Static, so the list stored by Application_Start is shared by every ApplicationManager
        /// instance the runtime creates; it stays null when the section is absent or yields
        /// anything other than a List&lt;IApplicationServer&gt;.
        /// </summary>
        private static List<IApplicationServer> _apps;
        public void Application_Start(object sender, EventArgs e)
        {
            _apps = System.Configuration.ConfigurationSettings.GetConfig("ObvaLia.ApplicationManager") as List<IApplicationServer>;
            if (_apps != null)
                foreach (IApplicationServer app in _apps)
                    app.Application_Start(sender, e, this);
        }

        public void Session_End(object sender, EventArgs e)
        {
            if (_apps != null)
                foreach (IApplicationServer app in _apps)
                    app.Session_End(sender, e, this);
        }

        public void Session_Start(object sender, EventArgs e)
        {
            if (_apps != null)
                foreach (IApplicationServer app in _apps)
                    app.Session_Start(sender, e, this);
        }

        protected void Application_BeginRequest(object sender, EventArgs e)
        {
            if (_apps != null)
                foreach (IApplicationServer app in _apps)
                    app.Application_BeginRequest(sender, e, this);
        }

        protected void Application_AuthenticateRequest(object sender, EventArgs e)
        {
            if (_apps != null)
                foreach (IApplicationServer app in _apps)
                    app.Application_AuthenticateRequest(sender, e, this);
        }
    }

    public class ApplicationManagerConfigration : System.Configuration.IConfigurationSectionHandler
    {
        #region IConfigurationSectionHandler 成员

        /// <summary>
        /// Builds the list in document order from add children only, skipping other elements. Only
        /// enable="1" creates an instance, so "true" or "0" leaves the entry out. The type is
        /// loaded by assembly name, created through its public parameterless constructor, then cast
        /// to IApplicationServer, which throws when the type does not implement it.
        /// </summary>
        public object Create(object parent, object configContext, System.Xml.XmlNode section)
        {
            List<IApplicationServer> apps = new List<IApplicationServer>();
            foreach (System.Xml.XmlNode node in section.ChildNodes)
            {
                if (node.Name != "add") continue;
                string Type = node.Attributes["type"].Value;
                string Asm = node.Attributes["assembly"].Value;
                bool Enable = node.Attributes["enable"].Value == "1";
                if (Enable)
                {
                    System.Reflection.Assembly asm = System.Reflection.Assembly.Load(Asm);
                    System.Type type = asm.GetType(Type);
                    apps.Add((IApplicationServer)type.GetConstructor(System.Type.EmptyTypes).Invoke(new object[] { }));
                }
            }
            return apps;
        }

        #endregion
    }
}
