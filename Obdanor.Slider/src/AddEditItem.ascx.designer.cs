namespace Obdanor.Slider
{
    public partial class AddEditItem
    {
        protected global::System.Web.UI.HtmlControls.HtmlTableCell td1;
        protected global::System.Web.UI.WebControls.TextBox tbTitle;
        protected global::System.Web.UI.WebControls.FileUpload fuItem;
        protected global::System.Web.UI.WebControls.TextBox tbSummary;
        protected global::System.Web.UI.WebControls.TextBox tbDescription;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.LinkButton lbSave;
        protected global::System.Web.UI.WebControls.LinkButton lbReturn;
    }
}
