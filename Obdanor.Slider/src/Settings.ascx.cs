/*
 * Loads and saves the module's "template" setting, which is kept per tab module, through one text
 * box on the settings page. LoadSettings copies the stored value into the box on first display,
 * and UpdateSettings writes the box back under the same key.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Services.Localization;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.Entities.Portals;
using DotNetNuke.Entities.Users;
using ASP = System.Web.UI.WebControls;

namespace Obdanor.Slider
{
    public partial class Settings : ModuleSettingsBase
    {
        #region Base Method Implementations
        public override void LoadSettings()
        {
            try
            {
                // Skipping postbacks keeps a value the user has just typed from being replaced by
                // the stored one before UpdateSettings reads it.
                if (!IsPostBack)
                {

                    if ((string)TabModuleSettings["template"] != "")
                    {
                        txtTemplate.Text = (string)TabModuleSettings["template"];
                    }

                }
            }
            catch (Exception exc) //Module failed to load
            {
                // Failures in either method go to DNN's module exception handling instead of
                // stopping the page.
                Exceptions.ProcessModuleLoadException(this, exc);
            }
        }


        public override void UpdateSettings()
        {
            try
            {
                var objModules = new ModuleController();
                objModules.UpdateTabModuleSetting(TabModuleId,"template", txtTemplate.Text);
            }
            catch (Exception exc)
            {
                Exceptions.ProcessModuleLoadException(this, exc);
            }
        }
        #endregion
    }
}
