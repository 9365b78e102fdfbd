/*
 * Holds one poll comment as plain get/set properties over private fields, with no validation or
 * behaviour of its own. The message, name, email, location, module and item fields mirror the
 * values AddZalnebexPollComment takes, with CreatedByUser matching its UserId. CommentId and
 * Username have no counterpart among those values.
 */
namespace Obdanor.Modules.EvmeNix
{
    /// <summary>
    /// Summary description for ZalnebexPollCommentInfo
    /// </summary>
    public class ZalnebexPollCommentInfo
    {
        private int _CommentId;
        private int _CreatedByUser;
        private string _Message;
        private string _Name;
        private string _Email;
        private string _Location;
        private int _ModuleId;
        private int _ItemId;
        private string _Username;

        /// <summary>
        /// Leaves every int at 0 and every string null until a caller assigns them.
        /// </summary>
        public ZalnebexPollCommentInfo()
        {
            
        }

        /// <summary>
        /// Kept separate from Name, which is a free-text value passed to AddZalnebexPollComment
        /// alongside the numeric user id.
        /// </summary>
        public string Username
        {
            get { return _Username; }
            set { _Username = value; }
        }

        public int CommentId
        {
            get { return _CommentId; }
            set { _CommentId = value; }
        }

        /// <summary>
        /// Holds a numeric user id, matching the UserId value that AddZalnebexPollComment takes.
        /// </summary>
        public int CreatedByUser
        {
            get { return _CreatedByUser; }
            set { _CreatedByUser = value; }
        }

        public string Message
        {
            get { return _Message; }
            set { _Message = value; }
        }

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public string Email
        {
            get { return _Email; }
            set { _Email = value; }
        }

        public string Location
        {
            get { return _Location; }
            set { _Location = value; }
        }

        public int ModuleId
        {
            get { return _ModuleId; }
            set { _ModuleId = value; }
        }

        public int ItemId
        {
            get { return _ItemId; }
            set { _ItemId = value; }
        }
    }
}
