/*
 * Shows the module's current poll and takes votes. Page_Load calls show, which loads the poll and
 * decides, from the module's role setting and from earlier votes by user id or IP address, whether
 * this visitor may vote. show then either builds a radio or check box list of answers with
 * optional captcha and comment fields, or goes straight to the results. lbValidateCaptcha_Click
 * checks the selection and the captcha, stores one vote per chosen answer, optionally posts the
 * comment, shows the results and mails a summary to a signed-in voter. The click handlers read
 * ItemId, objEvmeNix, dt and the answer lists set by show, so show must run on every request,
 * postbacks included, before any handler.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Entities.Modules.Actions;
using DotNetNuke.Security;
using DotNetNuke.Common;
using DotNetNuke.Common.Utilities;
using System.Security.Cryptography;
using System.Net.Mail;
using DotNetNuke.Security.Roles;
using System.Drawing;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.Entities.Users;
using DotNetNuke.Entities.Host;
namespace Obdanor.Modules.EvmeNix
{
    public class ViewZalnebexPoll : PortalModuleBase, IActionable
    {
        EvmeNixController objEvmeNixs;
        /// <summary>
        /// The poll loaded by show; null when the module has no poll, in which case show returns
        /// early.
        /// </summary>
        EvmeNixInfo objEvmeNix;
        /// <summary>
        /// Created by show on each request where voting is allowed; in a given request at most one
        /// of rblAns and cblAns is set, chosen by SelectionType, and both stay null when voting is
        /// not allowed.
        /// </summary>
        RadioButtonList rblAns;
        CheckBoxList cblAns;
        DataTable dt;
        /// <summary>
        /// Copied from the loaded poll in show, and used as the key for votes, comments and counts.
        /// </summary>
        int ItemId;
        int IsPostComment;
        int IsGraph;
        /// <summary>
        /// Accumulates HTML table rows for the notification mail across lbValidateCaptcha_Click and
        /// lbCommentPost_Click within one request.
        /// </summary>
        string strMsgBody = "";
        string strHostEmail = "";
        string strAdminEmail = "";
        string strUserEmail = "";
        string IpAddress = string.Empty; 

        protected UpdatePanel up1;
        protected HtmlTable tblSurvey;
        protected HiddenField hdUnauth;
        protected HiddenField hdMsg;
        protected Panel panelQues;
        protected Label lblPollTitle;
        protected Label lblQuetion;
        protected Panel panelVote;
        protected HtmlTableCell tdAns;
        protected HtmlTableRow trPlz;
        protected Label lblPlz;
        protected HtmlTableRow trCaptcha;
        protected DotNetNuke.UI.WebControls.CaptchaControl ctlCaptcha;
        protected HtmlTableRow trMathCaptcha;
        protected MathCaptcha MathCaptcha1;
        protected Panel panelComment;
        protected HtmlTableRow trCommentLabel;
        protected Label lblComment;
        protected HtmlTableRow trComment;
        protected Panel panelCommentDetail;
        protected TextBox tbMsg;
        protected HtmlTableRow trName;
        protected TextBox tbName;
        protected HtmlTableRow trEmail;
        protected TextBox tbEmail;
        protected HtmlTableRow trLocation;
        protected TextBox tbLocation;
        protected HtmlTableRow trCommentPost;
        protected LinkButton lbValidateCaptcha;
        protected Panel panelResult;
        protected Label lbPollResult;
        protected HtmlTableRow tr1;
        protected Label lblVoteRatio;
        protected HtmlTableRow trlblCommentHeader;
        protected Label lblCommentHeader;
        protected HtmlTableRow trlblComment;
        protected Label lblCommentData;

        protected void Page_Load(object sender, EventArgs e)
        {
            
            try
            {
                // Any failure to register the script manager is ignored, so the poll still loads.
                DotNetNuke.Framework.AJAX.RegisterScriptManager();
            }
            catch
            {
            }
            objEvmeNixs = new EvmeNixController();
            try
            {
                // Running show on postbacks too re-creates the dynamic answer list with the same
                // ID during Load, so its posted selection is restored before the click handlers
                // read it.
                show(sender, e);
                // show also sets IpAddress itself for anonymous visitors; this assignment covers
                // signed-in users.
                IpAddress = GetIpAddress();

            }
            catch (Exception ex)
            {
                DotNetNuke.Services.Exceptions.Exceptions.ProcessModuleLoadException(this, ex);
            }

        }
        private string GetIpAddress()
        {

            // The address the request came from; a forwarded-for header is set by the client and is not used.
            return Request.ServerVariables["REMOTE_ADDR"];
        }
        protected void lbValidateCaptcha_Click(object sender, EventArgs e)
        {
            // Without a chosen answer there is no vote; the form stays as it is.
            if ((rblAns != null && rblAns.SelectedItem == null) || (cblAns != null && cblAns.SelectedItem == null))
            {
                return;
            }
            // When the image captcha row is shown and fails, nothing happens; otherwise the math
            // captcha is checked only if its row is shown. With captcha off, both rows are hidden
            // and the vote goes straight through.
            if (!(trCaptcha.Visible && ctlCaptcha.IsValid == false))
            {
                if (trMathCaptcha.Visible && MathCaptcha1.checkValid() == false)
                {
                    return;
                }
                else
                {

                    strMsgBody += "<table cellpadding='0' callspacing='0' border='0'>";
                   
                    if(!string.IsNullOrEmpty(lblPollTitle.Text))
                    {                       
                        strMsgBody = strMsgBody + "<tr><td>Poll Title:<td><td>" + lblPollTitle.Text + "</td></tr>";                        
                    }
                    if (!string.IsNullOrEmpty(lblQuetion.Text))
                    {
                        strMsgBody = strMsgBody + "<tr><td>Question:<td><td>" + lblQuetion.Text + "</td></tr>";                        
                    }
                    // One object is reused for every vote in this request; only AnswerId changes
                    // between check box answers.
                    ZalnebexPollVoteInfo objEvmeNixVote = new ZalnebexPollVoteInfo();
                    string strIp = GetIpAddress();
                    if (rblAns != null)
                    {
                        objEvmeNixVote.AnswerId = int.Parse(rblAns.SelectedValue);
                        objEvmeNixVote.CreatedByUser = UserId;
                        objEvmeNixVote.ItemId = ItemId;
                        objEvmeNixVote.ModuleId = ModuleId;
                        // The IP address is stored only for anonymous voters (UserId -1); show
                        // matches it through GetZalnebexPollUserIp to refuse a second anonymous
                        // vote from the same address.
                        if (UserId == -1)
                        {
                            objEvmeNixVote.IpAddress = strIp;
                        }
                        objEvmeNixs.AddZalnebexPollVote(objEvmeNixVote);
                        strMsgBody = strMsgBody + "<tr><td>Answer:<td><td>" + rblAns.SelectedItem.Text + "</td></tr>";                        
                    }
                    else if (cblAns != null)
                    {
                        string strAns = "";
                        // Each checked box stores its own vote row. Ticking two answers adds two
                        // votes, and their texts are joined as "A, B" for the mail.
                        for (int i = 0; i < cblAns.Items.Count; i++)
                        {
                            if (cblAns.Items[i].Selected)
                            {
                                objEvmeNixVote.AnswerId = int.Parse(cblAns.Items[i].Value);
                                objEvmeNixVote.CreatedByUser = UserId;
                                objEvmeNixVote.ItemId = ItemId;
                                objEvmeNixVote.ModuleId = ModuleId;
                                if (UserId == -1)
                                {
                                    objEvmeNixVote.IpAddress = strIp;
                                }
                                objEvmeNixs.AddZalnebexPollVote(objEvmeNixVote);

                                if (string.IsNullOrEmpty(strAns))
                                    strAns = cblAns.Items[i].Text;
                                else
                                    strAns = strAns + ", " + cblAns.Items[i].Text;
                            }
                        }
                        strMsgBody = strMsgBody + "<tr><td>Answer:<td><td>" + strAns + "</td></tr>";

                    }
                    // The results are drawn after the votes are stored, so they already include
                    // this vote.
                    panelVote.Visible = false;
                    trCommentPost.Visible = false;
                    showResult();
                    // IsPostComment comes from the poll that show loaded during this request. The
                    // comment is stored together with the vote even when tbMsg is empty; only its
                    // mail row is skipped then.
                    if (objEvmeNix.IsPostComment == 1)
                    {
                        lbCommentPost_Click(sender, e);
                        trlblCommentHeader.Visible = true;
                        trlblComment.Visible = true;
                        // Encoded here because the label renders its text as HTML.
                        lblCommentData.Text = Server.HtmlEncode(tbMsg.Text);
                    }
                    strMsgBody += "<tr><td colspan='2' align='center'>EvmeNix Manager</td></tr>";                   
                    strMsgBody += "</table>";
                    strAdminEmail = PortalSettings.Email;
                    // An id below zero means an anonymous visitor, whose address comes from the
                    // comment form.
                    if (UserId < 0)
                    {
                        strUserEmail = tbEmail.Text;
                    }
                    else
                    {
                        strUserEmail = UserInfo.Email;
                    }
                    // The host email setting is used as the sender address of the mail.
                    strHostEmail = HostSettings.GetHostSetting("HostEmail");

                    // Mail goes only to a signed-in voter's own address; an address typed by a visitor is not theirs for sure.
                    if (UserId >= 0)
                    {
                        sendEmail(strMsgBody, strAdminEmail, strUserEmail,strHostEmail);
                    }

                }
            }
        }
        /// <summary>
        /// Stores a comment with whatever name, email and location were typed; for signed-in users
        /// those rows are hidden, and EditZalnebexPoll later shows their profile values instead.
        /// When called from lbValidateCaptcha_Click, it runs before the closing rows are appended,
        /// so the comment row lands inside the mail table.
        /// </summary>
        protected void lbCommentPost_Click(object sender, EventArgs e)
        {

            ZalnebexPollCommentInfo objEvmeNixComment = new ZalnebexPollCommentInfo();

            objEvmeNixComment.CreatedByUser = UserId;
            objEvmeNixComment.Message = tbMsg.Text;
            objEvmeNixComment.Name = tbName.Text;
            objEvmeNixComment.Email = tbEmail.Text;
            objEvmeNixComment.Location = tbLocation.Text;
            objEvmeNixComment.ItemId = ItemId;
            objEvmeNixComment.ModuleId = ModuleId;
            objEvmeNixs.AddZalnebexPollComment(objEvmeNixComment);
            panelVote.Visible = false;
            panelResult.Visible = true;
            panelComment.Visible = false;
            trCommentPost.Visible = false;           
            if (!string.IsNullOrEmpty(tbMsg.Text))
            {
                strMsgBody = strMsgBody + "<tr><td>Your Comment<td><td>" + tbMsg.Text + "</td></tr>";                
            }
        }
        /// <summary>
        /// Decides between the voting form and the results. Errors are passed to
        /// ProcessModuleLoadException, which leaves the controls as far as they had been set up.
        /// </summary>
        protected void show(object sender, EventArgs e)
        {
            try
            {
                objEvmeNix = objEvmeNixs.GetEvmeNixQues(ModuleId);

                // With no poll for this module, the whole survey table is hidden and nothing else
                // is set up.
                if (objEvmeNix == null)
                {
                    tblSurvey.Visible = false;
                    return;
                }
                EvmeNixController objEvmeNixsRoles = null;
                ItemId = objEvmeNix.ItemId;
                ZalnebexPollVoteInfo MVote;

                lblPollTitle.Text = Server.HtmlEncode(objEvmeNix.PollTitle);
                lblQuetion.Text = Server.HtmlEncode(objEvmeNix.Question);
                IsGraph = objEvmeNix.IsGraph;
                // The module setting holds the role ids allowed to vote; without it the list is
                // empty, so only administrators and superusers can vote.
                string Roles = "";
                if (Settings["EvmeNix_Settings"] != null)
                    Roles = Settings["EvmeNix_Settings"].ToString();

                RoleController objRole = new RoleController();
                string[] UserRoles = objRole.GetRolesByUser(UserId, PortalId);

                bool IsAllow = false;
                // Signed-in users who are not superusers go through the role loop; superusers and
                // anonymous visitors take the else branch.
                if (!(UserInfo.IsSuperUser || UserId == -1))
                {
                    foreach (string item in UserRoles)
                    {
                        objEvmeNixsRoles = new EvmeNixController();

                        // The role is looked up by name to get its id for the check below. With
                        // Roles "3,7," the search text is ",3,7,", so role 7 matches ",7," while
                        // role 37 does not.
                        RoleInfo role = objRole.GetRoleByName(PortalId, item);
                        // Any earlier vote by this user on the item refuses voting; the lookup
                        // does not depend on the role, so it gives the same answer on each pass.
                        MVote = objEvmeNixsRoles.GetEvmeNixUser(ModuleId, ItemId, UserId);
                        // Roles holds whole role ids, each followed by a comma; -1 is All Users, and administrators may always vote.
                        if ((("," + Roles).Contains("," + role.RoleID + ",") || ("," + Roles).Contains(",-1,") || role.RoleID == PortalSettings.AdministratorRoleId) && (MVote == null))
                        {
                            IsAllow = true;
                            break;
                        }
                    }
                }

                else
                {
                    // An anonymous visitor may vote only when the setting holds -3 and no vote has
                    // come from this IP address yet.
                    if (UserId == -1)
                    {
                        IpAddress = GetIpAddress();
                        objEvmeNixsRoles = new EvmeNixController();
                        MVote = objEvmeNixsRoles.GetZalnebexPollUserIp(ModuleId, ItemId, IpAddress);
                        if (Roles.Contains("-3") && (MVote == null))
                        {
                            IsAllow = true;
                        }
                    }
                    else
                    {
                        // Superusers may vote without the earlier-vote check.
                        IsAllow = true;
                    }
                }
                if (IsAllow)
                {
                    int SelectionType = objEvmeNix.SelectionType;

                    int IsCaptcha = objEvmeNix.IsCaptcha;
                    int CaptchaType = objEvmeNix.CaptchaType;
                    IsPostComment = objEvmeNix.IsPostComment;
                    dt = new DataTable();
                    IDataReader dr = objEvmeNixs.GetEvmeNixAns(ModuleId, ItemId);
                    dt.Load(dr);
                    // SelectionType 0 gives a single-choice radio list; any other value gives a
                    // check box list.
                    if (SelectionType == 0)
                    {
                        rblAns = new RadioButtonList();
                        // The handler is attached before DataBind so that it runs once the items
                        // exist and encodes their text, while their values stay the answer ids.
                        rblAns.DataBound += new EventHandler(rblAns_OnDataBound);
                        // A fixed ID lets the posted selection map back to the re-created list on
                        // postback.
                        rblAns.ID = "RadioButtonList1";
                        rblAns.DataSource = dt;
                        rblAns.DataValueField = "AnswerId";
                        rblAns.DataTextField = "Answer";
                        rblAns.DataBind();


                        rblAns.RepeatDirection = RepeatDirection.Vertical;
                        rblAns.CssClass = "Normal";

                        tdAns.Controls.Add(rblAns);
                    }
                    else
                    {
                        cblAns = new CheckBoxList();
                        cblAns.DataBound += new EventHandler(cblAns_OnDataBound);
                        cblAns.ID = "CheckBoxList1";
                        cblAns.DataSource = dt;
                        cblAns.DataValueField = "AnswerId";
                        cblAns.DataTextField = "Answer";
                        cblAns.DataBind();

                        cblAns.RepeatDirection = RepeatDirection.Vertical;
                        cblAns.CssClass = "Normal";
                        tdAns.Controls.Add(cblAns);
                    }
                    // With captcha on, CaptchaType 0 selects the math captcha and any other value
                    // selects the CaptchaControl; trPlz is hidden only when captcha is off.
                    if (IsCaptcha == 1)
                    {
                        if (CaptchaType == 0)
                        {
                            trMathCaptcha.Visible = true;
                            trCaptcha.Visible = false;
                        }
                        else
                        {
                            trMathCaptcha.Visible = false;
                            trCaptcha.Visible = true;
                        }
                    }
                    else
                    {
                        trPlz.Visible = false;
                        trMathCaptcha.Visible = false;
                        trCaptcha.Visible = false;
                    }

                    if (IsPostComment == 1)
                    {
                        panelComment.Visible = true;
                        hdMsg.Value = "1";
                        // Only ids above zero hide the name, email and location rows; other ids,
                        // such as anonymous -1, see those fields.
                        if (UserId > 0)
                        {
                            trName.Visible = false;
                            trEmail.Visible = false;
                            trLocation.Visible = false;
                        }
                        else
                        {
                            trName.Visible = true;
                            trEmail.Visible = true;
                            trLocation.Visible = true;
                            hdUnauth.Value = "1";
                        }
                    }
                    else
                    {
                        panelComment.Visible = false;
                    }
                }
                else
                {
                    panelVote.Visible = false;
                    trCommentPost.Visible = false;
                    panelComment.Visible = false;
                    // showResult reads dt, so the answers are loaded here too even though no list
                    // is built.
                    dt = new DataTable();
                    IDataReader dr = objEvmeNixs.GetEvmeNixAns(ModuleId, ItemId);
                    dt.Load(dr);

                    showResult();
                    // Set after showResult, so the panel shows even when IsGraph is not 1 and
                    // showResult had hidden it.
                    panelResult.Visible = true;

                }
            }
            catch (Exception exc) //Module failed to load
            {
                DotNetNuke.Services.Exceptions.Exceptions.ProcessModuleLoadException(this, exc);
            }
        }
        void rblAns_OnDataBound(object sender, EventArgs e)
        {
            RadioButtonList objRadio = (RadioButtonList)sender;
            for (int i = 0; i < (objRadio.Items.Count); i++)
            {
                objRadio.Items[i].Text = Server.HtmlEncode(objRadio.Items[i].Text);
            }
        }
        void cblAns_OnDataBound(object sender, EventArgs e)
        {
            CheckBoxList objCheckbox = (CheckBoxList)sender;
            for (int i = 0; i < (objCheckbox.Items.Count); i++)
            {
                objCheckbox.Items[i].Text = Server.HtmlEncode(objCheckbox.Items[i].Text);
            }
        }
        /// <summary>
        /// Builds the same bar table as EditZalnebexPoll from ItemId and dt, so it must run after
        /// show has loaded them. Bar widths are truncated, but the label has two decimals: 3 votes
        /// of 8 gives cells of 37% and 63% and the label 37.50%.
        /// </summary>
        protected void showResult()
        {
            if (IsGraph == 1)
            {
                panelResult.Visible = true;

                lblVoteRatio.Text = "<table cellpadding='0' cellspacing='0' border='0' align='left' width='100%'>";


                int CountOfVote = 0;
                IDataReader VoteCount = objEvmeNixs.GetZalnebexPollVoteCounts(ModuleId, ItemId);
                if (VoteCount.Read())
                {
                    CountOfVote = VoteCount.GetInt32(0);
                }
                VoteCount.Close();
                // A zero total skips the rows and so the division by CountOfVote.
                if ((CountOfVote > 0))
                {
                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                        int AnsId = int.Parse(dt.Rows[j]["AnswerId"].ToString());
                        string Ans = dt.Rows[j]["Answer"].ToString();
                        IDataReader dtVote = objEvmeNixs.GetZalnebexPollVoteCount(ModuleId, ItemId, AnsId);
                        if (dtVote.Read())
                        {
                            int VoteAnsCount = dtVote.GetInt32(0);
                            lblVoteRatio.Text = lblVoteRatio.Text + "<tr><td colspan='2'>" + Server.HtmlEncode(Ans) + "</td></tr><tr><td colspan='2'><table cellpadding='0' cellspacing='0' border='0' width='100%'><tr><td style='background-color:#22C72C;border:1px solid #ffffff' width='" + (VoteAnsCount * 100) / CountOfVote + "%'>&nbsp;</td><td width='" + (100 - ((VoteAnsCount * 100) / CountOfVote)) + "%'>&nbsp;</td></tr></table></td><td>" + (((VoteAnsCount * 100.00) / CountOfVote)).ToString("0.00") + "%</td></tr>";
                        }
                        dtVote.Close();
                    }
                }

                lblVoteRatio.Text = lblVoteRatio.Text + "</table>";
            }
            else
            {
                panelResult.Visible = false;
            }
        }
        protected Color GetRandomColor()
        {
            // Next's upper bound is exclusive, so each colour component falls in 0 to 255.
            Random RandomNumber = new Random();
            return Color.FromArgb(RandomNumber.Next(0, 256), RandomNumber.Next(0, 256), RandomNumber.Next(0, 256));
        }

        /// <summary>
        /// Reads the SMTP host settings and sends the summary from the host address to the voter.
        /// </summary>
        private void sendEmail(string strMsgBody, string strAdminEmail,string strUserEmail, string strHostEmail)
        {
            string _SMTPServer = HostSettings.GetHostSetting("SMTPServer");
            string _SMTPAuthentication = HostSettings.GetHostSetting("SMTPAuthentication");
            string _SMTPUsername = HostSettings.GetHostSetting("SMTPUsername");
            string _SMTPPassword = HostSettings.GetHostSetting("SMTPPassword");

            // Any send failure is ignored, so the vote and comment, already stored, stand and the
            // voter sees no error.
            try
            {
                DotNetNuke.Services.Mail.Mail.SendMail(strHostEmail, strUserEmail, "", "New Vote/Comment Added", strMsgBody, "", "", _SMTPServer, _SMTPAuthentication, _SMTPUsername, _SMTPPassword);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Offers one menu action, Add Content, which links to EditUrl and needs Edit access.
        /// </summary>
        public ModuleActionCollection ModuleActions
        {
            get
            {
                ModuleActionCollection Actions = new ModuleActionCollection();
                Actions.Add(GetNextActionID(), DotNetNuke.Services.Localization.Localization.GetString(ModuleActionType.AddContent, this.LocalResourceFile), ModuleActionType.AddContent, "", "add.gif", EditUrl(), false, SecurityAccessLevel.Edit, true, false);

                return Actions;
            }
        }
    }
}
