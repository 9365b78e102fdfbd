/*
 * Plain data holder for one answer of a poll question: its id, its text and its display order,
 * plus the module and item it belongs to. Each property reads or writes its private field with no
 * checks. The integer fields start at 0, and Answer starts as null until set.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace Obdanor.Modules.EvmeNix
{
    public class EvmeNixQuesAnsInfo
    {
        public EvmeNixQuesAnsInfo()
        {
        }
        private int _AnswerID;
        private string _Answer;
        private int _AnswerOrder;

        private int _ModuleId;
        private int _ItemId;

        public int AnswerID
        {
            get { return _AnswerID; }
            set { _AnswerID = value; }
        }

        public string Answer
        {
            get { return _Answer; }
            set { _Answer = value; }
        }

        public int AnswerOrder
        {
            get { return _AnswerOrder; }
            set { _AnswerOrder = value; }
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
