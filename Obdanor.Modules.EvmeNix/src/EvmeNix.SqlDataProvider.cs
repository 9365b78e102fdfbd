/*
 * Implements the poll module's data-access contract against SQL Server by mapping each operation
 * to one stored procedure. The constructor reads the connection string and the naming prefixes
 * from the DotNetNuke "data" provider configuration once. GetFullyQualifiedName joins those
 * prefixes with a module prefix to form each procedure name. Every public method then hands the
 * connection string, that name and its own arguments to the Application Blocks SqlHelper.
 * SqlHelper looks up the procedure's parameters and fills them in the order the arguments are
 * given, so argument order is part of each method's contract.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;
using DotNetNuke;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Framework.Providers;

namespace Obdanor.Modules.EvmeNix
{
    public class SqlDataProvider : DataProvider
    {
        #region Private Members
        private const string ProviderType = "data";
        /// <summary>
        /// Placed between the configured qualifier and the base name, so every procedure this class
        /// calls shares this prefix.
        /// </summary>
        private const string ModuleQualifier = "Obdanor_";
        /// <summary>
        /// As a field initializer, this runs before the constructor body, so the configuration is
        /// already loaded when the constructor reads the default provider from it.
        /// </summary>
        private ProviderConfiguration _providerConfiguration = ProviderConfiguration.GetProviderConfiguration(ProviderType);
        private string _connectionString = "";
        private string _providerPath = "";
        private string _objectQualifier = "";
        private string _databaseOwner = "";
        #endregion

        /// <summary>
        /// Looks up the provider entry named as the default in the configuration. Its attributes
        /// supply the fallback connection string and the name prefixes below.
        /// </summary>
        public SqlDataProvider()
        {
            // Read the configuration specific information for this provider
            Provider provider = ((Provider)(_providerConfiguration.Providers[_providerConfiguration.DefaultProvider]));
            // Read the attributes for this provider
            //Get Connection string from web.config
            _connectionString = Config.GetConnectionString();
            // The application-wide connection string takes precedence. The provider's own
            // connectionString attribute is used only when that comes back empty.
            if (_connectionString == "")
            {
                _connectionString = provider.Attributes["connectionString"];
            }
            _providerPath = provider.Attributes["providerPath"];
            _objectQualifier = provider.Attributes["objectQualifier"];
            // Makes a non-empty qualifier end in an underscore, so "dnn" becomes "dnn_" and
            // procedure names read "dnn_Obdanor_...".
            if ((_objectQualifier != "" & _objectQualifier.EndsWith("_") == false))
            {
                _objectQualifier += "_";
            }
            _databaseOwner = provider.Attributes["databaseOwner"];
            // Likewise makes a non-empty owner end in a dot, so "dbo" becomes "dbo." and acts as
            // the schema part of the name.
            if ((_databaseOwner != "" & _databaseOwner.EndsWith(".") == false))
            {
                _databaseOwner += ".";
            }
        }

        #region Properties

        public string ConnectionString
        {
            get
            {
                return _connectionString;
            }
        }

        public string ProviderPath
        {
            get
            {
                return _providerPath;
            }
        }

        public string ObjectQualifier
        {
            get
            {

                return _objectQualifier;
            }
        }

        public string DatabaseOwner
        {
            get
            {
                return _databaseOwner;
            }
        }
        #endregion

        #region Private Methods 

        /// <summary>
        /// Worked example: owner "dbo.", qualifier "dnn_" and name "GetEvmeNixs" give
        /// "dbo.dnn_Obdanor_GetEvmeNixs". A procedure must exist under exactly that name, or
        /// SqlHelper's parameter lookup fails the call.
        /// </summary>
        private string GetFullyQualifiedName(string name)
        {
            return DatabaseOwner + ObjectQualifier + ModuleQualifier + name;
        }

        private Object GetNull(Object Field)
        {
            return DotNetNuke.Common.Utilities.Null.GetNull(Field, DBNull.Value);
        }

        #endregion

        #region  Public Methods 
        /// <summary>
        /// This SqlHelper overload opens its own connection and returns the reader with
        /// CommandBehavior.CloseConnection, so the connection stays open until the caller closes or
        /// disposes the reader.
        /// </summary>
        public override IDataReader GetEvmeNixs(int ModuleId)
        {
            return SqlHelper.ExecuteReader(ConnectionString, GetFullyQualifiedName("GetEvmeNixs"), ModuleId);
        }
        public override IDataReader GetEvmeNix(int ModuleId, int ItemId)
        {
            return SqlHelper.ExecuteReader(ConnectionString, GetFullyQualifiedName("GetEvmeNix"), ModuleId, ItemId);
        }
        /// <summary>
        /// The fifteen values are matched to the procedure's parameters by position, not by name.
        /// Reordering this list or the procedure's parameters shifts values into the wrong
        /// parameters or causes conversion errors.
        /// </summary>
        public override void AddEvmeNix(int ModuleId, string Content, int UserId, string PollTitle, DateTime StartDate, DateTime EndDate, string Question, string Information, int SelectionType, int ResultSecurity, int IsGraph, int MaxBarGraphWidth, int IsPostComment, int IsCaptcha, int CaptchaType)
        {
            SqlHelper.ExecuteNonQuery(ConnectionString,  GetFullyQualifiedName("AddEvmeNix"),ModuleId, Content, UserId, PollTitle, StartDate, EndDate, Question, Information, SelectionType, ResultSecurity, IsGraph, MaxBarGraphWidth, IsPostComment, IsCaptcha, CaptchaType);
        }
        /// <summary>
        /// Follows the same positional rule as AddEvmeNix, with ItemId inserted second to select
        /// the poll being changed.
        /// </summary>
        public override void UpdateEvmeNix(int ModuleId, int ItemId, string Content, int UserId, string PollTitle, DateTime StartDate, DateTime EndDate, string Question, string Information, int SelectionType, int ResultSecurity, int IsGraph, int MaxBarGraphWidth, int IsPostComment, int IsCaptcha, int CaptchaType)
        {
            SqlHelper.ExecuteNonQuery(ConnectionString, GetFullyQualifiedName("UpdateEvmeNix"), ModuleId, ItemId, Content, UserId, PollTitle, StartDate, EndDate, Question, Information, SelectionType, ResultSecurity, IsGraph, MaxBarGraphWidth, IsPostComment, IsCaptcha, CaptchaType);
        }

        /// <summary>
        /// In the view, a poll's answers are removed by a separate DeleteEvmeNixQuesAns call made
        /// right after this one.
        /// </summary>
        public override void DeleteEvmeNix(int ModuleId, int ItemId)
        {
            SqlHelper.ExecuteNonQuery(ConnectionString, GetFullyQualifiedName("DeleteEvmeNix"), ModuleId, ItemId);
        }

        public override IDataReader GetEvmeNixQuesAnss(int ModuleId)
        {
            return SqlHelper.ExecuteReader(ConnectionString, GetFullyQualifiedName("GetEvmeNixQuesAnss"), ModuleId);
        }
        public override IDataReader GetEvmeNixQuesAns(int ModuleId, int ItemId)
        {
            return SqlHelper.ExecuteReader(ConnectionString, GetFullyQualifiedName("GetEvmeNixQuesAns"), ModuleId, ItemId);
        }
        /// <summary>
        /// Answer comes first here and ModuleId and ItemId come last, unlike most methods. The
        /// procedure's parameter list must follow that same order.
        /// </summary>
        public override void AddEvmeNixQuesAns(string Answer,int AnswerOrder, int ModuleId, int ItemId)
        {
            SqlHelper.ExecuteNonQuery(ConnectionString, GetFullyQualifiedName("AddEvmeNixQuesAns"), Answer, AnswerOrder, ModuleId, ItemId);
        }
        public override void DeleteEvmeNixQuesAns(int ModuleId, int ItemId)
        {
            SqlHelper.ExecuteNonQuery(ConnectionString, GetFullyQualifiedName("DeleteEvmeNixQuesAns"), ModuleId, ItemId);
        }

        public override IDataReader GetZalnebexPollVotes(int ModuleId)
        {
            return SqlHelper.ExecuteReader(ConnectionString, GetFullyQualifiedName("GetZalnebexPollVotes"), ModuleId);
        }
        /// <summary>
        /// Narrows the per-module vote read to one poll and one answer by adding ItemId and
        /// AnswerId as the second and third values.
        /// </summary>
        public override IDataReader GetZalnebexPollVote(int ModuleId,int ItemId,int AnswerId)
        {
            return SqlHelper.ExecuteReader(ConnectionString, GetFullyQualifiedName("GetZalnebexPollVote"), ModuleId, ItemId, AnswerId);
        }

        public override IDataReader GetZalnebexPollComment(int ModuleId, int ItemId)
        {
            return SqlHelper.ExecuteReader(ConnectionString, GetFullyQualifiedName("GetZalnebexPollComment"), ModuleId, ItemId);
        }

        /// <summary>
        /// Records the voter's IP address alongside the user id. GetZalnebexPollUserIp later reads
        /// votes by module, item and that address.
        /// </summary>
        public override void AddZalnebexPollVote(int AnswerId, int UserId, int ModuleId, int ItemId, string IpAddress)
        {
            SqlHelper.ExecuteNonQuery(ConnectionString, GetFullyQualifiedName("AddZalnebexPollVote"), AnswerId, UserId, ModuleId, ItemId, IpAddress);
        }

        public override void AddZalnebexPollComment(int UserId, string Message, string Name, string Email, string Location, int ModuleId, int ItemId)
        {
            SqlHelper.ExecuteNonQuery(ConnectionString, GetFullyQualifiedName("AddZalnebexPollComment"), UserId, Message, Name, Email, Location, ModuleId, ItemId);
        }

        public override IDataReader GetEvmeNixQues(int ModuleId)
        {
            return SqlHelper.ExecuteReader(ConnectionString, GetFullyQualifiedName("GetEvmeNixQues"), ModuleId);
        }

        public override IDataReader GetEvmeNixAns(int ModuleId, int ItemId)
        {
            return SqlHelper.ExecuteReader(ConnectionString, GetFullyQualifiedName("GetEvmeNixQuesAns"), ModuleId, ItemId);
        }

        /// <summary>
        /// Passes no parameter values, so SqlHelper runs this procedure without any filter from the
        /// caller.
        /// </summary>
        public override IDataReader GetZalnebexPollLastItemId()
        {
            return SqlHelper.ExecuteReader(ConnectionString, GetFullyQualifiedName("GetZalnebexPollLastItemId"));
        }

        public override IDataReader GetZalnebexPollVoteCounts(int ModuleId, int ItemId)
        {
            return SqlHelper.ExecuteReader(ConnectionString, GetFullyQualifiedName("GetZalnebexPollVoteCounts"), ModuleId, ItemId);
        }

        /// <summary>
        /// Adds AnswerId as a third value to the per-poll count read, so the result covers a single
        /// answer.
        /// </summary>
        public override IDataReader GetZalnebexPollVoteCount(int ModuleId, int ItemId, int AnswerId)
        {
            return SqlHelper.ExecuteReader(ConnectionString, GetFullyQualifiedName("GetZalnebexPollVoteCount"), ModuleId, ItemId, AnswerId);
        }

        public override IDataReader GetEvmeNixAnswerOnly(int ModuleId, int ItemId)
        {
            return SqlHelper.ExecuteReader(ConnectionString, GetFullyQualifiedName("GetEvmeNixAnswerOnly"), ModuleId, ItemId);
        }

        public override void UpdateZalnebexPollDetail(int ModuleId, int ItemId,string PollTitle, DateTime StartDate, DateTime EndDate, string Question, string Information)
        {
            SqlHelper.ExecuteNonQuery(ConnectionString, GetFullyQualifiedName("UpdateZalnebexPollDetail"), ModuleId, ItemId,PollTitle, StartDate, EndDate, Question, Information);
        }

        /// <summary>
        /// Together with UpdateZalnebexPollDetail, this splits UpdateEvmeNix's argument list into a
        /// detail half and a settings half. Both halves are keyed by ModuleId and ItemId.
        /// </summary>
        public override void UpdateZalnebexPollSetting(int ModuleId, int ItemId, int SelectionType, int ResultSecurity, int IsGraph, int MaxBarGraphWidth, int IsPostComment, int IsCaptcha, int CaptchaType)
        {
            SqlHelper.ExecuteNonQuery(ConnectionString, GetFullyQualifiedName("UpdateZalnebexPollSetting"), ModuleId, ItemId, SelectionType, ResultSecurity, IsGraph, MaxBarGraphWidth, IsPostComment, IsCaptcha, CaptchaType);
        }

        /// <summary>
        /// Looks up a poll's votes by user id, the counterpart of GetZalnebexPollUserIp, which
        /// looks them up by IP address.
        /// </summary>
        public override IDataReader GetEvmeNixUser(int ModuleId, int ItemId, int UserId)
        {
            return SqlHelper.ExecuteReader(ConnectionString, GetFullyQualifiedName("GetEvmeNixUser"), ModuleId, ItemId, UserId);
        }

        public override IDataReader GetZalnebexPollUserIp(int ModuleId, int ItemId, string IpAddress)
        {
            return SqlHelper.ExecuteReader(ConnectionString, GetFullyQualifiedName("GetZalnebexPollUserIp"), ModuleId, ItemId, IpAddress);
        }
        #endregion
        }
}
