// Stand-in for AjaxControlToolkit's CalendarExtender: it sits beside the text box that it names,
// and the date is typed into that box as M/d/yyyy.
using System.Web.UI;

namespace AjaxControlToolkit
{
    public class CalendarExtender : Control
    {
        public string TargetControlID { get; set; }
        public string Format { get; set; }
    }
}
