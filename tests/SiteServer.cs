/*
 * Marks requests that pass through the test site's application server. The begin-request and
 * authenticate hooks each append a header holding the name "site", which the web tests read back.
 * The other lifecycle hooks do nothing.
 */
using System;
using FSLib.Web.Server.HttpServer;

/// <summary>The test site's application server, registered in its web.config.</summary>
public class SiteServer : IApplicationServer
{
    public string Name { get { return "site"; } }
    public void Application_Start(object sender, EventArgs e, ApplicationManager app) { }
    public void Application_End(object sender, EventArgs e, ApplicationManager app) { }
    public void Application_Error(object sender, EventArgs e, ApplicationManager app) { }
    public void Session_Start(object sender, EventArgs e, ApplicationManager app) { }
    public void Session_End(object sender, EventArgs e, ApplicationManager app) { }
    public void Application_BeginRequest(object sender, EventArgs e, ApplicationManager app) { app.Response.AppendHeader("X-Begin", Name); }
    public void Application_AuthenticateRequest(object sender, EventArgs e, ApplicationManager app) { app.Response.AppendHeader("X-Authenticate", Name); }
}
