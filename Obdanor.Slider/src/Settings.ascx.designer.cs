namespace Obdanor.Slider
{
    public partial class Settings
    {
        protected global::System.Web.UI.UserControl lblTemplate;
        protected global::System.Web.UI.WebControls.TextBox txtTemplate;
    }
}
