<%@ Application Codebehind="Global.asax.cs" Inherits="EApp.Web.MvcApplication" Language="C#" %>
