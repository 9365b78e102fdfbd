/*
 * Creates a poll from request parameters and also serves as an HTTP handler that renders the poll
 * form. Page_Load reads each poll field from Request.Params, parses the dates, integers and
 * booleans, and fills an EvmeNixInfo that EvmeNixController.AddEvmeNix stores for the current
 * module and user. ProcessRequest builds a fresh Page, loads AddPoll.ascx into it, executes that
 * page into a string writer and writes the captured HTML back as text/html. A missing parameter
 * makes ToString throw, and a malformed number, boolean or date makes its parse throw, so nothing
 * is stored unless all twelve values are present and well formed.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DotNetNuke.Entities.Modules;
using System.Text;
namespace Obdanor.Modules.EvmeNix
{
    public class AddPoll : PortalModuleBase, IHttpHandler
    {
        /// <summary>
        /// Created anew in each Page_Load and used only there.
        /// </summary>
        EvmeNixController objEvmeNixs;
        protected void Page_Load(object sender, EventArgs e)
        {
            String PollTitle = Request.Params["PollTitle"].ToString();
            // Dates must be sent as month/day/year; ConvertDateTime below does the split.
            DateTime StartDate = ConvertDateTime(Request.Params["StartDate"].ToString());
            DateTime EndDate = ConvertDateTime(Request.Params["EndDate"].ToString());
            String Question = Request.Params["Question"].ToString();
            String Information = Request.Params["Information"].ToString();
            // Boolean.Parse further down accepts only "True" or "False" (in any case), so a value
            // such as "1" or "on" throws.
            int SelectionType = int.Parse(Request.Params["SelectionType"].ToString());
            int ResultSecurity = int.Parse(Request.Params["ResultSecurity"].ToString());
            bool IsGraph = Boolean.Parse(Request.Params["IsGraph"].ToString());
            int MaxBarGraphWidth = int.Parse(Request.Params["MaxBarGraphWidth"].ToString());
            bool IsPostComment = Boolean.Parse(Request.Params["IsPostComment"].ToString());
            bool IsCaptcha = Boolean.Parse(Request.Params["IsCaptcha"].ToString());
            int CaptchaType = int.Parse(Request.Params["CaptchaType"].ToString());

            objEvmeNixs = new EvmeNixController();
            EvmeNixInfo objEvmeNix=new EvmeNixInfo();
            objEvmeNix.ModuleId = ModuleId;
            objEvmeNix.Content = DotNetNuke.Services.Localization.Localization.GetString("DefaultContent", LocalResourceFile);
            objEvmeNix.CreatedByUser = UserId;
            objEvmeNix.PollTitle = PollTitle;
            objEvmeNix.StartDate = StartDate;
            objEvmeNix.EndDate = EndDate;
            objEvmeNix.Question = Question;
            objEvmeNix.Information = Information;
            // Only the value 1 is copied, so any other SelectionType, such as 2, is stored the
            // same as 0, with the property at its EvmeNixInfo initial value.
            if (SelectionType == 1)
                objEvmeNix.SelectionType = 1;
            if (ResultSecurity == 1)
                objEvmeNix.ResultSecurity = 1;
            // The booleans are stored as integer flags, set to 1 only when true.
            if (IsGraph)
                objEvmeNix.IsGraph = 1;
            // A width of exactly 10 is not copied and keeps the EvmeNixInfo initial value; any
            // other width, including 0 or a negative one, is stored as sent.
            if (MaxBarGraphWidth != 10)
                objEvmeNix.MaxBarGraphWidth = MaxBarGraphWidth;
            if (IsPostComment)
                objEvmeNix.IsPostComment = 1;
            if (IsCaptcha)
                objEvmeNix.IsCaptcha = 1;
            if (CaptchaType == 1)
                objEvmeNix.CaptchaType = 1;
            // Persists the poll under the current ModuleId, with UserId as its creator.
            objEvmeNixs.AddEvmeNix(objEvmeNix);
        }
        /// <summary>
        /// The first part of the value is the month, the second the day and the third the year, and
        /// the time is midnight; a two-digit year such as 24 stays year 24. Fewer than three parts
        /// throws IndexOutOfRangeException, a month or day out of range makes the DateTime
        /// constructor throw, and parts after the third are ignored.
        /// </summary>
        protected DateTime ConvertDateTime(string strDateTime)
        {
            string[] dt = strDateTime.Split('/');
            return new DateTime(int.Parse(dt[2]), int.Parse(dt[0]), int.Parse(dt[1]));
        }
        /// <summary>
        /// The page is executed outside the normal pipeline; passing true to Server.Execute keeps
        /// the query string and form, so the loaded control sees the same request parameters.
        /// </summary>
        public void ProcessRequest(HttpContext context)
        {
            using (System.IO.StringWriter sw = new System.IO.StringWriter())
            {

                Page page = new Page();
                // AddPoll.ascx lies beside this handler; the page is given the handler's path so
                // that Mono resolves the relative control path from there.
                page.AppRelativeVirtualPath = context.Request.AppRelativeCurrentExecutionFilePath;
                UserControl usercontrol = (UserControl)page.LoadControl("AddPoll.ascx");

                page.Controls.Add(usercontrol);
                // The output goes into sw rather than straight into the response, so the content
                // type can still be set before the captured markup is written.
                context.Server.Execute(page, sw, true);
                context.Response.ContentType = "text/html";
                context.Response.Write(sw.GetStringBuilder().ToString());

            }

        }

        /// <summary>
        /// True lets ASP.NET reuse one handler instance across requests; ProcessRequest works only
        /// with locals.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return true;

            }
        }

    }
}
