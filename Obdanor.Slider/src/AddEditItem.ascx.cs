using System;
using System.Data;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Common;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.Services.Localization;
using Obdanor.Slider;

namespace Obdanor.Slider
{
    public partial class AddEditItem : PortalModuleBase
    {
        private SliderController objSlider;
        int ItemId=0;
        protected void Page_Load(object sender, EventArgs e)
        {
            objSlider = new SliderController();
            if (!IsPostBack)
            {
                try
                {
                    try
                    {
                        ItemId = int.Parse(Request.Params["ItemId"]);
                    }
                    catch (Exception)
                    {
                        ItemId = 0;
                    }
                }
                finally
                {
                    //IN CASE OF UPDATE, POPULATE THE ITEM DETAILS IN THE CONTROLS
                    if (ItemId > 0)
                    {
                        SliderInfo objSliderInfo = objSlider.GetSlider(ModuleId, ItemId);
                        tbTitle.Text = objSliderInfo.ItemTitle;
                        tbSummary.Text = objSliderInfo.ItemSummary;
                        tbDescription.Text = objSliderInfo.ItemDescription;
                    }
                    //STORES THE ITEMID IN A VIEWSTATE
                    ViewState["ItemId"] = ItemId;
                }
            }
        }
        protected void lbSave_Click(object sender, EventArgs e)
        {
            // here the name of the uploaded file is taken.
            string filename = "";
            // only an image is taken; any other file is left out as if none was chosen
            if (fuItem.FileName != "" && SliderController.IsImageFile(fuItem.FileName))
            {
                filename = Path.GetFileName(fuItem.PostedFile.FileName);
                if (filename.IndexOf("\\") != -1)
                {
                    filename = filename.Substring(filename.LastIndexOf("\\") + 1, filename.Length - filename.LastIndexOf("\\") - 1);
                }               
                // a name that is already taken gets a unique prefix, so no other item's image is overwritten
                if (File.Exists(Server.MapPath("DesktopModules/Slider/Images/") + filename)) filename = Guid.NewGuid().ToString("N") + "_" + filename;
            }
            
            objSlider = new SliderController();
            SliderInfo objSliderInfo = new SliderInfo();
            objSliderInfo.ModuleId = ModuleId;
            objSliderInfo.Content = Localization.GetString("DefaultContent", LocalResourceFile);
            objSliderInfo.CreatedByUser = UserId;
            objSliderInfo.ItemTitle = tbTitle.Text;
            objSliderInfo.ItemPath = filename;
            objSliderInfo.ItemSummary = tbSummary.Text;
            objSliderInfo.ItemDescription = tbDescription.Text;
            ItemId = int.Parse(ViewState["ItemId"]. ToString());
            //EITHER ADD OR UPDATE ACCORDING TO THE ITEMID VALUE
            if (ItemId > 0)
            {
                //UPDATION OF EXISTING ITEM 
                objSliderInfo.ItemId = ItemId;
                if (filename != "")
                {
                    objSlider.UpdateSlider(objSliderInfo);
                }
                else
                {
                    // NO NEW IMAGE, SO THE OLD ITEMPATH STAYS IN PLACE
                    objSlider.UpdateSliderWithOutItemPath(objSliderInfo);
                }
            }
            else
            {
                //ADDING NEW ITEM
                objSlider.AddSlider(objSliderInfo);
            }
            //SAVING THE UPLOADED IMAGE TO SERVER
            if (filename != "")
            {
                fuItem.SaveAs(Server.MapPath("DesktopModules/Slider/Images/") + filename);
            }
            //RETURN BACK TO SETTING PAGE
            Response.Redirect(EditUrl());
            
        }
        // RETURN BACK TO SETTING PAGE
        protected void lbReturn_Click(object sender, EventArgs e)
        {
            Response.Redirect(EditUrl());
        }
    }
    
}
