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
using System.Collections.Generic;

namespace Obdanor.Slider
{
    public partial class EditSlider : PortalModuleBase
    {
        SliderController objSlider;
        override protected void OnInit(EventArgs e)
        {

            hdTemplatePath.Value = TemplateSourceDirectory;
            // CODE FOR MULTIPLE FILE UPLOAD THROUGH JAVASCRIPT
            HtmlGenericControl js = new HtmlGenericControl("script");
            js.Attributes["type"] = "text/javascript";
            js.Attributes["src"] = TemplateSourceDirectory + "/js/multifile.js";
            Page.Header.Controls.Add(js);
            InitializeComponent();

            base.OnInit(e);

        }
        private void InitializeComponent()
        {
            this.Load += new EventHandler(Page_Load);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            DotNetNuke.Framework.AJAX.RegisterScriptManager();
            objSlider = new SliderController();
            //SHOW EXISTING SLIDER DATA AT THE FIRST TIME RUNNING
            if (!IsPostBack)
            {
                try
                {
                    show();                  
                }
                catch (Exception exc) //Module failed to load
                {
                    Exceptions.ProcessModuleLoadException(this, exc);
                }
            }
        }
        //POPULATE THE GRIDVIEW BY BIND THE DATASOURCE
        protected void show()
        {
            try
            {
                List<SliderInfo> lstSlider = objSlider.GetSliders(ModuleId);
                gvItemList.DataSource = lstSlider;
                gvItemList.DataBind();
            }
            catch (Exception exc) //Module failed to load
            {
                Exceptions.ProcessModuleLoadException(this, exc);
            }
        }
        // MULTI FILE UPLOADING
        protected void lbImageUpload_Click(object sender, EventArgs e)
        {
            HttpFileCollection hfc = Request.Files;
            for (int i = 0; i < hfc.Count; i++)
            {
                HttpPostedFile hpfItem = hfc[i];
                string filename = Path.GetFileName(hpfItem.FileName);
               
                // ONLY IMAGE FILES ARE ADDED; ANY OTHER FILE IS LEFT OUT
                if (filename != "" && SliderController.IsImageFile(filename))
                {
                    if (filename.IndexOf("\\") != -1)
                    {
                        filename = filename.Substring(filename.LastIndexOf("\\") + 1, filename.Length - filename.LastIndexOf("\\") - 1);
                    }

                    int dotIndex = filename.LastIndexOf(".");
                    string title = dotIndex != -1 ? filename.Substring(0, dotIndex) : filename;
                    // A NAME THAT IS ALREADY TAKEN GETS A UNIQUE PREFIX, SO NO OTHER ITEM'S IMAGE IS OVERWRITTEN
                    if (File.Exists(Server.MapPath("DesktopModules/Slider/Images/") + filename)) filename = Guid.NewGuid().ToString("N") + "_" + filename;
                    //ADDING THE ITEM IN BATCH(WITH DEFULT VALUES, LATER THEY CAN BE UPDATED FROM ADD/EDIT ITEM USER CONTROL)
                    SliderInfo objSliderInfo = new SliderInfo();
                    objSliderInfo.ModuleId = ModuleId;
                    objSliderInfo.Content = Localization.GetString("DefaultContent", LocalResourceFile);
                    objSliderInfo.CreatedByUser = UserId;
                    objSliderInfo.ItemTitle = title;
                    objSliderInfo.ItemPath = filename;
                    objSliderInfo.ItemSummary = title;
                    objSliderInfo.ItemDescription = title;
                    objSlider.AddSlider(objSliderInfo);

                    //SAVING THE UPLOADED IMAGE TO SERVER
                    hpfItem.SaveAs(Server.MapPath("DesktopModules/Slider/Images/") + filename);
                }
            }
            show();
        }
        //REDIRECT USER TO ADDEDIT ITEM PAGE
        protected void lbNewItem_Click(object sender, EventArgs e)
        {
            Response.Redirect(EditUrl("EditItem"));
        }
        //USER TRYING TO ENTER THE EDIT MODE
        protected void gvItemList_RowEditing(object sender, GridViewEditEventArgs e)
        {
            gvItemList.EditIndex = e.NewEditIndex;
            show();
        }
        // USER CANCELING THE EDIT MODE
        protected void gvItemList_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
        {
            gvItemList.EditIndex = -1;
            show();
        }

        protected void gvItemList_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {
            int row = e.RowIndex;
            //GET THE ROW DATA TO BE UPDATE
            SliderInfo objSliderInfo = new SliderInfo();
            objSliderInfo.ItemId = int.Parse(((Label)gvItemList.Rows[row].FindControl("lblItemId")).Text);
            objSliderInfo.ModuleId = int.Parse(((Label)gvItemList.Rows[row].FindControl("lblModuleId")).Text);
            objSliderInfo.Content = Localization.GetString("DefaultContent", LocalResourceFile);
            objSliderInfo.CreatedByUser = UserId;
            objSliderInfo.ItemTitle = ((TextBox)gvItemList.Rows[row].FindControl("tbItemTitle")).Text;
            objSliderInfo.ItemSummary = ((TextBox)gvItemList.Rows[row].FindControl("tbItemSummary")).Text;
            objSliderInfo.ItemDescription = ((TextBox)gvItemList.Rows[row].FindControl("tbItemDescription")).Text;
            string filename = Path.GetFileName(((FileUpload)gvItemList.Rows[row].FindControl("fuImageEdit")).FileName);
            // A FILE THAT IS NOT AN IMAGE IS NOT STORED, AND THE OLD IMAGE STAYS
            if (filename != "" && SliderController.IsImageFile(filename))
            {
                if (filename.IndexOf("\\") != -1)
                {
                    filename = filename.Substring(filename.LastIndexOf("\\") + 1, filename.Length - filename.LastIndexOf("\\") - 1);
                }
                if (File.Exists(Server.MapPath("DesktopModules/Slider/Images/") + filename)) filename = Guid.NewGuid().ToString("N") + "_" + filename;
                objSliderInfo.ItemPath = filename;
                objSlider.UpdateSlider(objSliderInfo);
                //IF USER TRY TO UPDATE AN ITEM INCLUDING NEW IMAGE THEN WE SAVE THE UPLOADED IMAGE IN SERVER
                if (filename != "")
                {
                    ((FileUpload)gvItemList.Rows[row].FindControl("fuImageEdit")).SaveAs(Server.MapPath("DesktopModules/Slider/Images/") + filename);
                }
            }
            // IF USERS TRY TO UPDATE AN ITEM WITHOUT INCLUDING A NEW IMAGE THEN WE UPDATE ALL BUT NOT ITEMPATH(OLD PATH SHOULD BE IN PLACE)
            else
            {
                objSlider.UpdateSliderWithOutItemPath(objSliderInfo);
            }
            gvItemList.EditIndex = -1;
            show();
        }
        //USER TRY TO DELETE AN ITEM
        protected void gvItemList_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            int row = e.RowIndex;
            int ItemId = int.Parse(((Label)gvItemList.Rows[row].FindControl("lblItemId")).Text);
            int ModuleId = int.Parse(((Label)gvItemList.Rows[row].FindControl("lblModuleId")).Text);
            objSlider.DeleteSlider(ModuleId, ItemId);
            show();
        }
        protected void lbReturn_Click(object sender, EventArgs e)
        {
            Response.Redirect(Globals.NavigateURL());
        }
    }
}
