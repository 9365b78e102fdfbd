/*
 * Renders a DotNetNuke module view that shows this module's slider entries as a paged carousel and
 * tells a listening module which entry is selected. On every request it adds the easySlider script
 * and stylesheet to the page head. On the first request it loads the entries and builds an
 * unordered list in which each list item is one slide holding up to three entries. It then puts
 * the first entry's id in the hidden field and raises ModuleCommunication with that id. Later
 * clicks on Button1 raise the same message with the posted hidden value. ModuleActions gives
 * editors an add-content link.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DotNetNuke;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Entities.Modules.Actions;
using DotNetNuke.Framework;
using DotNetNuke.Security;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.Services.Localization;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;
using DotNetNuke.Entities.Modules.Communications;
using DotNetNuke.UI.Utilities;


namespace Obdanor.Slider
{
    public abstract class ViewSlider : PortalModuleBase, IActionable, IModuleCommunicator
    {

        protected Label sliderContent;
        protected HiddenField hd;
        protected UpdatePanel up1;
        protected Button Button1;

        protected override void OnInit(EventArgs e)
        {
            // These head tags are added on postbacks too, with paths relative to
            // TemplateSourceDirectory.
            HtmlGenericControl jsCtrl = new HtmlGenericControl("script");
            jsCtrl.Attributes["type"] = "text/javascript";
            jsCtrl.Attributes["src"] = TemplateSourceDirectory + "/easyslider1.7/easyslider1.7/js/easySlider1.7.js";
            Page.Header.Controls.Add(jsCtrl);

            HtmlGenericControl cssCtrl = new HtmlGenericControl("link");
            cssCtrl.Attributes["type"] = "text/css";
            cssCtrl.Attributes["href"] = TemplateSourceDirectory + "/easyslider1.7/easyslider1.7/css/screen.css";
            cssCtrl.Attributes["rel"] = "stylesheet";
            cssCtrl.Attributes["media"] = "screen";
            Page.Header.Controls.Add(cssCtrl);


            // Page_Load is wired before base.OnInit runs. The click handler is attached afterwards
            // and needs Button1 to be set by then.
            InitializeComponent();
            base.OnInit(e);
            Button1.Click += new EventHandler(Button1_Click);
        }

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }


        private void Page_Load(System.Object sender, System.EventArgs e)
        {
            // This call sits outside the try block, so a failure here is not passed to the module
            // exception handler.
            AJAX.RegisterScriptManager();
          

            try
            {

               
                // Entries are read and markup built only on the first request; postbacks skip
                // both.
                if (!Page.IsPostBack)
                {




                    // This is the only place objSlider is assigned. GetSliders is scoped to this
                    // module's ModuleId.
                    objSlider = new SliderController();
                    List<SliderInfo> lstSlider = objSlider.GetSliders(ModuleId);
                          sliderContent.Text = "<ul>";


                        // The loop steps by three, so slide i holds entries i, i+1 and i+2. For
                        // example, seven entries give i = 0, 3 and 6, which makes three slides;
                        // the last one has one entry and two filler cells.
                        for (int i = 0; i < lstSlider.Count; i = i + 3)
                        {
                            sliderContent.Text += "<li><div width='100%'><table width='100%' cellpadding='0' cellspacing='0' border='0'><tr>";
                            sliderContent.Text += "<td width='2%'>&nbsp;</td>";
                            // Each entry slot is 15% + 1% + 11% = 27% wide. A row is 2 + 27 + 7.5
                            // + 27 + 7.5 + 27 + 2 = 100%. Title, summary and image path are
                            // HTML-encoded, and ItemId goes into the showItem call as written. A
                            // null field throws on ToString and lands in the catch.
                            sliderContent.Text += "<td width='15%' style='vertical-align:top;padding-top:20px;'><table width='100%' cellpadding='0' cellspacing='0' border='0' valign='top'><tr><td valign='top'><font size='+1' color='#C88B11'>" + HttpUtility.HtmlEncode(lstSlider[i].ItemTitle.ToString()) + "</font></td></tr><tr><td valign='top'><span>" + HttpUtility.HtmlEncode(lstSlider[i].ItemSummary.ToString()) + "</span></td></tr></table></td><td width='1%'>&nbsp;</td><td width='11%' style='vertical-align:top;padding-top:20px;'><a id='a" + i + "' href='javascript:void(0);' onclick='showItem(" + lstSlider[i].ItemId.ToString() + ");'><img runat='server' align='right' src='" + TemplateSourceDirectory + "/../Images/" + HttpUtility.HtmlEncode(lstSlider[i].ItemPath.ToString()) + "' alt='Css Template Preview' width='100px' height='120px' /></a></td>";
                            sliderContent.Text += "<td width='7.5%'>&nbsp;</td>";
                            if (i + 1 < lstSlider.Count)
                            {
                                sliderContent.Text += "<td width='15%' style='vertical-align:top;padding-top:20px;'><table width='100%' cellpadding='0' cellspacing='0' border='0' valign='top'><tr><td valign='top'><font size='+1' color='#C88B11'>" + HttpUtility.HtmlEncode(lstSlider[i + 1].ItemTitle.ToString()) + "</font></td></tr><tr><td valign='top'><span>" + HttpUtility.HtmlEncode(lstSlider[i + 1].ItemSummary.ToString()) + "</span></td></tr></table></td><td width='1%'>&nbsp;</td><td width='11%' style='vertical-align:top;padding-top:20px;'><a id='a" + (i + 1) + "' href='javascript:void(0);' onclick='showItem(" + lstSlider[i + 1].ItemId.ToString() + ");'><img runat='server' align='right' src='" + TemplateSourceDirectory + "/../Images/" + HttpUtility.HtmlEncode(lstSlider[i + 1].ItemPath.ToString()) + "' alt='Css Template Preview' width='100px' height='120px' /></a></td>";
                            }
                            else
                            {
                                // A missing entry is replaced by one cell that spans three columns
                                // at the same 27%, so the columns line up across slides.
                                sliderContent.Text += "<td width='27%' colspan='3'>&nbsp;</td>";
                            }
                            sliderContent.Text += "<td width='7.5%'>&nbsp;</td>";
                            if (i + 2 < lstSlider.Count)
                            {
                                sliderContent.Text += "<td width='15%' style='vertical-align:top;padding-top:20px;'><table width='100%' cellpadding='0' cellspacing='0' border='0' valign='top'><tr><td valign='top'><font size='+1' color='#C88B11'>" + HttpUtility.HtmlEncode(lstSlider[i + 2].ItemTitle.ToString()) + "</font></td></tr><tr><td valign='top'><span>" + HttpUtility.HtmlEncode(lstSlider[i + 2].ItemSummary.ToString()) + "</span></td></tr></table></td><td width='1%'>&nbsp;</td><td width='11%' style='vertical-align:top;padding-top:20px;'><a id='a" + (i + 2) + "' href='javascript:void(0);' onclick='showItem(" + lstSlider[i + 2].ItemId.ToString() + ");'><img runat='server' align='right' src='" + TemplateSourceDirectory + "/../Images/" + HttpUtility.HtmlEncode(lstSlider[i + 2].ItemPath.ToString()) + "' alt='Css Template Preview' width='100px' height='120px' /></a></td>";
                            }
                            else
                            {
                                sliderContent.Text += "<td width='27%' colspan='3'>&nbsp;</td>";
                            }

                            sliderContent.Text += "<td width='2%'>&nbsp;</td>";
                            sliderContent.Text += "</tr></table></div></li>";
                        }
                        
                        

                        sliderContent.Text += "</ul>";

                        // The list is checked only after the markup loop, which has already read
                        // Count, so a null list throws there and is reported through the module
                        // exception handler below.
                        if (lstSlider != null && lstSlider.Count > 0)
                        {
                            // The hidden field carries the selected entry id, and on first load
                            // the first entry is preselected.
                            hd.Value = lstSlider[0].ItemId.ToString();
                        
                            // The click handler is called directly, so a listener gets the first
                            // entry without a user click.
                            Button1_Click(sender, e);

                        
                            
                        }


                }

            }

            catch (Exception exc) //Module failed to load
            {
                Exceptions.ProcessModuleLoadException(this, exc);
            }

        }



        /// <summary>
        /// Sends the current hd.Value as the message value, which on postback is the posted value.
        /// The module id goes in Text.
        /// </summary>
        private void Button1_Click(Object sender, EventArgs e)
        {
            try
            {


               
                // The event is null when nothing has subscribed, and then no message is sent.
                if (null != ModuleCommunication)
                {
                    ModuleCommunicationEventArgs e1 = new ModuleCommunicationEventArgs();
                    e1.Sender = this.GetType().ToString();
                    // The string "SliderDetail" names the intended receiver. Sender and Type both
                    // carry this control's full type name.
                    e1.Target = "SliderDetail";
                    e1.Type = this.GetType().ToString();
                    e1.Value = hd.Value;
                    e1.Text = this.ModuleId.ToString();
                    ModuleCommunication(this, e1);
                }




            }
            catch (Exception exc)
            {
                // Errors here are reported through the same module load exception handler.
                Exceptions.ProcessModuleLoadException(this, exc);
            }



        }

        #region Members
       

        /// <summary>
        /// Set only on the first request, so it stays null during postbacks.
        /// </summary>
        private SliderController objSlider;

        #endregion


        #region IActionable Members


        public ModuleActionCollection ModuleActions
        {
            get
            {
                ModuleActionCollection Actions = new ModuleActionCollection();
                // This is a single add-content action that links to EditUrl() and needs Edit
                // access. Its title comes from the local resource file.
                Actions.Add(GetNextActionID(),
                    Localization.GetString("AddContent.Action", LocalResourceFile),
                    ModuleActionType.AddContent,
                    "",
                    "add.gif",
                    EditUrl(),
                    false,
                    SecurityAccessLevel.Edit,
                    true,
                    false
                    );

                return Actions;
            }
        }

        #endregion

        #region IModuleCommunicator Members

        /// <summary>
        /// Raised only from Button1_Click, which also runs directly from Page_Load on the first
        /// request.
        /// </summary>
        public event ModuleCommunicationEventHandler ModuleCommunication;

        #endregion
    }
}
