using System;
using System.Web.UI.WebControls;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Security;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.Services.Localization;
using System.Data;

namespace Obdanor.Modules.EvmeNix
{
    /// -----------------------------------------------------------------------------
    /// Project			:	EvmeNix 
    /// Class			:	EditEvmeNix
    /// Description		:	EditEvmeNix confirm users action.
    /// -----------------------------------------------------------------------------
    /// <summary>
    /// The EditEvmeNix Class is used to update the existing Poll questions which generate the launching of Questions tab.
    /// updation of Poll Settings will lead to active the Settings tab and updation of Answers will lead to the Answers tab.
    /// </summary>
    /// -----------------------------------------------------------------------------
    public partial class EditEvmeNix : PortalModuleBase
    {
        #region Private Members

        /// <summary>
        /// A new controller is created on every request, because page fields do not last between
        /// postbacks.
        /// </summary>
        EvmeNixController objEvmeNixs;
        /// <summary> Declare private member dt to store the answers of Poll items.</summary>
        private DataTable dt;
        /// <summary>
        /// Null.NullInteger means no poll has been chosen; the update handlers take the real id
        /// from view state.
        /// </summary>
        private int ItemId = Null.NullInteger;
        #endregion

        #region Event Handlers

        /// <summary> Page_Load actions the page load event.</summary>
        /// <remarks> It generates value for maximum bar graph width and bind form controls if coming from edit module action excluding answer tab form controls.</remarks>
        protected void Page_Load(object sender, System.EventArgs e)
        {

            // Registering the AJAX script manager can throw, and the error is ignored so the edit
            // page still loads.
            try
            {
                DotNetNuke.Framework.AJAX.RegisterScriptManager();
            }
            catch
            {
            }
            objEvmeNixs = new EvmeNixController();

            // Controls are only filled on the first request; on postbacks their values come back
            // from view state and the form.
            if (!IsPostBack)
            {
                // The bar graph width choices are 1 to 10, and the saved MaxBarGraphWidth must be
                // one of them, or setting SelectedValue throws.
                for (int i = 1; i <= 10; i++)
                {
                    ddlMaxBarGraphWidth.Items.Add(i.ToString());
                }
                dt = new DataTable();
                dt.Columns.Add("Answer");

                int id = 0;
                // A missing or non-numeric ItemId query value throws during parsing and is treated
                // as 0, which means a new poll is being created.
                try
                {
                    id = int.Parse(Request.Params["ItemId"]);

                }
                catch (Exception)
                {
                    id = 0;
                }
                finally
                {
                    // A positive id means an existing poll is being edited: the single Save button
                    // is hidden and the three per-tab update buttons are shown instead.
                    if (id > 0)
                    {

                        LinkButton2.Visible = false;
                        LinkButton3.Visible = false;
                        lbSave.Visible = false;
                        tdUpdatePoll.Visible = true;
                        tdUpdateSetting.Visible = true;
                        tdUpdateAnswer.Visible = true;
                        // The id is kept in view state because the update handlers run on
                        // postbacks, where the query string value is not read again.
                        ViewState["ItemId"] = id;
                        EvmeNixInfo pollQuestionInfo = objEvmeNixs.GetEvmeNix(this.ModuleId, id);
                        tbPollTitle.Text = pollQuestionInfo.PollTitle;
                        // Filled as month/day/year whatever the server culture, the form ConvertDateTime reads.
                        tbStartDate.Text = pollQuestionInfo.StartDate.ToString("M/d/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        tbEndDate.Text = pollQuestionInfo.EndDate.ToString("M/d/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        tbQuestion.Text = pollQuestionInfo.Question;
                        tbInformation.Text = pollQuestionInfo.Information;

                        // The stored numbers are turned into text to select list items, so each
                        // stored value must match a list item's value, or SelectedValue throws.
                        rblSelectionType.SelectedValue = pollQuestionInfo.SelectionType.ToString();
                        rblDisplayOption.SelectedValue = pollQuestionInfo.ResultSecurity.ToString();

                        if (pollQuestionInfo.IsGraph == 1)
                        {
                            cbIsGraph.Checked = true;
                            ddlMaxBarGraphWidth.SelectedValue = pollQuestionInfo.MaxBarGraphWidth.ToString();
                            // The width row is shown or hidden with CSS rather than Visible, so it
                            // stays in the page and the client can toggle it.
                            trMaxGraphWidth.Style.Add("display", "");
                        }
                        else
                        {
                            cbIsGraph.Checked = false;
                            // When graphs are off, the width list still gets the default value 5,
                            // so it holds a value if graphs are turned on later.
                            ddlMaxBarGraphWidth.SelectedValue = "5";
                            trMaxGraphWidth.Style.Add("display", "none");
                        }

                        if (pollQuestionInfo.IsPostComment == 1)
                        {
                            cbIsPostComment.Checked = true;
                        }
                        else
                        {
                            cbIsPostComment.Checked = false;
                        }

                        if (pollQuestionInfo.IsCaptcha == 1)
                        {
                            cbIsCaptcha.Checked = true;
                            trCaptchaType.Style.Add("display", "");
                        }
                        else
                        {
                            cbIsCaptcha.Checked = false;
                            trCaptchaType.Style.Add("display", "none");
                        }

                        // The captcha type is set even when captcha is off, so its earlier choice
                        // is kept if captcha is turned back on.
                        rblCaptchaType.SelectedValue = pollQuestionInfo.CaptchaType.ToString();

                        IDataReader ansReader = objEvmeNixs.GetEvmeNixAnswerOnly(this.ModuleId, id);
                        // The answer rows are loaded into the table that has the single Answer
                        // column, which the grid and the save loops read by index 0.
                        dt.Load(ansReader);
                    }
                    else
                    {
                        lbSave.Visible = true;
                        tdUpdatePoll.Visible = false;
                        tdUpdateSetting.Visible = false;
                        tdUpdateAnswer.Visible = false;
                        // A new poll starts with the graph width at 5.
                        ddlMaxBarGraphWidth.SelectedValue = "5";
                    }
                    // The table is put into view state on first load, so the add, delete and save
                    // handlers can read it back on postbacks.
                    ViewState["dt"] = dt;
                    gvAnsList.DataSource = dt;
                    gvAnsList.DataBind();
                }
                // The Questions tab starts as the active tab; hdLink holds the active tab as 1, 2
                // or 3.
                this.lbQuestionLink.Style.Add("color", "red");
                hdLink.Value = "1";
            }
        }

        #endregion

        #region Other Functions

        /// <summary> lbQuestionLink_Click actions the link click event of Question link.</summary>
        /// <remarks> It visibles the controls depending on question tab click action also shows specific color change to the questions tab.</remarks>
        protected void lbQuestionLink_Click(object sender, System.EventArgs e)
        {
            td1.Visible = true;
            td2.Visible = false;
            td3.Visible = false;

            // The active tab is shown in red and the others are set back to the default colour.
            lbQuestionLink.Style.Add("color", "red");
            lbSettingLink.Style.Add("color", "");
            lbAnswerLink.Style.Add("color", "");
            hdLink.Value = "1";
            // An earlier status message is cleared when the tab is opened again.
            lblMsgQstn.Text = string.Empty;
        }

        /// <summary> lbSettingLink_Click actions the link click event of Settings link.</summary>
        /// <remarks> It visibles the controls depending on Settings tab click action also shows specific color change to the Settings tab.</remarks>
        protected void lbSettingLink_Click(object sender, System.EventArgs e)
        {
            td1.Visible = false;
            td2.Visible = true;
            td3.Visible = false;

            lbQuestionLink.Style.Add("color", "");
            lbSettingLink.Style.Add("color", "red");
            lbAnswerLink.Style.Add("color", "");

            // The graph width and captcha type rows are shown again to match the check boxes,
            // because their style is not kept across postbacks.
            if (cbIsGraph.Checked)
                trMaxGraphWidth.Style.Add("display", "");
            else
                trMaxGraphWidth.Style.Add("display", "none");

            if (cbIsCaptcha.Checked)
                trCaptchaType.Style.Add("display", "");
            else
                trCaptchaType.Style.Add("display", "none");
           
            // Tab 2 is the Settings tab.
            hdLink.Value = "2";
            lblMsg.Text = string.Empty;
        }

        /// <summary> lbAnswerLink_Click actions the link click event of Answer link.</summary>
        /// <remarks> It visibles the controls depending on Answer tab click action also shows specific color change to the Answers tab.</remarks>
        protected void lbAnswerLink_Click(object sender, System.EventArgs e)
        {
            td1.Visible = false;
            td2.Visible = false;
            td3.Visible = true;

            lbQuestionLink.Style.Add("color", "");
            lbSettingLink.Style.Add("color", "");
            lbAnswerLink.Style.Add("color", "red");
            // Tab 3 is the Answers tab.
            hdLink.Value = "3";
            lblMsgAns.Text = string.Empty;
        }

        /// <summary> lbAdd_Click actions the Add Answer link click event.</summary>
        /// <remarks> It will add the ansers of Poll questions to the table dt and display the records in the gridview.</remarks>
        protected void lbAdd_Click(object sender, System.EventArgs e)
        {
            // Rows are added to the copy held in view state, not to a new table, so answers added
            // earlier stay in the list.
            dt = (DataTable)ViewState["dt"];
            DataRow dr = dt.NewRow();
            dr[0] = tbAnswer.Text;
            tbAnswer.Text = "";
            dt.Rows.Add(dr);
            // AcceptChanges marks the new row as unchanged, so later Delete calls remove rows
            // outright instead of leaving them in the Deleted state.
            dt.AcceptChanges();
            ViewState["dt"] = dt;
            gvAnsList.DataSource = dt;
            gvAnsList.DataBind();
        }

        /// <summary> lbSave_Click actions the Add Poll Questions, Answers and Setting values link click event.</summary>
        /// <remarks> It will add the Poll question and settings to the database, also adds number of answers to the database.</remarks>
        protected void lbSave_Click(object sender, System.EventArgs e)
        {
            // Creates the poll with all of its question details and settings in one step, then
            // saves its answers.
            string title = tbPollTitle.Text;
            DateTime sd = ConvertDateTime(tbStartDate.Text);
            DateTime ed = ConvertDateTime(tbEndDate.Text);
            string ques = tbQuestion.Text;
            string info = tbInformation.Text;
            int selType = int.Parse(rblSelectionType.SelectedValue);
            int resultSec = int.Parse(rblDisplayOption.SelectedValue);
            Boolean graph = cbIsGraph.Checked;
            int graphWidth = int.Parse(ddlMaxBarGraphWidth.SelectedValue);
            Boolean postcomm = cbIsPostComment.Checked;
            Boolean captcha = cbIsCaptcha.Checked;
            int captchaType = int.Parse(rblCaptchaType.SelectedValue);
            objEvmeNixs = new EvmeNixController();

            EvmeNixInfo objEvmeNix = new EvmeNixInfo();
            objEvmeNix.ModuleId = this.ModuleId;
            // A new poll's content is set from the localized DefaultContent text; this content is
            // what search and export use.
            objEvmeNix.Content = Localization.GetString("DefaultContent", this.LocalResourceFile);
            objEvmeNix.CreatedByUser = this.UserId;
            objEvmeNix.PollTitle = title;
            objEvmeNix.StartDate = sd;
            objEvmeNix.EndDate = ed;
            objEvmeNix.Question = ques;
            objEvmeNix.Information = info;
            // Each option is stored as 0 or 1; any value other than 1 is saved as 0.
            if (selType == 1)
                objEvmeNix.SelectionType = 1;
            else objEvmeNix.SelectionType = 0;

            if (resultSec == 1) objEvmeNix.ResultSecurity = 1;
            else objEvmeNix.ResultSecurity = 0;

            if (graph) objEvmeNix.IsGraph = 1;
            else objEvmeNix.IsGraph = 0;
            // Both branches store the chosen width, so any value from 1 to 10 is saved as it is.
            if (graphWidth != 10) objEvmeNix.MaxBarGraphWidth = graphWidth;
            else objEvmeNix.MaxBarGraphWidth = 10;

            if (postcomm) objEvmeNix.IsPostComment = 1;
            else objEvmeNix.IsPostComment = 0;

            if (captcha) objEvmeNix.IsCaptcha = 1;
            else objEvmeNix.IsCaptcha = 0;

            if (captchaType == 1) objEvmeNix.CaptchaType = 1;
            else objEvmeNix.CaptchaType = 0;
            objEvmeNixs.AddEvmeNix(objEvmeNix);

            // The new poll's id is read back as the highest item id so the answers below can be
            // tied to it; this call must come after AddEvmeNix, or the answers attach to the
            // previous poll.
            IDataReader maxReader = objEvmeNixs.GetZalnebexPollLastItemId();
            // Stays -1 when the reader returns no row, and the answers are then saved under that
            // id.
            int maxid = -1;
            if (maxReader.Read())
            {
                maxid = maxReader.GetInt32(0);
            }
            maxReader.Close();



            // The answer list is kept in view state between postbacks, so it holds every row added
            // or removed since the page first loaded.
            dt = (DataTable)ViewState["dt"];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                EvmeNixQuesAnsInfo objEvmeNixAns = new EvmeNixQuesAnsInfo();
                objEvmeNixAns.Answer = dt.Rows[i][0].ToString();
                // The answer order is the row's position in the grid, starting at 0, so the saved
                // order follows the grid order.
                objEvmeNixAns.AnswerOrder = i;
                objEvmeNixAns.ModuleId = this.ModuleId;
                objEvmeNixAns.ItemId = maxid;
                // Blank answers are skipped by the controller, so an empty row adds nothing, but
                // it still uses up an order number.
                objEvmeNixs.AddEvmeNixQuesAns(objEvmeNixAns);
            }

            // Redirects to the edit page URL, which has no ItemId, so the form opens again empty
            // for a new poll.
            Response.Redirect(EditUrl());
        }

        /// <summary> lbUpdatePoll_Click actions the Update Poll Question link click event.</summary>
        /// <remarks> It will update the questions after fetching the save action done in the datatabase before calling the update poll details stored procedure.</remarks>
        protected void lbUpdatePoll_Click(object sender, System.EventArgs e)
        {
            objEvmeNixs = new EvmeNixController();
            // ViewState["ItemId"] is set only when an existing poll was loaded; without it, this
            // line throws.
            ItemId = int.Parse(ViewState["ItemId"].ToString());
            EvmeNixInfo objEvmeNix = new EvmeNixInfo();
            
            objEvmeNix.PollTitle = tbPollTitle.Text;
            objEvmeNix.StartDate = ConvertDateTime(tbStartDate.Text);
            objEvmeNix.EndDate = ConvertDateTime(tbEndDate.Text);
            objEvmeNix.Question = tbQuestion.Text;
            objEvmeNix.Information = tbInformation.Text;
            objEvmeNix.ItemId = ItemId;
            objEvmeNix.ModuleId = this.ModuleId;
            // Only the title, dates, question and information are written; the settings and
            // answers stay as they are.
            objEvmeNixs.UpdateZalnebexPollDetail(objEvmeNix);

            lblMsgQstn.Text = "<div style = 'width:100%;height:30px;background-color:lightGreen;font-size:100%;color:#FF0000;vertical-align:middle;padding-top:10px'>Poll Question Updated Successfully</div>";
        }

        /// <summary> lbUpdateSetting_Click actions the Update Setting link click event.</summary>
        /// <remarks> It will update the settings such as captcha and patiicipation values, graphical presentations and required control display action and stored to database before calling the update settings stored procedure.</remarks>
        protected void lbUpdateSetting_Click(object sender, System.EventArgs e)
        {
            // Only the settings columns are written; the question details and answers stay as they
            // are.
            ItemId = int.Parse(ViewState["ItemId"].ToString());
            int selType = int.Parse(rblSelectionType.SelectedValue);
            int resultSec = int.Parse(rblDisplayOption.SelectedValue);
            Boolean graph = cbIsGraph.Checked;
            int graphWidth = int.Parse(ddlMaxBarGraphWidth.SelectedValue);
            Boolean postcomm = cbIsPostComment.Checked;
            Boolean captcha = cbIsCaptcha.Checked;
            int captchaType = int.Parse(rblCaptchaType.SelectedValue);
            objEvmeNixs = new EvmeNixController();
           
            EvmeNixInfo objEvmeNix = new EvmeNixInfo();
            if (selType == 1)
                objEvmeNix.SelectionType = 1;
            else objEvmeNix.SelectionType = 0;

            if (resultSec == 1) objEvmeNix.ResultSecurity = 1;
            else objEvmeNix.ResultSecurity = 0;

            if (graph) objEvmeNix.IsGraph = 1;
            else objEvmeNix.IsGraph = 0;
            if (graphWidth != 10) objEvmeNix.MaxBarGraphWidth = graphWidth;
            else objEvmeNix.MaxBarGraphWidth = 10;
            // The width and captcha type rows are shown or hidden again to match what was just
            // saved.
            if (graph) trMaxGraphWidth.Style.Add("display", "");
            else trMaxGraphWidth.Style.Add("display", "none");

            if (postcomm) objEvmeNix.IsPostComment = 1;
            else objEvmeNix.IsPostComment = 0;

            if (captcha)
            {
                objEvmeNix.IsCaptcha = 1;
                trCaptchaType.Style.Add("display", "");
            }
            else
            {
                objEvmeNix.IsCaptcha = 0;
                trCaptchaType.Style.Add("display", "none");
            }

            if (captchaType == 1) objEvmeNix.CaptchaType = 1;
            else objEvmeNix.CaptchaType = 0;
            objEvmeNix.ItemId = ItemId;
            objEvmeNix.ModuleId = this.ModuleId;
            objEvmeNixs.UpdateZalnebexPollSetting(objEvmeNix);
            lblMsg.Text = "<div style = 'width:100%;height:30px;background-color:lightGreen;font-size:100%;color:#FF0000;vertical-align:middle;padding-top:10px'>Poll Settings Updated Successfully</div>";
        }

        /// <summary> lbUpdateAnswer_Click actions the Update Answer link click event.</summary>
        /// <remarks> It will update the answers of Poll questions after fetching the save action done in the datatabase before calling the update poll details stored procedure.</remarks>
        protected void lbUpdateAnswer_Click(object sender, System.EventArgs e)
        {
            // Saves the current grid rows as the full set of answers for the poll being edited.
            ItemId = int.Parse(ViewState["ItemId"].ToString());
            objEvmeNixs = new EvmeNixController();
            // All stored answers for this poll are deleted first and then rewritten from the grid,
            // so the database ends up with exactly the grid's rows in grid order.
            objEvmeNixs.DeleteEvmeNixQuesAns(this.ModuleId, ItemId);

            // If the grid is empty, the poll is left with no answers.
            dt = (DataTable)ViewState["dt"];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                EvmeNixQuesAnsInfo objEvmeNixAns = new EvmeNixQuesAnsInfo();
                objEvmeNixAns.Answer = dt.Rows[i][0].ToString();
                objEvmeNixAns.AnswerOrder = i;
                objEvmeNixAns.ModuleId = this.ModuleId;
                objEvmeNixAns.ItemId = ItemId;
                objEvmeNixs.AddEvmeNixQuesAns(objEvmeNixAns);
            }
            lblMsgAns.Text = "<div style = 'width:100%;height:30px;background-color:lightGreen;font-size:100%;color:#FF0000;vertical-align:middle;padding-top:10px'>Poll Answers Updated Successfully</div>";
        }
        
        /// <summary> lbReturn_Click actions the Return link click event.</summary>
        /// <remarks> Returns back to the control menu of the module from edit module action.</remarks>
        protected void lbReturn_Click(object sender, System.EventArgs e)
        {
            // Goes back to the edit page with no ItemId, which opens the form for a new poll.
            Response.Redirect(EditUrl());
        }

        #endregion
               
        /// <summary>
        /// Removes one answer from the view-state list only; nothing changes in the database until
        /// the answers are saved or updated.
        /// </summary>
        protected void gvAnsList_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // Changes to this table object are seen on the next postback because the same object
            // is stored in view state.
            dt = (DataTable)ViewState["dt"];
            // e.RowIndex is the grid row index; this matches the table row only because the grid
            // is always bound to this table in the same order.
            dt.Rows[e.RowIndex].Delete();
            // Without AcceptChanges the deleted row would stay in the table as Deleted, and the
            // save loops would fail when they read it.
            dt.AcceptChanges();
            gvAnsList.DataSource = dt;
            gvAnsList.DataBind();
        }
        /// <summary>
        /// Turns the calendar text box value into a date without using the current culture, so the
        /// same text parses the same way on every server.
        /// </summary>
        protected DateTime ConvertDateTime(string strDateTime)
        {
            string[] words = strDateTime.Split('/');
            // Reads the text as month/day/year split on '/', so "3/14/2024" gives 14 March 2024;
            // text with fewer than three parts or non-numeric parts throws, and an out-of-range
            // month or day makes the DateTime constructor throw.
            return new DateTime(int.Parse(words[2]), int.Parse(words[0]), int.Parse(words[1]));
        }
    }
}
