/*
 * Uses the EvmeNixController and SliderController as plain objects, with no site in between, and
 * checks what they store and return. AddPoll is the shared setup: it adds a poll and reads back
 * the module's current poll, which gives the tests its ItemId. Module ids 101 to 107 are used for
 * polls and 201 to 207 for sliders, so rows from different tests don't show up in each other's
 * checks.
 */
using System;
using System.Linq;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Services.Search;
using Obdanor.Modules.EvmeNix;
using Obdanor.Slider;
using Xunit;

namespace Obdanor.Tests
{
    // Through the business controllers as the portal calls them, against the PostgreSQL database.
    // Each test works on module ids of its own.
    public class ControllerTests
    {
        private readonly EvmeNixController polls = new EvmeNixController();
        private readonly SliderController sliders = new SliderController();

        private EvmeNixInfo AddPoll(int moduleId, string content, string title)
        {
            // CreatedByUser 2 is the Author that SearchItemInfoCheck later expects.
            polls.AddEvmeNix(new EvmeNixInfo { ModuleId = moduleId, Content = content, CreatedByUser = 2, PollTitle = title, StartDate = new DateTime(2026, 1, 2), EndDate = new DateTime(2026, 2, 3) });
            // The current poll is the module's newest, as CurrentPollIsTheModulesNewest checks, so
            // this is the poll just added.
            return polls.GetEvmeNixQues(moduleId);
        }

        [Fact]
        public void PollExportImportRoundTrip()
        {
            AddPoll(101, "Fish & <chips>", "a");
            AddPoll(101, "Second", "b");
            // Export carries only each poll's content, XML-escaped, with one EvmeNix element per
            // poll in the order they were added.
            string xml = polls.ExportModule(101);
            Assert.Equal("<EvmeNixs><EvmeNix><content>Fish &amp; &lt;chips&gt;</content></EvmeNix><EvmeNix><content>Second</content></EvmeNix></EvmeNixs>", xml);
            polls.ImportModule(102, xml, "5.0", 2);
            // Exporting the imported module again must give the same text.
            Assert.Equal(xml, polls.ExportModule(102));
            // The width is not in the XML, yet the imported poll reads 10.
            Assert.Equal(10, polls.GetEvmeNixs(102)[0].MaxBarGraphWidth);
        }

        [Fact]
        public void PollSearchItems()
        {
            EvmeNixInfo poll = AddPoll(103, "Favourite colour", "Colours");
            // The one search item takes its content from the poll's content, not its title, and
            // its title from the module title.
            SearchItemInfoCheck(polls.GetSearchItems(new ModuleInfo { ModuleID = 103, ModuleTitle = "Poll" }), poll.ItemId, "Favourite colour", "Poll");
        }

        [Fact]
        public void SliderExportImportRoundTrip()
        {
            sliders.AddSlider(new SliderInfo { ModuleId = 201, Content = "Sea \"view\"", CreatedByUser = 2, ItemPath = "sea.png", ItemTitle = "Sea", ItemSummary = "Blue", ItemDescription = "Waves & sand" });
            string xml = sliders.ExportModule(201);
            // Slider export also escapes quotes as &quot; and carries the path, title, summary and
            // description.
            Assert.Equal("<Sliders><Slider><content>Sea &quot;view&quot;</content><itempath>sea.png</itempath><itemtitle>Sea</itemtitle><itemsummary>Blue</itemsummary><itemdescription>Waves &amp; sand</itemdescription></Slider></Sliders>", xml);
            sliders.ImportModule(202, xml, "5.0", 2);
            Assert.Equal(xml, sliders.ExportModule(202));
            // After import the description is unescaped again.
            Assert.Equal("Waves & sand", sliders.GetSliders(202)[0].ItemDescription);
        }

        [Fact]
        public void SliderSearchItems()
        {
            sliders.AddSlider(new SliderInfo { ModuleId = 203, Content = "Mountains", CreatedByUser = 2, ItemPath = "m.png" });
            int itemId = sliders.GetSliders(203)[0].ItemId;
            SearchItemInfoCheck(sliders.GetSearchItems(new ModuleInfo { ModuleID = 203, ModuleTitle = "Slider" }), itemId, "Mountains", "Slider");
        }

        private static void SearchItemInfoCheck(SearchItemInfoCollection items, int itemId, string content, string title)
        {
            // Exactly one item per module. Author matches the CreatedByUser of 2 used in setup,
            // SearchKey is the id as text, and GUID is "ItemId=" plus the id, for example
            // "ItemId=42". PubDate must lie within the last hour.
            var item = Assert.Single(items);
            Assert.Equal(title, item.Title);
            Assert.Equal(content, item.Content);
            Assert.Equal(2, item.Author);
            Assert.Equal(itemId.ToString(), item.SearchKey);
            Assert.Equal("ItemId=" + itemId, item.GUID);
            Assert.True(item.PubDate > DateTime.Now.AddHours(-1));
        }

        [Fact]
        public void PollRulesKeepBlankOrUnboundRowsOut()
        {
            EvmeNixInfo poll = AddPoll(104, "Content", "Title");
            polls.AddEvmeNixQuesAns(new EvmeNixQuesAnsInfo { Answer = "", AnswerOrder = 0, ModuleId = 104, ItemId = poll.ItemId });
            polls.AddEvmeNixQuesAns(new EvmeNixQuesAnsInfo { Answer = "Yes", AnswerOrder = 1, ModuleId = 104, ItemId = poll.ItemId });
            // The answer with empty text is not stored, so only the order-1 "Yes" row remains.
            var answer = Assert.Single(polls.GetEvmeNixQuesAnss(104));
            Assert.Equal(1, answer.AnswerOrder);

            polls.AddZalnebexPollVote(new ZalnebexPollVoteInfo { AnswerId = 0, CreatedByUser = 3, ModuleId = 104, ItemId = poll.ItemId });
            // A vote with AnswerId 0 is dropped, while one naming a stored answer is kept and
            // found by module, item and user 3.
            Assert.Empty(polls.GetZalnebexPollVotes(104));
            polls.AddZalnebexPollVote(new ZalnebexPollVoteInfo { AnswerId = answer.AnswerID, CreatedByUser = 3, ModuleId = 104, ItemId = poll.ItemId });
            Assert.Equal(answer.AnswerID, polls.GetEvmeNixUser(104, poll.ItemId, 3).AnswerId);

            polls.AddZalnebexPollComment(new ZalnebexPollCommentInfo { Message = "lost", ModuleId = 104, ItemId = 0 });
            // A comment bound to ItemId 0 is not stored.
            Assert.Empty(polls.GetZalnebexPollComment(104, 0));

            poll.Content = "  ";
            poll.PollTitle = "Changed";
            // Blank content stops this update even though the title changed.
            polls.UpdateEvmeNix(poll);
            poll.ItemId = 0;
            // ItemId 0 binds the detail and setting updates to no poll, so neither changes the
            // stored row.
            polls.UpdateZalnebexPollDetail(poll);
            poll.IsGraph = 1;
            polls.UpdateZalnebexPollSetting(poll);
            EvmeNixInfo stored = Assert.Single(polls.GetEvmeNixs(104));
            // So the title and IsGraph still hold their first values.
            Assert.Equal("Title", stored.PollTitle);
            Assert.Equal(0, stored.IsGraph);
        }

        [Fact]
        public void CurrentPollIsTheModulesNewest()
        {
            // Modules 105 and 106 are interleaved to show that the current poll is chosen within
            // each module.
            AddPoll(105, "c", "Older");
            AddPoll(106, "c", "Other module");
            AddPoll(105, "c", "Newest");
            AddPoll(106, "c", "Other module again");
            Assert.Equal("Newest", polls.GetEvmeNixQues(105).PollTitle);
            // A module without rows gives null as its current poll and an empty string on export,
            // not an empty root element; polls and sliders behave alike.
            Assert.Null(polls.GetEvmeNixQues(107));
            Assert.Equal("", polls.ExportModule(107));
            Assert.Equal("", sliders.ExportModule(207));
        }

        [Fact]
        public void SliderRules()
        {
            sliders.AddSlider(new SliderInfo { ModuleId = 204, Content = " ", ItemPath = "x.png" });
            // Content made only of whitespace is not stored.
            Assert.Empty(sliders.GetSliders(204));
            sliders.AddSlider(new SliderInfo { ModuleId = 204, Content = "c", ItemPath = "keep.png", ItemTitle = "Old" });
            SliderInfo item = sliders.GetSliders(204).Single();
            item.ItemTitle = "New";
            item.ItemPath = "";
            // Takes the other fields but keeps the stored path, so the blank ItemPath here is
            // ignored.
            sliders.UpdateSliderWithOutItemPath(item);
            SliderInfo stored = sliders.GetSliderDetail(204, item.ItemId);
            Assert.Equal("New", stored.ItemTitle);
            Assert.Equal("keep.png", stored.ItemPath);
        }
    }
}
