// Stand-in for the DotNetNuke portal's utility, provider and reflection classes that the modules
// call: written from those calls, doing the real work against web.config and PostgreSQL.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Data;
using System.Reflection;
using System.Security;
using System.Web;
using System.Web.UI;
using System.Xml;

namespace DotNetNuke.Common
{
    public static class Globals
    {
        public static string ApplicationPath
        {
            get { return (HttpRuntime.AppDomainAppVirtualPath ?? "").TrimEnd('/'); }
        }

        /// <summary>The page of the current tab, without a control key.</summary>
        public static string NavigateURL()
        {
            // The tab comes from the tabid request value, or 1 when it is missing or empty, unlike
            // DotNetNuke, which uses the portal's active tab.
            string tabId = HttpContext.Current.Request.Params["tabid"];
            return NavigateURL(string.IsNullOrEmpty(tabId) ? 1 : int.Parse(tabId));
        }

        public static string NavigateURL(int TabID)
        {
            // Always the plain Default.aspx?tabid= form in this stub, unlike DotNetNuke, which can
            // build friendly URLs.
            return ApplicationPath + "/Default.aspx?tabid=" + TabID;
        }

        /// <summary>The element of that name in the import text.</summary>
        public static XmlNode GetContent(string Content, string ContentType)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(Content);
            return doc.SelectSingleNode("//" + ContentType);
        }
    }
}

namespace DotNetNuke.Common.Utilities
{
    public static class Null
    {
        public const int NullInteger = -1;

        public static object GetNull(object Field, object DBNull)
        {
            // Only int, DateTime and string null values become DBNull here. DotNetNuke also has
            // null values for other types, such as double and Guid, which this stub passes through
            // unchanged.
            if (Field == null || (Field is int && (int)Field == NullInteger) || (Field is DateTime && (DateTime)Field == DateTime.MinValue) || (Field is string && (string)Field == ""))
            {
                return DBNull;
            }
            return Field;
        }

        internal static object ValueOf(Type type)
        {
            if (type == typeof(string)) return "";
            if (type == typeof(int)) return NullInteger;
            if (type == typeof(DateTime)) return DateTime.MinValue;
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        }
    }

    /// <summary>Builds objects from rows, a column to the property of the same name in any case.</summary>
    public static class CBO
    {
        public static List<T> FillCollection<T>(IDataReader dr)
        {
            List<T> list = new List<T>();
            try
            {
                while (dr.Read())
                {
                    list.Add((T)CreateObject(typeof(T), dr));
                }
            }
            finally
            {
                dr.Close();
            }
            return list;
        }

        public static object FillObject(IDataReader dr, Type objType)
        {
            try
            {
                return dr.Read() ? CreateObject(objType, dr) : null;
            }
            finally
            {
                dr.Close();
            }
        }

        private static object CreateObject(Type objType, IDataReader dr)
        {
            object obj = Activator.CreateInstance(objType);
            for (int i = 0; i < dr.FieldCount; i++)
            {
                PropertyInfo property = objType.GetProperty(dr.GetName(i), BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (property == null || !property.CanWrite) continue;
                object value = dr.GetValue(i);
                property.SetValue(obj, value == DBNull.Value ? Null.ValueOf(property.PropertyType) : Convert.ChangeType(value, property.PropertyType), null);
            }
            return obj;
        }
    }

    public static class Config
    {
        public static string GetConnectionString()
        {
            ConnectionStringSettings setting = ConfigurationManager.ConnectionStrings["SiteSqlServer"];
            return setting == null ? "" : setting.ConnectionString;
        }
    }

    public static class XmlUtils
    {
        public static string XMLEncode(string HTML)
        {
            return SecurityElement.Escape(HTML ?? "");
        }
    }
}

namespace DotNetNuke.Framework.Providers
{
    public class Provider
    {
        private readonly NameValueCollection _attributes = new NameValueCollection();
        public string Name { get; set; }
        public NameValueCollection Attributes { get { return _attributes; } }
    }

    /// <summary>The dotnetnuke/data section of the configuration file.</summary>
    public class ProviderConfiguration
    {
        private readonly Hashtable _providers = new Hashtable();
        public string DefaultProvider { get; set; }
        public Hashtable Providers { get { return _providers; } }

        public static ProviderConfiguration GetProviderConfiguration(string strProvider)
        {
            return (ProviderConfiguration)ConfigurationManager.GetSection("dotnetnuke/" + strProvider);
        }
    }

    public class ProviderConfigurationHandler : IConfigurationSectionHandler
    {
        public object Create(object parent, object configContext, XmlNode section)
        {
            ProviderConfiguration config = new ProviderConfiguration();
            config.DefaultProvider = section.Attributes["defaultProvider"].Value;
            foreach (XmlNode node in section.SelectNodes("providers/add"))
            {
                Provider provider = new Provider();
                foreach (XmlAttribute attribute in node.Attributes)
                {
                    provider.Attributes.Add(attribute.Name, attribute.Value);
                }
                provider.Name = provider.Attributes["name"];
                config.Providers[provider.Name] = provider;
            }
            return config;
        }
    }
}

namespace DotNetNuke.Framework
{
    public static class Reflection
    {
        /// <summary>The default provider's class in the namespace: Namespace.ProviderName.</summary>
        public static object CreateObject(string ObjectProviderType, string ObjectNamespace, string ObjectAssemblyName)
        {
            string provider = Providers.ProviderConfiguration.GetProviderConfiguration(ObjectProviderType).DefaultProvider;
            string assembly = ObjectAssemblyName == "" ? ObjectNamespace : ObjectAssemblyName;
            return Activator.CreateInstance(Type.GetType(ObjectNamespace + "." + provider + ", " + assembly, true));
        }
    }

    public static class AJAX
    {
        public static void RegisterScriptManager()
        {
            Page page = HttpContext.Current.Handler as Page;
            if (page != null && ScriptManager.GetCurrent(page) == null)
            {
                page.Form.Controls.AddAt(0, new ScriptManager());
            }
        }
    }
}

namespace DotNetNuke.Entities.Host
{
    public static class HostSettings
    {
        public static string GetHostSetting(string key)
        {
            // Host settings come from appSettings in web.config here, or "" when absent, unlike
            // DotNetNuke, which keeps them in its host settings table.
            return ConfigurationManager.AppSettings[key] ?? "";
        }
    }
}

namespace DotNetNuke.Services.Search
{
    public class SearchItemInfo
    {
        public SearchItemInfo(string Title, string Description, int Author, DateTime PubDate, int ModuleID, string SearchKey, string Content, string GUID)
        {
            this.Title = Title;
            this.Description = Description;
            this.Author = Author;
            this.PubDate = PubDate;
            this.ModuleId = ModuleID;
            this.SearchKey = SearchKey;
            this.Content = Content;
            this.GUID = GUID;
        }

        public string Title { get; set; }
        public string Description { get; set; }
        public int Author { get; set; }
        public DateTime PubDate { get; set; }
        public int ModuleId { get; set; }
        public string SearchKey { get; set; }
        public string Content { get; set; }
        public string GUID { get; set; }
    }

    public class SearchItemInfoCollection : List<SearchItemInfo>
    {
    }
}

namespace DotNetNuke.Security
{
    /// <summary>
    /// Only four values here, numbered from 0. DotNetNuke's enum has more, such as Anonymous and
    /// ViewPermissions, so Edit, Admin and Host carry other numbers there.
    /// </summary>
    public enum SecurityAccessLevel { View, Edit, Admin, Host }
}

// Namespaces that the modules import without using a type of theirs.
namespace DotNetNuke.Services.FileSystem { internal class FileSystemNamespace { } }
namespace DotNetNuke.Entities.Controllers { internal class ControllersNamespace { } }
namespace DotNetNuke.Services.Log.EventLog { internal class EventLogNamespace { } }
namespace DotNetNuke.UI.Skins.Controls { internal class SkinControlsNamespace { } }
namespace DotNetNuke.Services.Tokens { internal class TokensNamespace { } }
namespace DotNetNuke.Entities.Content.Taxonomy { internal class TaxonomyNamespace { } }
namespace DotNetNuke.UI.Utilities { internal class UtilitiesNamespace { } }
