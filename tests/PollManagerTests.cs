/*
 * Works the poll pages of module 1 through Browser and reads what was stored back through
 * EvmeNixController. NewPoll is the shared walk through the wizard: it opens the manager, starts a
 * poll, fills the question tab, sends the settings and leaves the browser on the answers step,
 * where callers add answers and save. Titles carry a new Guid so Stored can pick out this test's
 * poll; Single throws if no poll, or more than one, has that title. Row numbers for grid commands
 * are taken from the controller's list order, which the tests treat as the grid's order.
 */
using System;
using System.Data;
using System.Linq;
using Obdanor.Modules.EvmeNix;
using Xunit;

namespace Obdanor.Tests
{
    // The poll manager, the poll editor and AddPoll.ashx, through the site as an admin.
    public class PollManagerTests
    {
        private readonly EvmeNixController polls = new EvmeNixController();

        private EvmeNixInfo Stored(string title)
        {
            return polls.GetEvmeNixs(1).Single(p => p.PollTitle == title);
        }

        private string[] Answers(EvmeNixInfo poll)
        {
            DataTable answers = new DataTable();
            // Answer texts come from the first column of the reader, in the order returned.
            answers.Load(polls.GetEvmeNixAnswerOnly(1, poll.ItemId));
            return answers.Rows.Cast<DataRow>().Select(r => (string)r[0]).ToArray();
        }

        /// <summary>Opens New Poll from the manager and fills the question and settings tabs.</summary>
        internal static Browser NewPoll(string title, params string[] settings)
        {
            Browser admin = new Browser("admin");
            admin.Get("ctl=Edit&mid=1");
            admin.Click("lbNewPoll");
            // Dates are month/day/year text, so "12/31/2026" is stored as 31 December 2026, as
            // CreatePollWithAnswers checks.
            admin.Click("lbNext1", "tbPollTitle", title, "tbStartDate", "1/2/2026", "tbEndDate", "12/31/2026", "tbQuestion", "Which colour?", "tbInformation", "Pick one");
            // settings are id/value pairs for the settings tab; with none, the tab's own values
            // are kept.
            admin.Click("lbNext2", settings);
            return admin;
        }

        [Fact]
        public void CreatePollWithAnswers()
        {
            string title = "Create " + Guid.NewGuid();
            // Checkboxes are ticked by sending "on", and each reads back as 1.
            Browser admin = NewPoll(title, "rblSelectionType", "1", "cbIsGraph", "on", "ddlMaxBarGraphWidth", "7", "cbIsPostComment", "on", "cbIsCaptcha", "on", "rblCaptchaType", "1");
            foreach (string answer in new[] { "Red", "Green", "Blue" }) admin.Click("lbAdd", "tbAnswer", answer);
            // Delete$1 removes the second grid row, Green, so only Red and Blue are saved.
            admin.Post("gvAnsList", "Delete$1", new string[0]);
            admin.Click("lbSave");
            // After saving, the manager page is shown again and lists the new poll.
            Assert.Contains("lbNewPoll", admin.Html);
            Assert.Contains(title, admin.Html);
            EvmeNixInfo poll = Stored(title);
            Assert.Equal(new DateTime(2026, 12, 31), poll.EndDate);
            Assert.Equal("Which colour?", poll.Question);
            // Order: SelectionType, IsGraph, MaxBarGraphWidth, IsPostComment, IsCaptcha,
            // CaptchaType; the width is 7 from the drop-down and every other value is 1.
            Assert.Equal(new[] { 1, 1, 7, 1, 1, 1 }, new[] { poll.SelectionType, poll.IsGraph, poll.MaxBarGraphWidth, poll.IsPostComment, poll.IsCaptcha, poll.CaptchaType });
            Assert.Equal(new[] { "Red", "Blue" }, Answers(poll));
        }

        [Fact]
        public void ChangePollTabByTab()
        {
            string title = "Change " + Guid.NewGuid();
            Browser admin = NewPoll(title, "cbIsGraph", "on", "ddlMaxBarGraphWidth", "3");
            admin.Click("lbAdd", "tbAnswer", "Old");
            admin.Click("lbSave");
            // The poll's index in the controller's list serves as the grid row for Edit$.
            int row = Array.IndexOf(polls.GetEvmeNixs(1).Select(p => p.PollTitle).ToArray(), title);
            admin.Post("gvPollList", "Edit$" + row, new string[0]);
            Assert.Contains("value=\"" + title + "\"", admin.Html);
            Assert.Contains("value=\"1/2/2026\"", admin.Html);
            // Editing opens the question tab filled with the stored title and start date, with
            // per-tab update links instead of lbSave.
            Assert.DoesNotContain("lbSave", admin.Html);

            admin.Click("lbUpdatePoll", "tbPollTitle", title + " changed", "tbQuestion", "New question?");
            Assert.Contains("Poll Question Updated Successfully", admin.Html);
            admin.Click("lbSettingLink");
            // The settings tab shows the stored width 3 as selected.
            Assert.Contains("<option selected=\"selected\" value=\"3\">3</option>", admin.Html);
            // null unticks the graph box, so IsGraph becomes 0 while comments are switched on.
            admin.Click("lbUpdateSetting", "cbIsGraph", null, "cbIsPostComment", "on");
            admin.Click("lbAnswerLink");
            Assert.Contains("Old", admin.Html);
            // Delete$0 removes Old before New is added, so New is the only answer stored.
            admin.Post("gvAnsList", "Delete$0", new string[0]);
            admin.Click("lbAdd", "tbAnswer", "New");
            admin.Click("lbUpdateAnswer");
            Assert.Contains("Poll Answers Updated Successfully", admin.Html);

            EvmeNixInfo poll = Stored(title + " changed");
            Assert.Equal("New question?", poll.Question);
            Assert.Equal(new[] { 0, 1 }, new[] { poll.IsGraph, poll.IsPostComment });
            Assert.Equal(new[] { "New" }, Answers(poll));
        }

        [Fact]
        public void DeletePoll()
        {
            string title = "Delete " + Guid.NewGuid();
            Browser admin = NewPoll(title);
            admin.Click("lbAdd", "tbAnswer", "Gone");
            admin.Click("lbSave");
            EvmeNixInfo poll = Stored(title);
            int row = polls.GetEvmeNixs(1).FindIndex(p => p.ItemId == poll.ItemId);
            admin.Post("gvPollList", "Delete$" + row, new string[0]);
            Assert.DoesNotContain(title, admin.Html);
            // Deleting the row removes both the poll and its answers.
            Assert.Null(polls.GetEvmeNix(1, poll.ItemId));
            Assert.Empty(Answers(poll));
        }

        [Fact]
        public void VotePermissionsAreKept()
        {
            Browser admin = new Browser("admin");
            admin.Get("ctl=Edit&mid=1");
            // Grid rows are told apart by their ctlNN prefix: rows 03 and 06 are given the vote
            // permission and row 04 loses it.
            admin.Click("lbSavePermission", "ctl03$chkIsVotePermission", "on", "ctl04$chkIsVotePermission", null, "ctl06$chkIsVotePermission", "on");
            Assert.Contains("Permissions Saved Successfully", admin.Html);
            admin.Get("ctl=Edit&mid=1");
            // After a fresh load, the ctl02 row comes back disabled and checked, and rows 03, 04
            // and 06 show what was saved.
            Assert.Matches("ctl02\\$chkIsVotePermission\" disabled=\"disabled\" checked=\"checked\"", admin.Html);
            Assert.Matches("ctl03\\$chkIsVotePermission\" checked=\"checked\"", admin.Html);
            Assert.DoesNotMatch("ctl04\\$chkIsVotePermission\" checked", admin.Html);
            Assert.Matches("ctl06\\$chkIsVotePermission\" checked=\"checked\"", admin.Html);
        }

        [Fact]
        public void AddPollFromRequestValues()
        {
            string title = "Ashx " + Guid.NewGuid();
            // An anonymous Browser calls the handler with each poll field as a query value; the
            // flags are sent as "true" or "false".
            new Browser().GetPath("/DesktopModules/EvmeNix/src/AddPoll.ashx?mid=1&PollTitle=" + Uri.EscapeDataString(title) + "&StartDate=3/4/2026&EndDate=4/5/2026&Question=Q&Information=I"
                + "&SelectionType=1&ResultSecurity=0&IsGraph=true&MaxBarGraphWidth=6&IsPostComment=false&IsCaptcha=true&CaptchaType=0");
            EvmeNixInfo poll = Stored(title);
            Assert.Equal(new DateTime(2026, 3, 4), poll.StartDate);
            // IsGraph and IsCaptcha "true" become 1, IsPostComment "false" becomes 0, and
            // CaptchaType 0 stays 0.
            Assert.Equal(new[] { 1, 1, 6, 0, 1, 0 }, new[] { poll.SelectionType, poll.IsGraph, poll.MaxBarGraphWidth, poll.IsPostComment, poll.IsCaptcha, poll.CaptchaType });
        }

        [Fact]
        public void EmptyAnswerRowKeepsItsOrderNumber()
        {
            string title = "Empty row " + Guid.NewGuid();
            Browser admin = NewPoll(title);
            foreach (string answer in new[] { "First", "", "Third" }) admin.Click("lbAdd", "tbAnswer", answer);
            admin.Click("lbSave");
            EvmeNixInfo poll = Stored(title);
            // The empty middle answer is not stored, and the others keep orders 0 and 2 rather
            // than being renumbered.
            Assert.Equal(new[] { 0, 2 }, polls.GetEvmeNixQuesAnss(1).Where(a => a.ItemId == poll.ItemId).Select(a => a.AnswerOrder));
        }

        [Fact]
        public void PollWithGraphsOffLoadsWithWidthFive()
        {
            string title = "No graph " + Guid.NewGuid();
            Browser admin = NewPoll(title, "ddlMaxBarGraphWidth", "9");
            admin.Click("lbSave");
            // The chosen width of 9 is stored as given.
            Assert.Equal(9, Stored(title).MaxBarGraphWidth);
            admin.Get("ctl=EditPoll&mid=1&ItemId=" + Stored(title).ItemId);
            admin.Click("lbSettingLink");
            // When the editor loads the poll, its settings tab shows 5 selected and a block hidden
            // with display:none, not the stored 9.
            Assert.Contains("<option selected=\"selected\" value=\"5\">5</option>", admin.Html);
            Assert.Contains("style=\"display:none;\"", admin.Html);
        }
    }
}
