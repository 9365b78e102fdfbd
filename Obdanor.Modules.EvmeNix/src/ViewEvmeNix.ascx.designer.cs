namespace Obdanor.Modules.EvmeNix
{
    public partial class ViewEvmeNix
    {
        protected global::System.Web.UI.UpdatePanel up1;
        protected global::System.Web.UI.UserControl lblPermission;
        protected global::System.Web.UI.WebControls.Label lblPermissionMsg;
        protected global::System.Web.UI.WebControls.Panel pnlVotePermissions;
        protected global::System.Web.UI.WebControls.GridView gvVotePermissions;
        protected global::System.Web.UI.WebControls.LinkButton lbSavePermission;
        protected global::System.Web.UI.WebControls.LinkButton lbNewPoll;
        protected global::System.Web.UI.UserControl lblPollList;
        protected global::System.Web.UI.WebControls.Panel Panel1;
        protected global::System.Web.UI.WebControls.GridView gvPollList;
        protected global::System.Web.UI.WebControls.LinkButton lbReturn;
    }
}
