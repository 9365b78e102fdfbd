/*
 * Defines the abstract data-access contract for the poll module and holds the one shared
 * implementation of it. A static constructor builds that implementation once through the
 * DotNetNuke provider framework, and Instance hands the same object to every caller. Read
 * operations return an IDataReader that the caller owns and should close. Write operations return
 * nothing, so callers learn of a failure only through exceptions raised by the implementation.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;
using DotNetNuke;
using DotNetNuke.Framework.Providers;

namespace Obdanor.Modules.EvmeNix
{
    public abstract class DataProvider
    {
        /// <summary>
        /// Only CreateProvider assigns this, and only the static constructor calls CreateProvider,
        /// so it is set once and every call to Instance returns the same object.
        /// </summary>
        private static DataProvider objProvider = null;

        #region Methods
        /// <summary>
        /// Implementations may pass these arguments on by position, as SqlDataProvider does, so the
        /// parameter order of each signature matters as much as the types.
        /// </summary>
        public abstract IDataReader GetEvmeNixs(int ModuleId);
        public abstract IDataReader GetEvmeNix(int ModuleId, int ItemId);
        public abstract void AddEvmeNix(int ModuleId, string Content, int UserId, string PollTitle, DateTime StartDate, DateTime EndDate, string Question, string Information, int SelectionType, int ResultSecurity, int IsGraph, int MaxBarGraphWidth, int IsPostComment, int IsCaptcha, int CaptchaType);
        public abstract void UpdateEvmeNix(int ModuleId, int ItemId, string Content, int UserId, string PollTitle, DateTime StartDate, DateTime EndDate, string Question, string Information, int SelectionType, int ResultSecurity, int IsGraph, int MaxBarGraphWidth, int IsPostComment, int IsCaptcha, int CaptchaType);
        public abstract void DeleteEvmeNix(int ModuleId, int ItemId);
        
        public abstract IDataReader GetEvmeNixQuesAnss(int ModuleId);
        public abstract IDataReader GetEvmeNixQuesAns(int ModuleId, int ItemId);
        public abstract void AddEvmeNixQuesAns(string Answer, int AnswerOrder, int ModuleId, int ItemId);
        public abstract void DeleteEvmeNixQuesAns(int ModuleId, int ItemId);
        
        public abstract IDataReader GetZalnebexPollVotes(int ModuleId);
        public abstract IDataReader GetZalnebexPollVote(int ModuleId, int ItemId, int AnswerId);
        public abstract IDataReader GetZalnebexPollComment(int ModuleId, int ItemId);
        public abstract void AddZalnebexPollVote(int AnswerId, int UserId, int ModuleId, int ItemId, string IpAddress);
        public abstract void AddZalnebexPollComment(int UserId, string Message, string Name, string Email, string Location, int ModuleId, int ItemId);

        public abstract IDataReader GetEvmeNixQues(int ModuleId);
        public abstract IDataReader GetEvmeNixAns(int ModuleId, int ItemId);
        public abstract IDataReader GetZalnebexPollLastItemId();
        public abstract IDataReader GetZalnebexPollVoteCounts(int ModuleId, int ItemId);
        public abstract IDataReader GetZalnebexPollVoteCount(int ModuleId, int ItemId, int AnswerId);
        public abstract IDataReader GetEvmeNixAnswerOnly(int ModuleId, int ItemId);
        public abstract void UpdateZalnebexPollDetail(int ModuleId, int ItemId,string PollTitle, DateTime StartDate, DateTime EndDate, string Question, string Information);
        public abstract void UpdateZalnebexPollSetting(int ModuleId, int ItemId, int SelectionType, int ResultSecurity, int IsGraph, int MaxBarGraphWidth, int IsPostComment, int IsCaptcha, int CaptchaType);

        public abstract IDataReader GetEvmeNixUser(int ModuleId, int ItemId, int UserId);
        public abstract IDataReader GetZalnebexPollUserIp(int ModuleId, int ItemId, string IpAddress);
        #endregion

        #region Properties
        /// <summary>
        /// Returns the provider built by the static constructor. If that construction threw, the
        /// type initializer has failed, and every later use of DataProvider throws
        /// TypeInitializationException.
        /// </summary>
        public static DataProvider Instance()
        {
            return objProvider;
        }
        #endregion
        /// <summary>
        /// Runs once, before the first access to a static member or the first construction of a
        /// DataProvider or a subclass, so the provider exists before Instance is first called.
        /// </summary>
        static DataProvider()
        {
            CreateProvider();
        } 
        private static void CreateProvider()
        {
            // Asks the DotNetNuke reflection helper to build the class configured for the "data"
            // provider type in this module's namespace, passing no assembly name, then casts the
            // result. An object of an unrelated type makes this cast throw InvalidCastException.
            objProvider = (DataProvider)DotNetNuke.Framework.Reflection.CreateObject("data", "Obdanor.Modules.EvmeNix", "");
        }
    }
}
