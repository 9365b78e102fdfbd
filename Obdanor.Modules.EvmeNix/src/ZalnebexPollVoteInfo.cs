/*
 * Data holder for one vote: the chosen answer, the voter's user id, the module and poll item, and
 * the IP address. ViewZalnebexPoll fills it and passes it to AddZalnebexPollVote, reusing one
 * object for each checked answer. The same type comes back from GetEvmeNixUser and
 * GetZalnebexPollUserIp, where only whether the result is null is checked.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
namespace Obdanor.Modules.EvmeNix
{
    /// <summary>
    /// Summary description for ZalnebexPollVoteInfo
    /// </summary>
    public class ZalnebexPollVoteInfo
    {
        public ZalnebexPollVoteInfo()
        {
        }
        /// <summary>
        /// Not set by ViewZalnebexPoll when a vote is added.
        /// </summary>
        private int _VoteId;

        public int VoteId
        {
            get { return _VoteId; }
            set { _VoteId = value; }
        }

        private int _AnswerId;

        public int AnswerId
        {
            get { return _AnswerId; }
            set { _AnswerId = value; }
        }

        private int _CreatedByUser;

        public int CreatedByUser
        {
            get { return _CreatedByUser; }
            set { _CreatedByUser = value; }
        }

        private int _ModuleId;

        public int ModuleId
        {
            get { return _ModuleId; }
            set { _ModuleId = value; }
        }

        private int _ItemId;

        public int ItemId
        {
            get { return _ItemId; }
            set { _ItemId = value; }
        }

        /// <summary>
        /// Set only for anonymous voters; otherwise it stays null.
        /// </summary>
        private string _IpAddress;

        public string IpAddress
        {
            get { return _IpAddress; }
            set { _IpAddress = value; }
        }
    }
}
