/*
 * One theory, run for modules 1 and 2: an admin saves a template on the settings page and finds
 * it, HTML-encoded, after a reload.
 */
using System;
using Xunit;

namespace Obdanor.Tests
{
    // Through the site over HTTP, as a user in a browser.
    public class SiteTests
    {
        [Theory]
        [InlineData(1)]
        [InlineData(2)]
        public void AdminSavesModuleTemplateInSettings(int moduleId)
        {
            Browser admin = new Browser("admin");
            // The Guid makes the check see this save, not an earlier one.
            string template = "<b>template " + Guid.NewGuid() + "</b>";
            admin.Get("ctl=Settings&mid=" + moduleId);
            admin.Submit("cmdUpdate", "txtTemplate", template);
            admin.Get("ctl=Settings&mid=" + moduleId);
            Assert.Contains(System.Net.WebUtility.HtmlEncode(template), admin.Html);
        }
    }
}
