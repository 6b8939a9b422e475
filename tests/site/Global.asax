<%@ Application Inherits="FSLib.Web.Server.HttpServer.ApplicationManager" %>
