// Stand-in for the DotNetNuke portal's users, roles, portal settings and module classes that the
// modules call: written from those calls; they read and write the host tables of Host.sql.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Web;
using System.Web.UI;
using DotNetNuke.Common;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Entities.Modules.Actions;
using DotNetNuke.Entities.Portals;
using DotNetNuke.Entities.Users;
using DotNetNuke.Security;
using DotNetNuke.Services.Search;
using Microsoft.ApplicationBlocks.Data;

namespace DotNetNuke.Entities.Users
{
    public class UserProfile
    {
        public string City { get; set; }
    }

    public class UserInfo
    {
        private UserProfile _profile = new UserProfile();
        public UserInfo() { UserID = -1; }
        public int UserID { get; set; }
        public string Username { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string City { get { return _profile.City; } set { _profile.City = value; } }
        public bool IsSuperUser { get; set; }
        public UserProfile Profile { get { return _profile; } }
    }

    public class UserController
    {
        /// <summary>
        /// The portal id is ignored in this stub, which looks the user up by id alone, unlike
        /// DotNetNuke, which finds the user within the given portal.
        /// </summary>
        public UserInfo GetUser(int PortalId, int UserId)
        {
            return (UserInfo)CBO.FillObject(SqlHelper.ExecuteReader(Config.GetConnectionString(), "Host_GetUser", UserId), typeof(UserInfo));
        }

        public List<UserInfo> GetUsers()
        {
            return CBO.FillCollection<UserInfo>(SqlHelper.ExecuteReader(Config.GetConnectionString(), "Host_GetUsers"));
        }

        /// <summary>The user signed in on this session, or an anonymous user with id -1.</summary>
        public static UserInfo GetCurrentUserInfo()
        {
            // The user id comes from the session key UserId in this stub, unlike DotNetNuke, which
            // takes the signed-in user from the request's authentication.
            HttpContext context = HttpContext.Current;
            object userId = context.Session == null ? null : context.Session["UserId"];
            return (userId == null ? null : new UserController().GetUser(0, (int)userId)) ?? new UserInfo();
        }
    }
}

namespace DotNetNuke.Security.Roles
{
    public class RoleInfo
    {
        public int RoleID { get; set; }
        public string RoleName { get; set; }
    }

    public class RoleController
    {
        public ArrayList GetRoles()
        {
            return new ArrayList(CBO.FillCollection<RoleInfo>(SqlHelper.ExecuteReader(Config.GetConnectionString(), "Host_GetRoles", 0)));
        }

        public string[] GetRolesByUser(int UserId, int PortalId)
        {
            List<string> names = new List<string>();
            using (IDataReader dr = SqlHelper.ExecuteReader(Config.GetConnectionString(), "Host_GetUserRoles", UserId, PortalId))
            {
                while (dr.Read()) names.Add(dr.GetString(0));
            }
            return names.ToArray();
        }

        /// <summary>
        /// The portal id is ignored here, and the search runs over every role that GetRoles gives,
        /// unlike DotNetNuke, which looks the role up within the given portal.
        /// </summary>
        public RoleInfo GetRoleByName(int PortalId, string RoleName)
        {
            foreach (RoleInfo role in GetRoles())
            {
                if (role.RoleName == RoleName) return role;
            }
            return null;
        }
    }
}

namespace DotNetNuke.Entities.Portals
{
    public class PortalSettings
    {
        /// <summary>
        /// Portal id and administrator role id are fixed at 0 in this stub, unlike DotNetNuke,
        /// which loads them from the current portal's record.
        /// </summary>
        public PortalSettings() { AdministratorRoleId = 0; }
        public int PortalId { get; set; }
        public int AdministratorRoleId { get; set; }
        public string Email { get { return Host.HostSettings.GetHostSetting("PortalEmail"); } }
    }
}

namespace DotNetNuke.Entities.Modules.Actions
{
    public static class ModuleActionType
    {
        public const string AddContent = "AddContent.Action";
    }

    public class ModuleAction
    {
        public int ID { get; set; }
        public string Title { get; set; }
        public string Url { get; set; }
    }

    public class ModuleActionCollection : List<ModuleAction>
    {
        /// <summary>
        /// Only the id, title and URL are kept in this stub, and the command, icon, access level,
        /// visibility and new-window arguments are dropped. DotNetNuke keeps them on the action and
        /// uses the access level to decide who sees it.
        /// </summary>
        public ModuleAction Add(int ID, string Title, string CmdName, string CmdArg, string Icon, string Url, bool UseActionEvent, SecurityAccessLevel Secure, bool Visible, bool NewWindow)
        {
            ModuleAction action = new ModuleAction { ID = ID, Title = Title, Url = Url };
            Add(action);
            return action;
        }
    }
}

namespace DotNetNuke.Entities.Modules.Communications
{
    public class ModuleCommunicationEventArgs : EventArgs
    {
        public string Sender { get; set; }
        public string Target { get; set; }
        public string Type { get; set; }
        public object Value { get; set; }
        public string Text { get; set; }
    }

    public delegate void ModuleCommunicationEventHandler(object sender, ModuleCommunicationEventArgs e);

    public interface IModuleCommunicator
    {
        event ModuleCommunicationEventHandler ModuleCommunication;
    }

    public interface IModuleListener
    {
        void OnModuleCommunication(object s, ModuleCommunicationEventArgs e);
    }
}

namespace DotNetNuke.Entities.Modules
{
    /// <summary>A module instance on a page, from the host's modules table.</summary>
    public class ModuleInfo
    {
        public int ModuleID { get; set; }
        public int TabID { get; set; }
        public int TabModuleID { get; set; }
        public string ModuleTitle { get; set; }
        public string FriendlyName { get; set; }
    }

    public interface IActionable
    {
        ModuleActionCollection ModuleActions { get; }
    }

    public interface IPortable
    {
        string ExportModule(int ModuleID);
        void ImportModule(int ModuleID, string Content, string Version, int UserID);
    }

    public interface ISearchable
    {
        SearchItemInfoCollection GetSearchItems(ModuleInfo ModInfo);
    }

    public class ModuleController
    {
        public ModuleInfo GetModule(int ModuleId)
        {
            return (ModuleInfo)CBO.FillObject(SqlHelper.ExecuteReader(Config.GetConnectionString(), "Host_GetModule", ModuleId), typeof(ModuleInfo));
        }

        public List<ModuleInfo> GetTabModules(int TabId)
        {
            return CBO.FillCollection<ModuleInfo>(SqlHelper.ExecuteReader(Config.GetConnectionString(), "Host_GetTabModules", TabId));
        }

        public Hashtable GetModuleSettings(int ModuleId)
        {
            return ReadSettings("Host_GetModuleSettings", ModuleId);
        }

        public Hashtable GetTabModuleSettings(int TabModuleId)
        {
            return ReadSettings("Host_GetTabModuleSettings", TabModuleId);
        }

        public void UpdateModuleSetting(int ModuleId, string SettingName, string SettingValue)
        {
            SqlHelper.ExecuteNonQuery(Config.GetConnectionString(), "Host_UpdateModuleSetting", ModuleId, SettingName, SettingValue);
        }

        public void UpdateTabModuleSetting(int TabModuleId, string SettingName, string SettingValue)
        {
            SqlHelper.ExecuteNonQuery(Config.GetConnectionString(), "Host_UpdateTabModuleSetting", TabModuleId, SettingName, SettingValue);
        }

        private static Hashtable ReadSettings(string function, int id)
        {
            Hashtable settings = new Hashtable();
            using (IDataReader dr = SqlHelper.ExecuteReader(Config.GetConnectionString(), function, id))
            {
                while (dr.Read()) settings[dr.GetString(0)] = dr.GetString(1);
            }
            return settings;
        }
    }

    /// <summary>A module's user control: its module, the current user and the module's settings.</summary>
    public class PortalModuleBase : UserControl
    {
        private ModuleInfo _moduleConfiguration;
        private Hashtable _settings;
        private Hashtable _tabModuleSettings;
        private UserInfo _userInfo;
        private int _nextActionId;

        /// <summary>Set by the host's container; a control outside one takes the mid request value.</summary>
        public ModuleInfo ModuleConfiguration
        {
            get
            {
                if (_moduleConfiguration == null)
                {
                    _moduleConfiguration = new ModuleController().GetModule(int.Parse(HttpContext.Current.Request.Params["mid"]));
                }
                return _moduleConfiguration;
            }
            set { _moduleConfiguration = value; }
        }

        public int ModuleId { get { return ModuleConfiguration.ModuleID; } }
        public int TabModuleId { get { return ModuleConfiguration.TabModuleID; } }
        public int TabId { get { return ModuleConfiguration.TabID; } }
        public int PortalId { get { return PortalSettings.PortalId; } }
        /// <summary>
        /// This stub builds a new settings object for portal 0 on each get, unlike DotNetNuke,
        /// which gives the settings of the portal serving the request.
        /// </summary>
        public PortalSettings PortalSettings { get { return new PortalSettings(); } }

        public UserInfo UserInfo
        {
            get { return _userInfo ?? (_userInfo = UserController.GetCurrentUserInfo()); }
        }

        public int UserId { get { return UserInfo.UserID; } }

        public Hashtable TabModuleSettings
        {
            get { return _tabModuleSettings ?? (_tabModuleSettings = new ModuleController().GetTabModuleSettings(TabModuleId)); }
        }

        /// <summary>The module's settings, with its settings on this page over them.</summary>
        public Hashtable Settings
        {
            get
            {
                if (_settings == null)
                {
                    _settings = new ModuleController().GetModuleSettings(ModuleId);
                    foreach (DictionaryEntry entry in TabModuleSettings) _settings[entry.Key] = entry.Value;
                }
                return _settings;
            }
        }

        public string LocalResourceFile
        {
            get { return TemplateSourceDirectory + "/App_LocalResources/" + Path.GetFileName(AppRelativeVirtualPath); }
        }

        public string EditUrl()
        {
            return EditUrl("Edit");
        }

        public string EditUrl(string ControlKey)
        {
            return EditUrl("", "", ControlKey);
        }

        public string EditUrl(string KeyName, string KeyValue, string ControlKey)
        {
            string url = Globals.NavigateURL(TabId) + "&ctl=" + ControlKey + "&mid=" + ModuleId;
            return KeyName == "" ? url : url + "&" + KeyName + "=" + HttpUtility.UrlEncode(KeyValue);
        }

        public int GetNextActionID()
        {
            return ++_nextActionId;
        }
    }

    public class ModuleSettingsBase : PortalModuleBase
    {
        public virtual void LoadSettings() { }
        public virtual void UpdateSettings() { }
    }
}
