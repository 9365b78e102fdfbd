/*
 * Shows the results and comments of one poll item, chosen by the ItemId request parameter, within
 * the current module. Page_Load loads the item's answers into a DataTable and reads the total vote
 * count. It then queries each answer's own count to build an HTML bar table of whole-number
 * percentages in lblVoteRatio. Next it loads the comments, replaces the name, email and location
 * of each signed-in author with that user's current profile values, and binds the list to
 * GridView1. lbReturn sends the user to the URL that EditUrl returns.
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
using DotNetNuke.Entities.Host;
using DotNetNuke.Security;
using DotNetNuke.Common;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Entities.Users;
using System.Collections.Generic;

namespace Obdanor.Modules.EvmeNix
{
    public class EditZalnebexPoll : PortalModuleBase
    {
        protected UpdatePanel up1;
        protected Label lbPollResult;
        protected HtmlTableRow tr1;
        protected Label lblVoteRatio;
        protected Label lblComment;
        protected HtmlTableRow tr2;
        protected GridView GridView1;
        protected LinkButton lbReturn;

        EvmeNixController objEvmeNixs;
        DataTable dt;
        /// <summary>
        /// Holds Null.NullInteger until Page_Load parses the request value.
        /// </summary>
        int ItemId = Null.NullInteger;
        protected void Page_Load(object sender, System.EventArgs e)
        {
          
            // Any failure to register the script manager is ignored, so the results still load.
            try
            {
                DotNetNuke.Framework.AJAX.RegisterScriptManager();
            }
            catch
            {
            }
            objEvmeNixs = new EvmeNixController();
            // This parse sits outside any try, so a missing or non-numeric ItemId throws straight
            // to the page instead of reaching ProcessModuleLoadException.
            ItemId = int.Parse(Request.Params["ItemId"]);

            dt = new DataTable();
            IDataReader dr = objEvmeNixs.GetEvmeNixAns(ModuleId, ItemId);
            dt.Load(dr);

            lblVoteRatio.Text = "<table cellpadding='0' cellspacing='0' border='0' align='left' width='100%'>";
            // Stays 0 when the count query returns no row, which skips the bars below and so also
            // the division by CountOfVote.
            int CountOfVote = 0;
            IDataReader VoteCount = objEvmeNixs.GetZalnebexPollVoteCounts(ModuleId, ItemId);
            if (VoteCount.Read())
            {
                CountOfVote = VoteCount.GetInt32(0);
            }
            VoteCount.Close();
            if ((CountOfVote > 0))
            {
                for (int j = 0; j < dt.Rows.Count; j++)
                {
                    int AnsId = int.Parse(dt.Rows[j]["AnswerId"].ToString());
                    string Ans = dt.Rows[j]["Answer"].ToString();
                    // One count query per answer, each of whose readers is closed before the next.
                    IDataReader dtVote = objEvmeNixs.GetZalnebexPollVoteCount(ModuleId, ItemId, AnsId);
                    if (dtVote.Read())
                    {
                        int VoteAnsCount = dtVote.GetInt32(0);
                        // Integer division truncates: 3 votes out of 8 gives 300 / 8 = 37, so the
                        // green cell is 37% wide, the blank cell 63%, and the label reads 37%. The
                        // answer text is HTML-encoded, but the numbers are not.
                        lblVoteRatio.Text = lblVoteRatio.Text + "<tr><td colspan='2'>" + Server.HtmlEncode(Ans) + "</td></tr><tr><td colspan='2'><table cellpadding='0' cellspacing='0' border='0' width='100%'><tr><td style='background-color:#22C72C;border:1px solid #ffffff' width='" + (VoteAnsCount * 100) / CountOfVote + "%'>&nbsp;</td><td width='" + (100 - ((VoteAnsCount * 100) / CountOfVote)) + "%'>&nbsp;</td></tr></table></td><td>" + ((VoteAnsCount * 100) / CountOfVote) + "%</td></tr>";
                    }
                    dtVote.Close();
                }
            }
            // The table is closed even when there are no votes, leaving an empty table.
            lblVoteRatio.Text = lblVoteRatio.Text + "</table>";

            try
            {
                List<ZalnebexPollCommentInfo> objEvmeNixComment = objEvmeNixs.GetZalnebexPollComment(ModuleId, ItemId);
                foreach (ZalnebexPollCommentInfo objEvmeNixCmt in objEvmeNixComment)
                {
                    // A negative CreatedByUser marks an anonymous comment, which keeps the name,
                    // email and location that were typed with it.
                    if (objEvmeNixCmt.CreatedByUser >= 0)
                    {
                        UserController uc = new UserController();
                        UserInfo ui = uc.GetUser(PortalId, objEvmeNixCmt.CreatedByUser);
                        // An account deleted since leaves the comment with what it was saved with.
                        if (ui != null)
                        {
                            // Overwrites the stored values in the list being bound, so the grid
                            // shows the profile as it is now rather than as it was when the
                            // comment was posted.
                            objEvmeNixCmt.Name = ui.FirstName +" "+ ui.LastName;
                            objEvmeNixCmt.Email = ui.Email;
                            objEvmeNixCmt.Location = ui.Profile.City;
                        }
                    }
                }
                GridView1.DataSource = objEvmeNixComment;
                GridView1.DataBind();
            }
            catch (Exception exc) //Module failed to load
            {
                // A failure while loading or binding comments is reported here, and the vote table
                // built above stays set.
                DotNetNuke.Services.Exceptions.Exceptions.ProcessModuleLoadException(this, exc);
            }

        }
        protected void lbReturn_Click(object sender, EventArgs e)
        {
            Response.Redirect(EditUrl());
        }
        /// <summary>
        /// Same month/day/year parsing as in AddPoll: the first part is the month, the second the
        /// day and the third the year.
        /// </summary>
        protected System.DateTime ConvertDateTime(string strDateTime)
        {
            string[] dt = strDateTime.Split('/');
            return new System.DateTime(int.Parse(dt[2]), int.Parse(dt[0]), int.Parse(dt[1]));
        }
    }
}
