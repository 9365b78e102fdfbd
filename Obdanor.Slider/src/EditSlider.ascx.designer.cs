namespace Obdanor.Slider
{
    public partial class EditSlider
    {
        protected global::System.Web.UI.HtmlControls.HtmlInputFile my_file_element;
        protected global::System.Web.UI.WebControls.LinkButton lbImageUpload;
        protected global::System.Web.UI.WebControls.HiddenField hdTemplatePath;
        protected global::System.Web.UI.WebControls.Panel Panel1;
        protected global::System.Web.UI.WebControls.GridView gvItemList;
        protected global::System.Web.UI.WebControls.LinkButton lbReturn;
    }
}
