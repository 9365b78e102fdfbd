/*
 * Lists the module's polls and edits which roles may vote. Page_Load rebinds the poll grid on
 * every request. On the first request only, it binds the role grid, forces the administrator role
 * on and ticks the roles saved earlier. Saved permissions live in one module setting of role ids,
 * each followed by a comma; saveVotePermission writes it and showPermissions reads it back. Row
 * events in the poll grid read the item id from a label in the row, then either redirect to the
 * edit or view control, or delete the poll and rebind.
 */
using System;
using System.Collections.Generic;
using System.Web;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Common;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Services.FileSystem;
using DotNetNuke.Security;
using DotNetNuke.Security.Roles;
using DotNetNuke.Services.Localization;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.Entities.Controllers;
using DotNetNuke.Services.Log.EventLog;
using DotNetNuke.UI.Skins.Controls;
using DotNetNuke.Entities.Users;
using System.Collections;
using System.Net.Mail;
using DotNetNuke.Services.Mail;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using DotNetNuke.Framework;

namespace Obdanor.Modules.EvmeNix
{
    public partial class ViewEvmeNix : DotNetNuke.Entities.Modules.PortalModuleBase
    {
        /// <summary>
        /// Created in Page_Load, which runs before postback event handlers, so
        /// gvPollList_RowDeleting finds it set.
        /// </summary>
        private EvmeNixController objEvmeNixs;
        #region Page Events

        protected void Page_Load(object sender, System.EventArgs e)
        {
            try
            {
                // A failure here is swallowed and loading continues.
                DotNetNuke.Framework.AJAX.RegisterScriptManager();
            }
            catch { }
            objEvmeNixs = new EvmeNixController();
            try
            {
                
                show();
                
            }
            catch (Exception exc)
            {
                Exceptions.ProcessModuleLoadException(this, exc);
            }
            // Role rows are bound only once. On postbacks the grid keeps its rows and checkbox
            // states through view state, and saveVotePermission reads those states.
            if (!IsPostBack)
            {
                ArrayList aList = new ArrayList();
                objEvmeNixs = new EvmeNixController();
                RoleController objRoles = new RoleController();
                aList = objRoles.GetRoles();
                try
                {
                    RoleInfo role = new RoleInfo();

                    // Two pseudo roles, with ids -1 and -3, are appended after the real roles so
                    // they can be granted like any other role.
                    role.RoleName = "All Users";
                    role.RoleID = -1;
                    aList.Add(role);

                    role = new RoleInfo();
                    role.RoleName = "Unauthenticated Users";
                    role.RoleID = -3;
                    aList.Add(role);

                    gvVotePermissions.DataSource = aList;
                    gvVotePermissions.DataBind();
                }
                catch{}
                // Both calls must follow DataBind, because they walk the rows that the bind just
                // created.
                defaultPermitAdmin();
                showPermissions();
                
            }
        }
        #endregion
        #region Private Methods
        protected void show()
        {
            try
            {
                //Read the data first
                List<EvmeNixInfo> EvmeNixs = objEvmeNixs.GetEvmeNixs(ModuleId);

                gvPollList.DataSource = EvmeNixs;
                gvPollList.DataBind();

            }
            catch (Exception exc) //Module failed to load
            {
                Exceptions.ProcessModuleLoadException(this, exc);
            }
        }

        protected void defaultPermitAdmin()
        {
            
            foreach (GridViewRow row in gvVotePermissions.Rows)
            {

                // Stops at the first row whose id equals the portal's administrator role, then
                // ticks its checkbox and locks it.
                if (int.Parse(((Label)row.FindControl("lblVotePermissionID")).Text) == PortalSettings.AdministratorRoleId)
                {
                    ((CheckBox)row.FindControl("chkIsVotePermission")).Checked = true;
                    ((CheckBox)row.FindControl("chkIsVotePermission")).Enabled = false;
                    break;
                }
            }
        }

        protected void showPermissions()
        {

            if (Settings["EvmeNix_Settings"] != null)
            {
                string settings = Settings["EvmeNix_Settings"].ToString();
                if (settings != string.Empty)
                {
                    string[] values = settings.Split(',');
                    foreach (GridViewRow row in gvVotePermissions.Rows)
                    {

                        // The loop stops one short of the end because the saved string ends with a
                        // comma. For example, "5,-1," splits into "5", "-1" and an empty last
                        // entry, and the empty entry is skipped.
                        for (int i = 0; i < values.Length - 1; i++)
                        {
                            // This only ticks boxes; roles absent from the setting keep the state
                            // they had after binding.
                            if (values[i] == ((Label)row.FindControl("lblVotePermissionID")).Text)
                            {
                                ((CheckBox)row.FindControl("chkIsVotePermission")).Checked = true;
                            }
                        }

                    }
                }
            }
        }

       

        protected void saveVotePermission()
        {
            DotNetNuke.Entities.Modules.ModuleController objModules = new DotNetNuke.Entities.Modules.ModuleController();
            string settings = "";
            foreach (GridViewRow row in gvVotePermissions.Rows)
            {
                // The administrator role is left out of the string because defaultPermitAdmin
                // ticks it on every first load anyway.
                if (((CheckBox)row.FindControl("chkIsVotePermission")).Checked && int.Parse(((Label)row.FindControl("lblVotePermissionID")).Text) != PortalSettings.AdministratorRoleId)
                {
                    settings += ((Label)row.FindControl("lblVotePermissionID")).Text + ",";
                }
            }
            // Overwrites the whole setting. Rows appear as real roles first, then the pseudo
            // roles, so ticking role 5 and All Users stores "5,-1,".
            objModules.UpdateModuleSetting(ModuleId, "EvmeNix_Settings", settings);
        }
        #endregion
        #region Events
        protected void lbSavePermission_Click(object sender, EventArgs e)
        {
            saveVotePermission();
            lblPermissionMsg.Text = "<div style = 'width:100%;height:30px;background-color:lightGreen;font-size:100%;color:#FF0000;vertical-align:middle;padding-top:10px;'>Permissions Saved Successfully</div>";
        }
        protected void lbNewPoll_Click(object sender, EventArgs e)
        {
            // Opens the EditPoll control with no ItemId in the URL, unlike row editing.
            Response.Redirect(EditUrl("EditPoll"));
        }
        protected void gvPollList_RowEditing(object sender, GridViewEditEventArgs e)
        {
            int Row = e.NewEditIndex;
            // The item id is read from the row's label and passed as the ItemId value to the
            // EditPoll control.
            int itemId = int.Parse(((Label)gvPollList.Rows[Row].FindControl("lblItemId")).Text);
            int moduleId = int.Parse(((Label)gvPollList.Rows[Row].FindControl("lblModuleId")).Text);
            Response.Redirect(EditUrl("ItemId", itemId.ToString(), "EditPoll"));
        }
        protected void gvPollList_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            int Row = e.RowIndex;
            int itemId = int.Parse(((Label)gvPollList.Rows[Row].FindControl("lblItemId")).Text);
            int moduleId = int.Parse(((Label)gvPollList.Rows[Row].FindControl("lblModuleId")).Text);

            // Deletes the poll and then its answers, both keyed by module and item. The show call
            // afterwards rebinds the grid from the data, so the row disappears.
            objEvmeNixs.DeleteEvmeNix(moduleId, itemId);
            objEvmeNixs.DeleteEvmeNixQuesAns(moduleId, itemId);

            show();
        }
        protected void gvPollList_SelectedIndexChanged(object sender, EventArgs e)
        {
            int Row = gvPollList.SelectedIndex;
            int itemId = int.Parse(((Label)gvPollList.Rows[Row].FindControl("lblItemId")).Text);
            int moduleId = int.Parse(((Label)gvPollList.Rows[Row].FindControl("lblModuleId")).Text);
            // Uses the same lookup as row editing but opens the ViewPoll control.
            Response.Redirect(EditUrl("ItemId", itemId.ToString(), "ViewPoll"));
        }
        protected void lbReturn_Click(object sender, EventArgs e)
        {
            // Passing true ends the response immediately, so no later page code runs for this
            // request.
            Response.Redirect(DotNetNuke.Common.Globals.NavigateURL(), true);
        }
        #endregion
    }
}
