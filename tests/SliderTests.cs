/*
 * Drives the slider pages as an admin or a visitor through Browser and checks the stored items
 * through SliderController. Every upload sends the same bytes with only the file name changed, so
 * the extension decides what is taken: .png files are stored and served from
 * /DesktopModules/Slider/Images, while .aspx and .ashx uploads leave no item and no new path.
 * Items are found again by a Guid-based tag or file name, and grid rows by their index in the
 * controller's list.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Obdanor.Slider;
using Xunit;

namespace Obdanor.Tests
{
    // The slider's page view with its detail module, the item manager and the item editor, through
    // the site (slider module 2, detail module 3).
    public class SliderTests
    {
        /// <summary>
        /// The same content for every upload; only the names given to Image differ.
        /// </summary>
        private static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg==");
        private readonly SliderController sliders = new SliderController();

        private static Tuple<string, string, byte[]> Image(string id, string fileName)
        {
            return Tuple.Create(id, fileName, Png);
        }

        private SliderInfo Stored(Func<SliderInfo, bool> match)
        {
            // Single throws unless exactly one item of module 2 matches.
            return sliders.GetSliders(2).Single(match);
        }

        [Fact]
        public void AddItemThenChangeItWithoutNewImage()
        {
            string file = "sea-" + Guid.NewGuid() + ".png";
            Browser admin = new Browser("admin");
            admin.Get("ctl=Edit&mid=2");
            admin.Click("lbNewItem");
            admin.Post("lbSave", "", new[] { "tbTitle", "Sea", "tbSummary", "Blue", "tbDescription", "Waves" }, Image("fuItem", file));
            // After saving, the manager page is back, with its lbImageUpload control.
            Assert.Contains("lbImageUpload", admin.Html);
            SliderInfo item = Stored(i => i.ItemPath == file);
            Assert.Equal(new[] { "Sea", "Blue", "Waves" }, new[] { item.ItemTitle, item.ItemSummary, item.ItemDescription });
            // Fetching the image checks that it was written where the site serves it, because Read
            // throws on a failing status.
            admin.GetPath("/DesktopModules/Slider/Images/" + file);
            // The page view refers to the image through the module's src folder and ../Images.
            Assert.Contains("/DesktopModules/Slider/src/../Images/" + file, admin.Get(""));

            admin.Get("ctl=EditItem&mid=2&ItemId=" + item.ItemId);
            Assert.Contains("value=\"Sea\"", admin.Html);
            // An .aspx file leaves the stored path at the first file, but the title change is
            // still saved.
            admin.Post("lbSave", "", new[] { "tbTitle", "Sea at night" }, Image("fuItem", "sea-" + item.ItemId + ".aspx"));
            Assert.Equal(file, Stored(i => i.ItemId == item.ItemId).ItemPath);
            Assert.Equal("Sea at night", Stored(i => i.ItemId == item.ItemId).ItemTitle);
        }

        [Fact]
        public void ManagerUploadsSeveralImagesAsItems()
        {
            string tag = Guid.NewGuid().ToString("N");
            Browser admin = new Browser("admin");
            admin.Get("ctl=Edit&mid=2");
            // Three files under one multi-upload id in a single post. An accepted file becomes an
            // item titled with its name minus the extension, and the second item's description is
            // that same text.
            admin.Post("lbImageUpload", "", new string[0], Image("my_file_element", "one" + tag + ".png"), Image("my_file_element", "two" + tag + ".png"), Image("my_file_element", "three" + tag + ".aspx"));
            Assert.Equal("one" + tag + ".png", Stored(i => i.ItemTitle == "one" + tag).ItemPath);
            Assert.Equal("two" + tag, Stored(i => i.ItemTitle == "two" + tag).ItemDescription);
            Assert.Contains("two" + tag, admin.Html);
            // The .aspx file makes no item.
            Assert.DoesNotContain(sliders.GetSliders(2), i => i.ItemTitle == "three" + tag);
        }

        [Fact]
        public void GridEditsWithAndWithoutImageAndDeletes()
        {
            string tag = Guid.NewGuid().ToString("N");
            sliders.AddSlider(new SliderInfo { ModuleId = 2, Content = "c", ItemPath = "keep.png", ItemTitle = tag });
            int itemId = Stored(i => i.ItemTitle == tag).ItemId;
            Browser admin = new Browser("admin");
            // Evaluated at each use, from the controller's current list order.
            Func<string> row = () => sliders.GetSliders(2).FindIndex(i => i.ItemId == itemId).ToString();
            // In edit mode the row's Update link posts back as a button of its own.
            Func<string> update = () => Regex.Match(admin.Html, "__doPostBack\\(&#39;(ctr2\\$gvItemList\\$ctl\\d+\\$ctl00)&#39;").Groups[1].Value;
            admin.Get("ctl=Edit&mid=2");
            admin.Post("gvItemList", "Edit$" + row(), new string[0]);
            // Without a file the update changes title, summary and description and keeps keep.png.
            admin.Post(update(), "", new[] { "tbItemTitle", tag + "b", "tbItemSummary", "S", "tbItemDescription", "D" });
            Assert.Equal(new[] { tag + "b", "S", "D", "keep.png" }, new[] { Stored(i => i.ItemId == itemId) }.SelectMany(i => new[] { i.ItemTitle, i.ItemSummary, i.ItemDescription, i.ItemPath }));

            admin.Post("gvItemList", "Edit$" + row(), new string[0]);
            // An .ashx file is not taken, so the path stays keep.png.
            admin.Post(update(), "", new string[0], Image("fuImageEdit", tag + ".ashx"));
            Assert.Equal("keep.png", Stored(i => i.ItemId == itemId).ItemPath);
            admin.Post("gvItemList", "Edit$" + row(), new string[0]);
            admin.Post(update(), "", new string[0], Image("fuImageEdit", tag + ".png"));
            // A .png file replaces the path with its own name and is then served.
            Assert.Equal(tag + ".png", Stored(i => i.ItemId == itemId).ItemPath);
            admin.GetPath("/DesktopModules/Slider/Images/" + tag + ".png");

            admin.Get("ctl=Edit&mid=2");
            admin.Post("gvItemList", "Delete$" + row(), new string[0]);
            Assert.DoesNotContain(tag, admin.Html);
            // Delete on the item's row removes it from both the grid and storage.
            Assert.Null(sliders.GetSlider(2, itemId));
        }

        [Fact]
        public void SevenItemsMakeThreeSlidesAndTheDetailShowsTheChosenOne()
        {
            // Module 2 is emptied first so that exactly the seven items below exist, 1.png to
            // 7.png in order.
            foreach (SliderInfo old in sliders.GetSliders(2)) sliders.DeleteSlider(2, old.ItemId);
            for (int i = 1; i <= 7; i++) sliders.AddSlider(new SliderInfo { ModuleId = 2, Content = "c", ItemPath = i + ".png", ItemTitle = "Item " + i, ItemSummary = "Summary " + i, ItemDescription = "Description " + i });
            Browser visitor = new Browser();
            visitor.Get("");
            // Seven items give three <li> slides, and colspan='3' appears twice.
            Assert.Equal(3, Regex.Matches(visitor.Html, "<li>").Count);
            Assert.Equal(2, Regex.Matches(visitor.Html, "colspan='3'").Count);
            // Before any choice, detail module 3 shows the first item's title.
            Assert.Contains("ctr3_lblTitle\" class=\"Head\">Item 1<", visitor.Html);

            // Index 4 is Item 5, as long as the list keeps the order of adding.
            int fifth = sliders.GetSliders(2)[4].ItemId;
            Assert.Contains("showItem(" + fifth + ")", visitor.Html);
            // Posting Button1 with the hidden field hd set to that id chooses the item, and the
            // detail then shows item 5's title, description and image.
            visitor.Submit("Button1", "hd", fifth.ToString());
            Assert.Contains("ctr3_lblTitle\" class=\"Head\">Item 5<", visitor.Html);
            Assert.Contains("Description 5", visitor.Html);
            Assert.Contains("Images/5.png", visitor.Html);
        }
    }
}
