/*
 * Drives a poll module end to end through Browser sessions. Each test builds a fresh two-answer
 * poll with NewPoll and submits the vote form through the lbValidateCaptcha button. It then checks
 * the rendered HTML, the votes and comments read back through EvmeNixController, and the mail
 * captured by MailSink. NewPoll must run first in every test, because it sets itemId and
 * answerIds, which Votes and the posted form values rely on. xUnit builds one instance per test,
 * so each test gets its own MailSink, disposed afterwards.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using DotNetNuke.Entities.Modules;
using Obdanor.Modules.EvmeNix;
using Xunit;

namespace Obdanor.Tests
{
    // Voting on the page view and the results page, through the site as its users.
    public class VoteTests : IDisposable
    {
        /// <summary>
        /// Seeds polls and reads back stored votes and comments, so assertions check saved data and
        /// not only the page.
        /// </summary>
        private readonly EvmeNixController polls = new EvmeNixController();
        /// <summary>
        /// Holds only the mail sent during this test's instance.
        /// </summary>
        private readonly MailSink mail = new MailSink();
        /// <summary>
        /// Set by NewPoll; it ties answers, votes and comments to the current poll.
        /// </summary>
        private int itemId;
        /// <summary>
        /// Tests treat index 0 as Red and index 1 as Blue.
        /// </summary>
        private int[] answerIds;

        public void Dispose()
        {
            mail.Dispose();
        }

        /// <summary>Makes the module's current poll and lets these roles vote.</summary>
        private void NewPoll(string roles, int selectionType, int isPostComment, int isCaptcha, int captchaType)
        {
            // Tests pass comma-terminated lists such as "1," or "1,-3,", or an empty string;
            // adding -3 is what lets an anonymous Browser see the form.
            new ModuleController().UpdateModuleSetting(1, "EvmeNix_Settings", roles);
            // The Guid keeps the title unique, so the mail check matches this poll.
            polls.AddEvmeNix(new EvmeNixInfo { ModuleId = 1, Content = "Poll", PollTitle = "Colours " + Guid.NewGuid(), Question = "Which colour?", StartDate = DateTime.Today, EndDate = DateTime.Today,
                SelectionType = selectionType, IsGraph = 1, IsPostComment = isPostComment, IsCaptcha = isCaptcha, CaptchaType = captchaType });
            // Assumes the module's current poll is the one just added.
            itemId = polls.GetEvmeNixQues(1).ItemId;
            for (int i = 0; i < 2; i++) polls.AddEvmeNixQuesAns(new EvmeNixQuesAnsInfo { Answer = i == 0 ? "Red" : "Blue", AnswerOrder = i, ModuleId = 1, ItemId = itemId });
            // Filters by itemId because module 1 keeps answers from earlier polls.
            answerIds = polls.GetEvmeNixQuesAnss(1).Where(a => a.ItemId == itemId).Select(a => a.AnswerID).ToArray();
        }

        private int[] Votes()
        {
            // Returns one entry per stored answer, so a two-box multiple-choice vote yields two
            // entries.
            return polls.GetZalnebexPollVotes(1).Where(v => v.ItemId == itemId).Select(v => v.AnswerId).ToArray();
        }

        [Fact]
        public void RegisteredUserVotesWithCommentThenSeesResultsOnly()
        {
            // Single choice, comments on, no captcha, with only role 1 allowed.
            NewPoll("1,", 0, 1, 0, 0);
            Browser user = new Browser("user");
            Assert.Contains("type=\"radio\"", user.Html);
            Assert.DoesNotContain("tbName", user.Html);
            // Posting a comment without an answer redisplays the form and stores no vote and sends
            // no mail.
            user.Click("lbValidateCaptcha", "tbMsg", "No answer");
            Assert.Contains("type=\"radio\"", user.Html);
            Assert.Empty(Votes());
            Assert.Empty(mail.Messages);
            // Arguments after the button are name/value pairs; one vote for Blue makes 100.00%.
            user.Click("lbValidateCaptcha", "RadioButtonList1", answerIds[1].ToString(), "tbMsg", "Blue is calm");
            Assert.Contains("100.00%", user.Html);
            Assert.Contains("Blue is calm", user.Html);
            Assert.Equal(new[] { answerIds[1] }, Votes());
            // The comment is expected under user id 3 for the "user" login.
            Assert.Equal(3, polls.GetZalnebexPollComment(1, itemId).Single().CreatedByUser);
            string message = Assert.Single(mail.Messages);
            Assert.Contains("To: user@localhost", message);
            Assert.Contains(polls.GetEvmeNixQues(1).PollTitle, message);
            Assert.Contains("Answer:<td><td>Blue", message);
            Assert.Contains("Blue is calm", message);

            // Reloading after voting shows results only.
            user.Get("");
            Assert.DoesNotContain("type=\"radio\"", user.Html);
            Assert.Contains("100.00%", user.Html);
        }

        [Fact]
        public void MultipleChoiceVotesEveryCheckedAnswer()
        {
            // Empty roles and multiple choice; host still gets the form.
            NewPoll("", 1, 0, 0, 0);
            Browser host = new Browser("host");
            Assert.Contains("type=\"checkbox\"", host.Html);
            host.Click("lbValidateCaptcha");
            Assert.Contains("type=\"checkbox\"", host.Html);
            // Each checked answer gets one of two votes, so 50.00% appears twice.
            host.Click("lbValidateCaptcha", "CheckBoxList1$0", answerIds[0].ToString(), "CheckBoxList1$1", answerIds[1].ToString());
            Assert.Equal(2, Regex.Matches(host.Html, "50.00%").Count);
            // Sorted because the order of stored votes isn't asserted.
            Assert.Equal(answerIds, Votes().OrderBy(a => a));
        }

        [Fact]
        public void OnlyAllowedRolesVoteAndAnonymousOnlyOnce()
        {
            NewPoll("12,", 0, 1, 0, 0);
            Assert.DoesNotContain("type=\"radio\"", new Browser("user").Html);
            new ModuleController().UpdateModuleSetting(1, "EvmeNix_Settings", "1,");
            Assert.DoesNotContain("type=\"radio\"", new Browser().Get(""));
            new ModuleController().UpdateModuleSetting(1, "EvmeNix_Settings", "1,-3,");
            Browser visitor = new Browser();
            visitor.Get("");
            // Anonymous votes carry name, email and location fields.
            visitor.Click("lbValidateCaptcha", "RadioButtonList1", answerIds[0].ToString(), "tbMsg", "Hi", "tbName", "Ann", "tbEmail", "ann@localhost", "tbLocation", "Here");
            Assert.Equal("127.0.0.1", polls.GetZalnebexPollUserIp(1, itemId, "127.0.0.1").IpAddress);
            // No mail is expected for the anonymous vote, even with an email given.
            Assert.Empty(mail.Messages);
            // A fresh Browser from the same address is still blocked, so the block follows the IP.
            Assert.DoesNotContain("type=\"radio\"", new Browser().Get(""));
            Browser forwarded = new Browser();
            forwarded.Header("X-Forwarded-For", "127.0.0.2");
            // A different X-Forwarded-For address doesn't get past the block.
            Assert.DoesNotContain("type=\"radio\"", forwarded.Get(""));
        }

        [Fact]
        public void MathCaptchaMustBeSolved()
        {
            // Captcha type 0 is the maths question.
            NewPoll("1,", 0, 0, 1, 0);
            Browser user = new Browser("user");
            Assert.DoesNotContain("class=\"captcha\"", user.Html);
            // Submits the sum plus one; for example, 3 and 4 on the page post 8.
            user.Click("lbValidateCaptcha", "RadioButtonList1", answerIds[0].ToString(), "TextBox1", (Sum(user.Html) + 1).ToString());
            Assert.Contains("Wrong answer, please try again.", user.Html);
            Assert.Empty(Votes());
            // Reads the numbers from the page shown after the wrong answer.
            user.Click("lbValidateCaptcha", "RadioButtonList1", answerIds[0].ToString(), "TextBox1", Sum(user.Html).ToString());
            Assert.Equal(new[] { answerIds[0] }, Votes());
        }

        private static int Sum(string html)
        {
            // Adds the digits inside Label2 and Label4; ">3<" and ">4<" give 7. int.Parse throws
            // if either is missing.
            return int.Parse(Regex.Match(html, "Label2\">(\\d+)<").Groups[1].Value) + int.Parse(Regex.Match(html, "Label4\">(\\d+)<").Groups[1].Value);
        }

        [Fact]
        public void ImageCaptchaMustBeSolved()
        {
            // Captcha type 1 shows a code instead of the maths box.
            NewPoll("1,", 0, 0, 1, 1);
            Browser user = new Browser("user");
            Assert.DoesNotContain("TextBox1", user.Html);
            user.Click("lbValidateCaptcha", "RadioButtonList1", answerIds[0].ToString(), "ctlCaptcha$answer", "wrong");
            Assert.Empty(Votes());
            // Takes the code from the captcha element's text.
            string code = Regex.Match(user.Html, "class=\"captcha\">(\\w+)<").Groups[1].Value;
            user.Click("lbValidateCaptcha", "RadioButtonList1", answerIds[0].ToString(), "ctlCaptcha$answer", code);
            Assert.Equal(new[] { answerIds[0] }, Votes());
        }

        [Fact]
        public void ResultsPageShowsPercentagesAndComments()
        {
            NewPoll("1,-3,", 0, 1, 0, 0);
            // Its user id is expected to map to no account, so the row shows the stored Name and
            // blanks.
            polls.AddZalnebexPollComment(new ZalnebexPollCommentInfo { CreatedByUser = 99, Message = "Gone user", Name = "Old", ModuleId = 1, ItemId = itemId });
            new Browser("user").Click("lbValidateCaptcha", "RadioButtonList1", answerIds[0].ToString(), "tbMsg", "Red!");
            Browser visitor = new Browser();
            visitor.Get("");
            visitor.Click("lbValidateCaptcha", "RadioButtonList1", answerIds[1].ToString(), "tbMsg", "Blue!", "tbName", "Ann", "tbEmail", "ann@localhost", "tbLocation", "Here");
            Browser admin = new Browser("admin");
            admin.Get("ctl=Edit&mid=1");
            // Posts Select$n for this poll's index in GetEvmeNixs order.
            admin.Post("gvPollList", "Select$" + polls.GetEvmeNixs(1).FindIndex(p => p.ItemId == itemId), new string[0]);
            Assert.Contains("ctl=ViewPoll", admin.Html);
            // The results page rounds to whole percent, unlike the vote page's 50.00%.
            Assert.Equal(2, Regex.Matches(admin.Html, ">50%<").Count);
            // The registered voter's name, email and location come from the account, since the
            // form sent none.
            Assert.Matches("<td>Registered User</td><td>user@localhost</td><td>Userburg</td><td>Red!</td>", admin.Html);
            Assert.Matches("<td>Ann</td><td>ann@localhost</td><td>Here</td><td>Blue!</td>", admin.Html);
            Assert.Matches("<td>Old</td><td>&nbsp;</td><td>&nbsp;</td><td>Gone user</td>", admin.Html);
        }
    }
}
