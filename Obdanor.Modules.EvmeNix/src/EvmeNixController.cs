using System.Collections.Generic;
using System.Data;
using System.Xml;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Services.Search;

namespace Obdanor.Modules.EvmeNix
{
    /// -----------------------------------------------------------------------------
    /// Project		: EvmeNix 
    /// Class	    : EvmeNixController
    /// Description	: MyClass provides Business Layer methods.
    /// -----------------------------------------------------------------------------
    /// <summary>
    /// The EvmeNixController Class is used provide business layer to access the data access layer for Poll items related dotnetnuke implements IPortable, ISearchable is required to implemented for Imort and Export capapbility of the module.
    /// </summary>
    /// -----------------------------------------------------------------------------
    
    public class EvmeNixController : ISearchable, IPortable
    {

        #region Optional Interfaces

        /// <summary> GetEvmeNixs is used fetch a list of Poll Items specific to a module.</summary>
        /// <param name="ModuleId"> It is the integer value of the module id which acts as a primary key to module.</param>
        /// <returns>Returns a generic list of EvmeNixInfo that contains Poll item id, module id, poll title, start date, end date, question, information, selection type, result security, is graph, max bar graph width, is post comment, is captcha, captcha type etc.</returns>
        public List<EvmeNixInfo> GetEvmeNixs(int ModuleId)
        {
            return CBO.FillCollection<EvmeNixInfo>(DataProvider.Instance().GetEvmeNixs(ModuleId));
        }
        /// <summary> GetEvmeNix is used to fetch a Poll item's all the details based on a specific module and item id.</summary>
        /// <param name="ModuleId"> It is the integer value of the module id which acts as a primary key to module.</param>
        /// <param name="ItemId"> It is the integer value of the poll item id which acts as a primary key to a item poll.</param>
        /// <returns>Returns a Poll Item specific to a module id and poll item api.</returns>
        public EvmeNixInfo GetEvmeNix(int ModuleId, int ItemId)
        {
            // FillObject reads the first row only; if no row matches, the result is null.
            return (EvmeNixInfo)CBO.FillObject(DataProvider.Instance().GetEvmeNix(ModuleId, ItemId), typeof(EvmeNixInfo));
        }
        /// <summary> AddEvmeNix is used to add a Poll item's all the details in the database.</summary>
        /// <param name="objEvmeNix"> It is the custom type object of EvmeNixInfo which contains all the details of the Poll item id which acts as a primary key to a item poll.</param>
        public void AddEvmeNix(EvmeNixInfo objEvmeNix)
        {
            DataProvider.Instance().AddEvmeNix(objEvmeNix.ModuleId, objEvmeNix.Content, objEvmeNix.CreatedByUser, objEvmeNix.PollTitle, objEvmeNix.StartDate, objEvmeNix.EndDate, objEvmeNix.Question, objEvmeNix.Information, objEvmeNix.SelectionType, objEvmeNix.ResultSecurity, objEvmeNix.IsGraph, objEvmeNix.MaxBarGraphWidth, objEvmeNix.IsPostComment, objEvmeNix.IsCaptcha, objEvmeNix.CaptchaType);
        }
        /// <summary> UpdateEvmeNix is used to update a Poll item's all the details in the database.</summary>
        /// <param name="objEvmeNix"> It is the custom type object of EvmeNixInfo which contains all the details of the Poll item id which acts as a primary key to a item poll.</param>
        public void UpdateEvmeNix(EvmeNixInfo objEvmeNix)
        {
            // A poll whose content is empty or only spaces is not updated; a null Content throws
            // here.
            if (objEvmeNix.Content.Trim() != "")
            {
                DataProvider.Instance().UpdateEvmeNix(objEvmeNix.ModuleId, objEvmeNix.ItemId, objEvmeNix.Content, objEvmeNix.CreatedByUser, objEvmeNix.PollTitle, objEvmeNix.StartDate, objEvmeNix.EndDate, objEvmeNix.Question, objEvmeNix.Information, objEvmeNix.SelectionType, objEvmeNix.ResultSecurity, objEvmeNix.IsGraph, objEvmeNix.MaxBarGraphWidth, objEvmeNix.IsPostComment, objEvmeNix.IsCaptcha, objEvmeNix.CaptchaType);
            }
        }
        /// <summary> DeleteEvmeNix is used to delete a Poll item's all the details from the database.</summary>
        /// <param name="ModuleId"> It is the integer value of the module id which acts as a primary key to module.</param>
        /// <param name="ItemId"> It is the integer value of the poll item id which acts as a primary key to a item poll.</param>
        public void DeleteEvmeNix(int ModuleId, int ItemId)
        {
            DataProvider.Instance().DeleteEvmeNix(ModuleId, ItemId);
        }
        /// <summary> GetEvmeNixQuesAnss is used fetch a list of Poll Items ques and ans specific to a module.</summary>
        /// <param name="ModuleId"> It is the integer value of the module id which acts as a primary key to module.</param>
        /// <returns>Returns a generic list of EvmeNixInfo that contains Poll item id, module id, poll question, poll answers and their answer order values etc.</returns>
        public List<EvmeNixQuesAnsInfo> GetEvmeNixQuesAnss(int ModuleId)
        {
            return CBO.FillCollection<EvmeNixQuesAnsInfo>(DataProvider.Instance().GetEvmeNixQuesAnss(ModuleId));
        }
        /// <summary> GetEvmeNixQuesAnss is used to fetch a Poll item's ques and ans details based on a specific module and item id.</summary>
        /// <param name="ModuleId"> It is the integer value of the module id which acts as a primary key to module.</param>
        /// <param name="ItemId"> It is the integer value of the poll item id which acts as a primary key to a item poll.</param>
        /// <returns>Returns a Poll Item specific to a module id and poll item id.</returns>
        public EvmeNixQuesAnsInfo GetEvmeNixQuesAns(int ModuleId, int ItemId)
        {
            return (EvmeNixQuesAnsInfo)CBO.FillObject(DataProvider.Instance().GetEvmeNixQuesAns(ModuleId, ItemId), typeof(EvmeNixQuesAnsInfo));
        }
        /// <summary> AddEvmeNixQuesAns is used to add a Poll item's all the ques and ans details in the database.</summary>
        /// <param name="objEvmeNixQuesAns"> It is the custom type object of EvmeNixQuesAnsInfo which contains all the ques and ans details of the Poll item id which acts as a primary key to a item poll.</param>
        public void AddEvmeNixQuesAns(EvmeNixQuesAnsInfo objEvmeNixQuesAns)
        {
            // Answers with empty text are not stored; a null answer is still passed on.
            if (objEvmeNixQuesAns.Answer != "")
            {
            DataProvider.Instance().AddEvmeNixQuesAns(objEvmeNixQuesAns.Answer, objEvmeNixQuesAns.AnswerOrder, objEvmeNixQuesAns.ModuleId, objEvmeNixQuesAns.ItemId);
            }
        }
        /// <summary> DeleteEvmeNixQuesAns is used to delete a Poll item's all the ques and ans details from the database.</summary>
        /// <param name="ModuleId"> It is the integer value of the module id which acts as a primary key to module.</param>
        /// <param name="ItemId"> It is the integer value of the poll item id which acts as a primary key to a item poll.</param>
        public void DeleteEvmeNixQuesAns( int ModuleId, int ItemId)
        {
            DataProvider.Instance().DeleteEvmeNixQuesAns(ModuleId, ItemId);
        }
        /// <summary> GetZalnebexPollVotes is used fetch a list of Poll Items votes specific to a module.</summary>
        /// <param name="ModuleId"> It is the integer value of the module id which acts as a primary key to module.</param>
        /// <returns>Returns a generic list of EvmeNixInfo that contains Poll item id, module id, poll answer id, user id, ip, vote added date etc.</returns>
        public List<ZalnebexPollVoteInfo> GetZalnebexPollVotes(int ModuleId)
        {
            return CBO.FillCollection<ZalnebexPollVoteInfo>(DataProvider.Instance().GetZalnebexPollVotes(ModuleId));
        }
        /// <summary> GetZalnebexPollVote is used to fetch a Poll item's vote details based on a specific module, item and answer id.</summary>
        /// <param name="ModuleId"> It is the integer value of the module id which acts as a primary key to module.</param>
        /// <param name="ItemId"> It is the integer value of the poll item id which acts as a primary key to a item poll.</param>
        /// <param name="AnswerId"> It is the integer value of the poll item id which acts as a primary key to a ques and ans poll.</param>
        /// <returns>Returns a Poll Item vote specific to a module id and poll item id.</returns>
        public ZalnebexPollVoteInfo GetZalnebexPollVote(int ModuleId, int ItemId, int AnswerId)
        {
            return (ZalnebexPollVoteInfo)CBO.FillObject(DataProvider.Instance().GetZalnebexPollVote(ModuleId, ItemId, AnswerId), typeof(ZalnebexPollVoteInfo));
        }
        /// <summary> GetZalnebexPollComment is used fetch a Poll Items comment specific to a module and item id.</summary>
        /// <param name="ModuleId"> It is the integer value of the module id which acts as a primary key to module.</param>
        /// <param name="ItemId"> It is the integer value of the poll item id which acts as a primary key to a item poll.</param>
        /// <returns>Returns a generic list of EvmeNixInfo that contains Poll item id, module id, created by user, message, name, email, location etc.</returns>
        public List<ZalnebexPollCommentInfo> GetZalnebexPollComment(int ModuleId, int ItemId)
        {
            return CBO.FillCollection<ZalnebexPollCommentInfo>(DataProvider.Instance().GetZalnebexPollComment(ModuleId,ItemId));
        }
        /// <summary> AddZalnebexPollVote is used to add a Poll item's vote in the database.</summary>
        /// <param name="objZalnebexPollVote"> It is the custom type object of ZalnebexPollVoteInfo which contains all the details of the Poll item id which acts as a primary key to a item poll.</param>
        public void AddZalnebexPollVote(ZalnebexPollVoteInfo objZalnebexPollVote)
        {
            // A vote with AnswerId 0 means no answer was chosen, and nothing is stored.
            if (objZalnebexPollVote.AnswerId != 0)
            {
            DataProvider.Instance().AddZalnebexPollVote(objZalnebexPollVote.AnswerId, objZalnebexPollVote.CreatedByUser, objZalnebexPollVote.ModuleId, objZalnebexPollVote.ItemId, objZalnebexPollVote.IpAddress);
            }
        }
        /// <summary> AddZalnebexPollComment is used to add a Poll item's comment in the database.</summary>
        /// <param name="objZalnebexPollComment"> It is the custom type object of ZalnebexPollCommentInfo which contains all the details of the Poll item id which acts as a primary key to a item poll.</param>
        public void AddZalnebexPollComment(ZalnebexPollCommentInfo objZalnebexPollComment)
        {
            // A comment with ItemId 0 is not tied to a poll and is not stored.
            if (objZalnebexPollComment.ItemId != 0)
            {
            DataProvider.Instance().AddZalnebexPollComment(objZalnebexPollComment.CreatedByUser, objZalnebexPollComment.Message, objZalnebexPollComment.Name, objZalnebexPollComment.Email, objZalnebexPollComment.Location, objZalnebexPollComment.ModuleId, objZalnebexPollComment.ItemId);
            }
        }
        /// <summary> GetEvmeNixQuestion is used to fetch a Poll item specific question and its correspoding setting details such as captcha and participate regarding a specific module id, with max item id.</summary>
        /// <param name="ModuleId"> It is the integer value of the module id which acts as a primary key to module.</param>
        /// <returns>Returns a Poll Item specific to a module id and item max value.</returns>
        public EvmeNixInfo GetEvmeNixQues(int ModuleId)
        {
            // The stored query picks the poll with the highest item id for the module, which is
            // the poll shown as the current one.
            return (EvmeNixInfo)CBO.FillObject(DataProvider.Instance().GetEvmeNixQues(ModuleId), typeof(EvmeNixInfo));
        }
        /// <summary> GetEvmeNixAns is used to fetch a Poll item's ques and ans details based on a specific module and item id.</summary>
        /// <param name="ModuleId"> It is the integer value of the module id which acts as a primary key to module.</param>
        /// <param name="ItemId"> It is the integer value of the poll item id which acts as a primary key to a item poll.</param>
        /// <returns>Returns a service layer ques and ans details based on a specific module and item id.</returns>
        public IDataReader GetEvmeNixAns(int ModuleId, int ItemId)
        {
            return DataProvider.Instance().GetEvmeNixAns(ModuleId, ItemId);
        }
        /// <summary> GetEvmeNixUser is used to fetch a Poll item's vote details based on a specific module and item id for a logged in user.</summary>
        /// <param name="ModuleId"> It is the integer value of the module id which acts as a primary key to module.</param>
        /// <param name="ItemId"> It is the integer value of the poll item id which acts as a primary key to a item poll.</param>
        /// <returns>Returns a Poll Item vote specific to a module id and item id and created by user in question.</returns>
        public ZalnebexPollVoteInfo GetEvmeNixUser(int ModuleId, int ItemId, int UserId)
        {
            return (ZalnebexPollVoteInfo)CBO.FillObject(DataProvider.Instance().GetEvmeNixUser(ModuleId, ItemId, UserId), typeof(ZalnebexPollVoteInfo));
        }
        /// <summary> GetZalnebexPollUserIp is used to fetch a Poll item's vote details based on a specific module and item id for a given ip address.</summary>
        /// <param name="ModuleId"> It is the integer value of the module id which acts as a primary key to module.</param>
        /// <param name="ItemId"> It is the integer value of the poll item id which acts as a primary key to a item poll.</param>
        /// <param name="IpAddress"> It is the string value of the ip address which acts as further parameter to a vote item.</param>
        /// <returns>Returns a Poll Item vote specific to a module id and item id and ip address of the user in question.</returns>
        public ZalnebexPollVoteInfo GetZalnebexPollUserIp(int ModuleId, int ItemId, string IpAddress)
        {
            return (ZalnebexPollVoteInfo)CBO.FillObject(DataProvider.Instance().GetZalnebexPollUserIp(ModuleId, ItemId, IpAddress), typeof(ZalnebexPollVoteInfo));
        }
        /// <summary> GetZalnebexPollLastItemId is used to fetch max item id value for a module such that it is used to the latest poll question.</summary>
        /// <returns>Returns a service layer value of maximum of poll item id.</returns>
        public IDataReader GetZalnebexPollLastItemId()
        {
            // Takes no module id, so the value returned is the highest item id across all modules,
            // not only this one.
            return DataProvider.Instance().GetZalnebexPollLastItemId();
        }
        /// <summary> GetZalnebexPollVoteCounts is used to fetch the count of a Poll item's vote details based on a specific module and item id.</summary>
        /// <param name="ModuleId"> It is the integer value of the module id which acts as a primary key to module.</param>
        /// <param name="ItemId"> It is the integer value of the poll item id which acts as a primary key to a item poll.</param>
        /// <returns>Returns a service layer value count of Poll Item vote specific to a module id and item id.</returns>
        public IDataReader GetZalnebexPollVoteCounts(int ModuleId, int ItemId)
        {
            return DataProvider.Instance().GetZalnebexPollVoteCounts(ModuleId, ItemId);
        }
        /// <summary> GetZalnebexPollVoteCount is used to fetch the count of a Poll item's vote details based on a specific module, item and answer id.</summary>
        /// <param name="ModuleId"> It is the integer value of the module id which acts as a primary key to module.</param>
        /// <param name="ItemId"> It is the integer value of the poll item id which acts as a primary key to a item poll.</param>
        /// <param name="AnswerId"> It is the integer value of the answer id which acts as a primary key to an answer item poll.</param>
        /// <returns>Returns a service layer count value of Poll Item vote specific to a module id and item id and answer id.</returns>
        public IDataReader GetZalnebexPollVoteCount(int ModuleId, int ItemId, int AnswerId)
        {
            return DataProvider.Instance().GetZalnebexPollVoteCount(ModuleId, ItemId, AnswerId);
        }
        /// <summary> GetEvmeNixAnswerOnly is used to fetch a Poll items answers based on a specific module and item id.</summary>
        /// <param name="ModuleId"> It is the integer value of the module id which acts as a primary key to module.</param>
        /// <param name="ItemId"> It is the integer value of the poll item id which acts as a primary key to a item poll.</param>
        /// <returns>Returns a service layer value of only the answers of a polled item specific to a module id and item id.</returns>
        public IDataReader GetEvmeNixAnswerOnly(int ModuleId, int ItemId)
        {
            return DataProvider.Instance().GetEvmeNixAnswerOnly(ModuleId, ItemId);
        }
        /// <summary> UpdateZalnebexPollDetail is used to update a Poll item's Question details in the database.</summary>
        /// <param name="objEvmeNix"> It is the custom type object of EvmeNixInfo which contains all the details of the Poll item id which acts as a primary key to a item poll.</param>
        public void UpdateZalnebexPollDetail(EvmeNixInfo objEvmeNix)
        {
            // Nothing is written unless the item id is positive, so a poll object that was never
            // saved is ignored.
            if (objEvmeNix.ItemId > 0)
            {
                DataProvider.Instance().UpdateZalnebexPollDetail(objEvmeNix.ModuleId, objEvmeNix.ItemId, objEvmeNix.PollTitle, objEvmeNix.StartDate, objEvmeNix.EndDate, objEvmeNix.Question, objEvmeNix.Information);
            }
        }
        /// <summary> UpdateZalnebexPollSetting is used to update a Poll item's Setting details in the database.</summary>
        /// <param name="objEvmeNix"> It is the custom type object of EvmeNixInfo which contains all the details of the Poll item id which acts as a primary key to a item poll.</param>
        public void UpdateZalnebexPollSetting(EvmeNixInfo objEvmeNix)
        {
            // Nothing is written unless the item id is positive, the same rule as for question
            // details.
            if (objEvmeNix.ItemId > 0)
            {
                DataProvider.Instance().UpdateZalnebexPollSetting(objEvmeNix.ModuleId, objEvmeNix.ItemId, objEvmeNix.SelectionType, objEvmeNix.ResultSecurity, objEvmeNix.IsGraph, objEvmeNix.MaxBarGraphWidth, objEvmeNix.IsPostComment, objEvmeNix.IsCaptcha, objEvmeNix.CaptchaType);
            }
        }
        /// <summary> GetSearchItems is used implemented for Dotnetnuke search operations.</summary>
        /// <param name="ModInfo"> It is the module information identifh holds ritical information for the module.</param>
        /// <returns>Returns a search item object.</returns>
        /// <remarks> This method is required for the Dotnetnuke Search Engine. 
        /// This search engine is build on Lucene searching architecture and 
        /// just made it simple for the intergration with the current DNN Goals</remarks>
        public SearchItemInfoCollection GetSearchItems(DotNetNuke.Entities.Modules.ModuleInfo ModInfo)
        {
            // This searchItemCollection collect the search results in 
            // ready to return for the search service format. for different 
            // searchitem collection result pattern, refer to Core DNN built-in search
            // modules
            SearchItemInfoCollection searchItemCollection = new SearchItemInfoCollection();

            // Get All Items
            List<EvmeNixInfo> Contents = GetEvmeNixs(ModInfo.ModuleID);

            
            {
                // One search entry is made for each poll, and its key and the "ItemId=" link text
                // both use the poll's item id.
                foreach (EvmeNixInfo content in Contents)
                {
                    //This is a single instance of the search item collection
                    //Search Index information three different description, we use content at this time.
                    SearchItemInfo searchItem 
                        = new SearchItemInfo(
                                ModInfo.ModuleTitle, content.Content, 
                                content.CreatedByUser,content.CreatedDate, 
                                ModInfo.ModuleID, content.ItemId.ToString(), 
                                content.Content, "ItemId=" + content.ItemId.ToString()
                        );
                    // And add it to the collection
                    searchItemCollection.Add(searchItem);
                }
            }
            // And return it as ready for search service to pass on.
            return searchItemCollection;
        }

        /// <summary> ExportModule is implemented for Dotnetnuke export module action of modules.</summary>
        /// <param name="ModuleID"> It is the module id which will be exported as xml and will be a part of xml data for an exported website.</param>
        public string ExportModule(int ModuleID)
        {
            // Returns an empty string when the module has no polls, so no EvmeNixs element is
            // written.
            string strXML = "";

            List<EvmeNixInfo> colEvmeNix = GetEvmeNixs(ModuleID);
            if (colEvmeNix.Count != 0)
            {
                // The root element is named EvmeNixs and each poll is a EvmeNix element;
                // ImportModule looks for these exact names.
                strXML += "<EvmeNixs>";
                foreach (EvmeNixInfo objEvmeNix in colEvmeNix)
                {
                    strXML += "<EvmeNix>";
                    // Only the content of each poll is exported; the title, dates, settings and
                    // answers are not in the XML.
                    strXML += "<content>" + XmlUtils.XMLEncode(objEvmeNix.Content) + "</content>";
                    strXML += "</EvmeNix>";
                }
                strXML += "</EvmeNixs>";
            }
            return strXML;
        }

        /// <summary> ImportModule is implemented for Dotnetnuke import module action of modules.</summary>
        /// <param name="ModuleID"> It is the module id which will be imported as xml into a desired website.</param>
        /// <param name="Content"> It is the content description of exported xml file, which wll be imported into the relevant website after instance creation.</param>
        /// <param name="Version"> It is the dotnetnuke version.</param>
        /// <param name="UserId"> It is the logged in user identification.</param>
        public void ImportModule(int ModuleID, string Content, string Version, int UserId)
        {
            // Reads the EvmeNixs element from the import text; a poll is made for each EvmeNix
            // child.
            XmlNode xmlEvmeNixs = DotNetNuke.Common.Globals.GetContent(Content, "EvmeNixs");
            foreach (XmlNode xmlEvmeNix in xmlEvmeNixs.SelectNodes("EvmeNix"))
            {
                EvmeNixInfo objEvmeNix = new EvmeNixInfo();
                objEvmeNix.ModuleId = ModuleID;
                objEvmeNix.Content = xmlEvmeNix.SelectSingleNode("content").InnerText;
                objEvmeNix.CreatedByUser = UserId;
                // Imported polls get only module, content and user; the other fields keep the
                // EvmeNixInfo defaults.
                AddEvmeNix(objEvmeNix);
            }
        }

        #endregion

    }

}
