/*
 * Holds one poll's data as plain properties over private fields, each getter returning just what
 * its setter last stored, with no checks or logic. The fields cover ids, author and creation time,
 * title, question, information, start and end dates, and int flags for selection, result security,
 * graph, comments and captcha. Every field starts at its type's default except the bar graph
 * width.
 */
using System;

namespace Obdanor.Modules.EvmeNix
{
    /// <summary>
    /// define variables for a Poll item
    /// </summary>
    public class EvmeNixInfo
    {
        /// <summary>
        /// Empty, so a new item has ids and flags of 0, null strings, DateTime.MinValue dates and a
        /// bar width of 10 until each is set.
        /// </summary>
        public EvmeNixInfo()
        {

        }

        int _ItemId;
        int _ModuleId;
        string _Content;
        int _CreatedByUser;
        /// <summary>
        /// Like the other DateTime fields, this stays DateTime.MinValue when it is never set.
        /// </summary>
        DateTime _CreatedDate;
        string _PollTitle;
        DateTime _StartDate;
        DateTime _EndDate;
        string _Question;
        string _Information;
        /// <summary>
        /// Only the values 0 and 1 are described; the class itself takes and returns any int here,
        /// as it does for the other int fields.
        /// </summary>
        int _SelectionType;
        int _ResultSecurity;
        int _IsGraph;
        // 10 unless set: AddPoll and EditEvmeNix store a width only when it is not 10
        int _MaxBarGraphWidth = 10;
        int _IsPostComment;
        int _IsCaptcha;
        int _CaptchaType;

        public int ItemId
        {
            get { return _ItemId; }
            set { _ItemId = value; }
        }

        public int ModuleId
        {
            get { return _ModuleId; }
            set { _ModuleId = value; }
        }

        public string Content
        {
            get { return _Content; }
            set { _Content = value; }
        }

        public int CreatedByUser
        {
            get { return _CreatedByUser; }
            set { _CreatedByUser = value; }
        }

        public DateTime CreatedDate
        {
            get { return _CreatedDate; }
            set { _CreatedDate = value; }
        }

        public string PollTitle
        {
            get { return _PollTitle; }
            set { _PollTitle = value; }
        }

        public DateTime StartDate
        {
            get { return _StartDate; }
            set { _StartDate = value; }
        }

        public DateTime EndDate
        {
            get { return _EndDate; }
            set { _EndDate = value; }
        }

        public string Question
        {
            get { return _Question; }
            set { _Question = value; }
        }

        public string Information
        {
            get { return _Information; }
            set { _Information = value; }
        }

        //0 single answer, 1 multiple answers
        public int SelectionType
        {
            get { return _SelectionType; }
            set { _SelectionType = value; }
        }

        public int ResultSecurity
        {
            get { return _ResultSecurity; }
            set { _ResultSecurity = value; }
        }

        public int IsGraph
        {
            get { return _IsGraph; }
            set { _IsGraph = value; }
        }

        public int MaxBarGraphWidth
        {
            get { return _MaxBarGraphWidth; }
            set { _MaxBarGraphWidth = value; }
        }

        public int IsPostComment
        {
            get { return _IsPostComment; }
            set { _IsPostComment = value; }
        }

        public int IsCaptcha
        {
            get { return _IsCaptcha; }
            set { _IsCaptcha = value; }
        }

        //0 math captcha, 1 image captcha
        public int CaptchaType
        {
            get { return _CaptchaType; }
            set { _CaptchaType = value; }
        }
    }
}
