/*
 * Contract for an application hosted by the HTTP server: a Name plus handlers for application
 * start, end and error, session start and end, and request begin and authentication, each also
 * given the ApplicationManager.
 */
using System;

namespace FSLib.Web.Server.HttpServer
{
	/// <summary>
	/// IApplicationServer 的摘要说明。
	/// </summary>
	public interface IApplicationServer
	{
		string Name
		{
			get;
		}

		void Application_End(object sender, EventArgs e, ApplicationManager app);
		void Application_Error(object sender, EventArgs e, ApplicationManager app);
		void Application_Start(object sender, EventArgs e, ApplicationManager app);
		void Session_End(object sender, EventArgs e, ApplicationManager app);
		void Session_Start(object sender, EventArgs e,ApplicationManager app);
		void Application_AuthenticateRequest(object sender,EventArgs e,ApplicationManager app); 
		void Application_BeginRequest(object sender,EventArgs e,ApplicationManager app);
	}
}
