/*
 * Implements the data contract against SQL Server by calling one stored procedure per operation
 * through SqlHelper. The constructor reads the default "data" provider's settings once: connection
 * string, database owner and object qualifier. GetFullyQualifiedName joins these with the module
 * prefix to build each procedure name. Each override passes its arguments straight through as
 * positional procedure parameters.
 */
using System;
using System.Web;
using System.Web.Caching;
using System.Data;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;
using DotNetNuke.Framework.Providers;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Entities.Users;

namespace Obdanor.Slider
{
    public class SqlDataProvider : DataProvider
    {
        #region Private Members
        /// <summary>
        /// This initializer runs before the constructor body, which depends on it to find the
        /// default provider entry.
        /// </summary>
        private ProviderConfiguration _providerConfiguration = ProviderConfiguration.GetProviderConfiguration(ProviderType);
        const string ProviderType = "data";
        /// <summary>
        /// This prefix is shared by all of this module's procedure names and goes after the owner
        /// and object qualifier.
        /// </summary>
        const string ModuleQualifier = "Obdanor_";
        private string _connectionString;
        private string _providerPath;
        private string _objectQualifier;
        private string _databaseOwner;
        #endregion

        #region Constructors
        public SqlDataProvider()
        {
            Provider objProvider = ((Provider)(_providerConfiguration.Providers[_providerConfiguration.DefaultProvider]));
            // The DNN connection string is used first. The provider's own connectionString
            // attribute is used only when that comes back empty.
            _connectionString = Config.GetConnectionString();
            if (_connectionString == "")
            {
                _connectionString = objProvider.Attributes["connectionString"];
            }
            _providerPath = objProvider.Attributes["providerPath"];
            _objectQualifier = objProvider.Attributes["objectQualifier"];
            // A non-empty qualifier gets a trailing underscore, so "dnn" becomes "dnn_". An empty
            // qualifier stays empty and adds nothing to procedure names.
            if (_objectQualifier != "" & _objectQualifier.EndsWith("_") == false)
            {
                _objectQualifier += "_";
            }
            _databaseOwner = objProvider.Attributes["databaseOwner"];
            // In the same way, a non-empty owner gets a trailing dot, so "dbo" becomes "dbo.".
            if (_databaseOwner != "" & _databaseOwner.EndsWith(".") == false)
            {
                _databaseOwner += ".";
            }
        }
        #endregion

        #region Properties
        #endregion

        #region Private Methods
        /// <summary>
        /// With owner "dbo" and qualifier "dnn", "GetSliders" resolves to
        /// "dbo.dnn_Obdanor_GetSliders". With an empty qualifier it resolves to
        /// "dbo.Obdanor_GetSliders".
        /// </summary>
        private string GetFullyQualifiedName(string name)
        {
            return DatabaseOwner + ObjectQualifier + ModuleQualifier + name;
        }
        /// <summary>
        /// Returns DBNull.Value when Field is DNN's null marker for its type; otherwise it returns
        /// Field unchanged.
        /// </summary>
        private object GetNull(object Field)
        {
            return Null.GetNull(Field, DBNull.Value);
        }
        #endregion

        #region Public Methods


        #endregion

        #region Override Methods
        #endregion
        #region Public Properties
        public string ConnectionString
        {
            get { return _connectionString; }
        }

        public string ProviderPath
        {
            get { return _providerPath; }
        }

        public string ObjectQualifier
        {
            get { return _objectQualifier; }
        }

        public string DatabaseOwner
        {
            get { return _databaseOwner; }
        }
        #endregion

        #region "Slider Methods"
        #region Slider_GetSliders

        public override IDataReader GetSliders(int ModuleId)
        {
            // SqlHelper assigns these values to the procedure's parameters by position, so the
            // argument order here must follow the procedure's declaration. The reader is returned
            // open for the controller to map.
            return SqlHelper.ExecuteReader(ConnectionString, GetFullyQualifiedName("GetSliders"), ModuleId);
        }
        #endregion
        #region Slider_GetSlider
        public override IDataReader GetSlider(int ModuleId, int ItemId)
        {
            return SqlHelper.ExecuteReader(ConnectionString, GetFullyQualifiedName("GetSlider"), ModuleId, ItemId);
        }
        #endregion
        #region Slider_AddSlider
        public override void AddSlider(int ModuleId, string Content, int UserId, string ItemPath, string ItemTitle, string ItemSummary, string ItemDescription)
        {
            SqlHelper.ExecuteNonQuery(ConnectionString, GetFullyQualifiedName("AddSlider"), ModuleId, Content, UserId, ItemPath, ItemTitle,ItemSummary,ItemDescription);
        }
        #endregion
        #region Slider_UpdateSlider
        public override void UpdateSlider(int ModuleId, int ItemId, string Content, int UserId, string ItemPath, string ItemTitle, string ItemSummary, string ItemDescription)
        {
            // ItemId comes second here, after ModuleId, while AddSlider passes no ItemId at all.
            SqlHelper.ExecuteNonQuery(ConnectionString, GetFullyQualifiedName("UpdateSlider"), ModuleId, ItemId, Content, UserId, ItemPath,ItemTitle,ItemSummary,ItemDescription);
        }
        #endregion 
        #region Slider_UpdateSliderWithOutImage
        public override void UpdateSliderWithOutItemPath(int ModuleId, int ItemId, string Content, int UserId, string ItemTitle, string ItemSummary, string ItemDescription)
        {
            // No image name is passed, unlike UpdateSlider, so this procedure call carries every
            // edited field except ItemPath.
            SqlHelper.ExecuteNonQuery(ConnectionString, GetFullyQualifiedName("UpdateSliderWithOutItemPath"), ModuleId, ItemId, Content, UserId, ItemTitle, ItemSummary, ItemDescription);
        }
        #endregion
        #region Slider_DeleteSlider
        public override void DeleteSlider(int ModuleId, int ItemId)
        {
            SqlHelper.ExecuteNonQuery(ConnectionString, GetFullyQualifiedName("DeleteSlider"), ModuleId, ItemId);
        }
        #endregion
        #endregion
    }
}
