using System.Web.UI.WebControls;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Entities.Modules.Communications;

namespace Obdanor.Slider
{
    /// <summary>
    /// Shows the slider item that ViewSlider sends to the target "SliderDetail": Value is the item id
    /// and Text the slider's module id.
    /// </summary>
    public partial class SliderDetail : PortalModuleBase, IModuleListener
    {
        protected Label lblTitle;
        protected Image imgItem;
        protected Label lblDescription;

        public void OnModuleCommunication(object s, ModuleCommunicationEventArgs e)
        {
            if (e.Target != "SliderDetail")
            {
                return;
            }
            SliderInfo objSliderInfo = new SliderController().GetSliderDetail(int.Parse(e.Text), int.Parse(e.Value.ToString()));
            if (objSliderInfo != null)
            {
                lblTitle.Text = Server.HtmlEncode(objSliderInfo.ItemTitle);
                lblDescription.Text = Server.HtmlEncode(objSliderInfo.ItemDescription);
                imgItem.ImageUrl = TemplateSourceDirectory + "/../Images/" + objSliderInfo.ItemPath;
                imgItem.Visible = true;
            }
        }
    }
}
