// Stand-in for the DotNetNuke portal's page: loads the modules of a tab (Host.sql) into
// containers, by the control keys of their manifests (*.dnn under DesktopModules), and does the
// portal's Settings, Export, Import, Search and sign-in pages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;
using DotNetNuke.Common;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Entities.Modules.Communications;
using DotNetNuke.Entities.Users;
using DotNetNuke.Security.Roles;
using DotNetNuke.Services.Search;

namespace DotNetNuke.Framework
{
    public class HostPage : Page
    {
        private readonly List<Control> _loaded = new List<Control>();
        private ModuleSettingsBase _settings;
        private TextBox _import;
        private ModuleInfo _module;
        private Control _pane;
        private UserInfo _user;
        private bool _isEditor;

        private string Ctl { get { return Request.QueryString["ctl"] ?? ""; } }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            _pane = Form.FindControl("ContentPane");
            _user = UserController.GetCurrentUserInfo();
            // Edit rights here mean being a superuser or holding the role named Administrators,
            // unlike DotNetNuke, which checks the module's and page's permissions.
            _isEditor = _user.IsSuperUser || new RoleController().GetRolesByUser(_user.UserID, 0).Contains("Administrators");
            int tabId = int.Parse(Request.QueryString["tabid"] ?? "1");
            string mid = Request.QueryString["mid"];
            _module = mid == null ? null : new ModuleController().GetModule(int.Parse(mid));
            Write("<div class=\"user\">" + (_user.UserID < 0 ? "<a href=\"" + Globals.NavigateURL(tabId) + "&ctl=Login\">Login</a>"
                : HttpUtility.HtmlEncode(_user.Username) + " | <a href=\"" + Globals.NavigateURL(tabId) + "&ctl=Logout\">Logout</a>") + "</div>");
            switch (Ctl)
            {
                case "":
                    foreach (ModuleInfo module in new ModuleController().GetTabModules(tabId)) AddModule(module, "");
                    break;
                case "Login":
                    Login(tabId);
                    break;
                case "Logout":
                    Session.Remove("UserId");
                    Response.Redirect(Globals.NavigateURL(tabId));
                    break;
                case "Search":
                    Search(tabId, Request.QueryString["q"] ?? "");
                    break;
                case "Settings":
                    if (RequireEditor()) Settings();
                    break;
                case "Export":
                    if (RequireEditor()) Write("<textarea id=\"export\" rows=\"10\" cols=\"80\">" + HttpUtility.HtmlEncode(Controller<IPortable>(_module).ExportModule(_module.ModuleID)) + "</textarea>");
                    break;
                case "Import":
                    if (RequireEditor()) AddForm(_import = new TextBox { ID = "txtImport", TextMode = TextBoxMode.MultiLine, Rows = 10, Columns = 80 }, "Import", Import_Click);
                    break;
                default:
                    XmlElement control = ModuleControl(_module, Ctl);
                    if (control != null && control["controlType"].InnerText != "View" && !RequireEditor()) return;
                    AddModule(_module, Ctl);
                    break;
            }
            foreach (IModuleCommunicator communicator in _loaded.OfType<IModuleCommunicator>())
            {
                foreach (IModuleListener listener in _loaded.OfType<IModuleListener>()) communicator.ModuleCommunication += listener.OnModuleCommunication;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            if (_settings != null) _settings.LoadSettings();
            base.OnLoad(e);
        }

        private void Write(string html)
        {
            _pane.Controls.Add(new LiteralControl(html));
        }

        private bool RequireEditor()
        {
            if (!_isEditor) Response.Redirect(Globals.NavigateURL() + "&ctl=Login", false);
            return _isEditor;
        }

        private static IEnumerable<XmlElement> Definitions()
        {
            foreach (string file in System.IO.Directory.GetFiles(HttpContext.Current.Server.MapPath("~/DesktopModules"), "*.dnn", System.IO.SearchOption.AllDirectories))
            {
                XmlDocument manifest = new XmlDocument();
                manifest.Load(file);
                foreach (XmlElement definition in manifest.SelectNodes("//moduleDefinition")) yield return definition;
            }
        }

        private static XmlElement Definition(ModuleInfo module)
        {
            return Definitions().First(d => d["friendlyName"].InnerText == module.FriendlyName);
        }

        private static XmlElement ModuleControl(ModuleInfo module, string key)
        {
            return Definition(module).SelectNodes("moduleControls/moduleControl").Cast<XmlElement>().FirstOrDefault(c => c["controlKey"].InnerText == key);
        }

        private static T Controller<T>(ModuleInfo module) where T : class
        {
            XmlNode type = Definition(module).SelectSingleNode("../../businessControllerClass");
            return type == null ? null : Activator.CreateInstance(Type.GetType(type.InnerText, true)) as T;
        }

        private PortalModuleBase LoadModuleControl(ModuleInfo module, string key)
        {
            PortalModuleBase control = (PortalModuleBase)LoadControl("~/" + ModuleControl(module, key)["controlSrc"].InnerText);
            control.ID = "ctr" + module.ModuleID;
            control.ModuleConfiguration = module;
            return control;
        }

        /// <summary>The module's control for the key in a container with its title and, for editors, its actions.</summary>
        private void AddModule(ModuleInfo module, string key)
        {
            Write("<div class=\"container\" id=\"module" + module.ModuleID + "\"><h2>" + HttpUtility.HtmlEncode(module.ModuleTitle) + "</h2>");
            PlaceHolder body = new PlaceHolder();
            _pane.Controls.Add(body);
            try
            {
                PortalModuleBase control = LoadModuleControl(module, key);
                body.Controls.Add(control);
                _loaded.Add(control);
                if (_isEditor && key == "")
                {
                    string actions = "";
                    IActionable actionable = control as IActionable;
                    if (actionable != null)
                    {
                        foreach (var action in actionable.ModuleActions) actions += "<a href=\"" + action.Url + "\">" + HttpUtility.HtmlEncode(action.Title) + "</a> ";
                    }
                    foreach (string hostKey in new[] { "Settings", "Export", "Import" })
                    {
                        if (hostKey == "Settings" && ModuleControl(module, hostKey) == null) continue;
                        actions += "<a href=\"" + Globals.NavigateURL(module.TabID) + "&ctl=" + hostKey + "&mid=" + module.ModuleID + "\">" + hostKey + "</a> ";
                    }
                    body.Controls.AddAt(0, new LiteralControl("<div class=\"actions\">" + actions + "</div>"));
                }
            }
            catch (Exception exc)
            {
                body.Controls.Add(new LiteralControl("<div class=\"NormalRed\">" + HttpUtility.HtmlEncode(exc.ToString()) + "</div>"));
            }
            Write("</div>");
        }

        private void AddForm(Control field, string button, EventHandler click)
        {
            _pane.Controls.Add(field);
            Button command = new Button { ID = "cmd" + button, Text = button };
            command.Click += click;
            _pane.Controls.Add(command);
        }

        private void Settings()
        {
            _settings = (ModuleSettingsBase)LoadModuleControl(_module, "Settings");
            AddForm(_settings, "Update", delegate
            {
                _settings.UpdateSettings();
                Response.Redirect(Globals.NavigateURL(_module.TabID));
            });
        }

        private void Import_Click(object sender, EventArgs e)
        {
            // The version is always 5.0 in this stub, while DotNetNuke passes the version recorded
            // in the exported content.
            Controller<IPortable>(_module).ImportModule(_module.ModuleID, _import.Text, "5.0", _user.UserID);
            Response.Redirect(Globals.NavigateURL(_module.TabID));
        }

        private void Login(int tabId)
        {
            // Signing in picks a user by the user query value alone, without a password, unlike
            // DotNetNuke's login, which checks the password.
            UserInfo user = new UserController().GetUsers().FirstOrDefault(u => u.Username == Request.QueryString["user"]);
            if (user != null)
            {
                Session["UserId"] = user.UserID;
                Response.Redirect(Globals.NavigateURL(tabId));
            }
            foreach (UserInfo u in new UserController().GetUsers())
            {
                Write("<a href=\"" + Globals.NavigateURL(tabId) + "&ctl=Login&user=" + HttpUtility.UrlEncode(u.Username) + "\">" + HttpUtility.HtmlEncode(u.Username) + "</a><br/>");
            }
        }

        /// <summary>The search items of the tab's modules whose text holds every word.</summary>
        private void Search(int tabId, string query)
        {
            string[] words = query.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            Write("<ul class=\"results\">");
            foreach (ModuleInfo module in new ModuleController().GetTabModules(tabId))
            {
                ISearchable searchable = Controller<ISearchable>(module);
                if (searchable == null) continue;
                foreach (SearchItemInfo item in searchable.GetSearchItems(module))
                {
                    string text = item.Title + " " + item.Description + " " + item.Content;
                    // Items are gathered from each module and matched on every request here, each
                    // word by case-insensitive substring. DotNetNuke instead indexes search items
                    // ahead of time and queries that index.
                    if (words.All(w => text.IndexOf(w, StringComparison.OrdinalIgnoreCase) >= 0))
                    {
                        Write("<li>" + HttpUtility.HtmlEncode(item.Title + ": " + item.Content) + " (" + HttpUtility.HtmlEncode(item.GUID) + ")</li>");
                    }
                }
            }
            Write("</ul>");
        }
    }
}
