/*
 * Module settings control that edits one per-tab-module value, "template", through txtTemplate.
 * LoadSettings copies the stored value into the text box on the first load only, so text being
 * posted back is not overwritten. UpdateSettings writes the box's text back under the same key for
 * this TabModuleId. Errors in either method go to ProcessModuleLoadException instead of
 * propagating.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DotNetNuke.Entities.Modules;
namespace Obdanor.Modules.EvmeNix
{
    public class Settings : ModuleSettingsBase
    {
        protected UserControl lblTemplate;
        protected TextBox txtTemplate;

        public override void LoadSettings()
        {

            try
            {
                if (!Page.IsPostBack)
                {
                    if ((string)TabModuleSettings["template"] != "")
                    {
                        txtTemplate.Text = (string)TabModuleSettings["template"];
                    }
                }
            }
            catch (Exception exc) //Module failed to load
            {
                DotNetNuke.Services.Exceptions.Exceptions.ProcessModuleLoadException(this, exc);
            }
        }

        public override void UpdateSettings()
        {
            try
            {
                DotNetNuke.Entities.Modules.ModuleController objModules = new DotNetNuke.Entities.Modules.ModuleController();

                // The text is saved as typed, including an empty string.
                objModules.UpdateTabModuleSetting(TabModuleId, "template", txtTemplate.Text);
            }
            catch (Exception exc)
            {
                DotNetNuke.Services.Exceptions.Exceptions.ProcessModuleLoadException(this, exc);
            }
        }
    }
}
