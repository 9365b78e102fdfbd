// Stand-in for the DotNetNuke portal's localization, error, mail and captcha services that the
// modules call: written from those calls, doing the real work.
using System;
using System.Net;
using System.Net.Mail;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;

namespace DotNetNuke.Services.Localization
{
    public static class Localization
    {
        /// <summary>The value of the key in the resource file ResourceFileRoot + ".resx", or "".</summary>
        public static string GetString(string name, string ResourceFileRoot)
        {
            string path = HttpContext.Current.Server.MapPath(ResourceFileRoot + ".resx");
            if (!System.IO.File.Exists(path)) return "";
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            foreach (XmlElement data in doc.SelectNodes("/root/data"))
            {
                if (data.GetAttribute("name") == name) return data.SelectSingleNode("value").InnerText;
            }
            return "";
        }
    }
}

namespace DotNetNuke.Services.Exceptions
{
    public static class Exceptions
    {
        /// <summary>Shows the error at the top of the module that failed.</summary>
        public static void ProcessModuleLoadException(Control ctrl, Exception exc)
        {
            ctrl.Controls.AddAt(0, new LiteralControl("<div class=\"NormalRed\">" + HttpUtility.HtmlEncode(exc.ToString()) + "</div>"));
        }
    }
}

namespace DotNetNuke.Services.Mail
{
    public static class Mail
    {
        /// <summary>Sends an HTML mail through SMTPServer (host or host:port); gives "" or the error.</summary>
        public static string SendMail(string MailFrom, string MailTo, string Bcc, string Subject, string Body, string Attachment, string BodyType, string SMTPServer, string SMTPAuthentication, string SMTPUsername, string SMTPPassword)
        {
            try
            {
                using (MailMessage message = new MailMessage(MailFrom, MailTo, Subject, Body))
                {
                    message.IsBodyHtml = true;
                    if (Bcc != "") message.Bcc.Add(Bcc);
                    string[] server = SMTPServer.Split(':');
                    using (SmtpClient client = new SmtpClient(server[0], server.Length > 1 ? int.Parse(server[1]) : 25))
                    {
                        if (SMTPAuthentication == "1") client.Credentials = new NetworkCredential(SMTPUsername, SMTPPassword);
                        client.Send(message);
                    }
                }
                return "";
            }
            catch (Exception exc)
            {
                return exc.Message;
            }
        }
    }
}

namespace DotNetNuke.UI.WebControls
{
    /// <summary>Shows a random code as text and a box to type it into; IsValid compares the two.</summary>
    public class CaptchaControl : WebControl, INamingContainer
    {
        private TextBox _answer = new TextBox { ID = "answer" };
        private string _code;

        private string SessionKey { get { return "Captcha_" + UniqueID; } }

        public bool IsValid
        {
            get { return _code != null && string.Equals(_answer.Text.Trim(), _code, StringComparison.OrdinalIgnoreCase); }
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            Controls.Add(_answer);
            _code = Page.Session[SessionKey] as string;
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            Page.Session[SessionKey] = Guid.NewGuid().ToString("N").Substring(0, 6);
            _answer.Text = "";
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.Write("<span class=\"captcha\">" + Page.Session[SessionKey] + "</span> ");
            _answer.RenderControl(writer);
        }
    }
}
