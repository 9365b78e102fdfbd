/*
 * Defines the data-access contract that SliderController uses for every read and write of slider
 * items, and keeps one shared provider object behind it. The concrete provider is created by
 * reflection from the "data" provider configuration, and callers then reach it through Instance.
 */
using System.Data;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;
using DotNetNuke.Framework.Providers;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Entities.Users;

namespace Obdanor.Slider
{
    public abstract class DataProvider
    {
        private static DataProvider objProvider = null;

        /// <summary>
        /// The static constructor runs once, before the first call to Instance, so the provider
        /// exists before any query is made.
        /// </summary>
        static DataProvider()
        {
            CreateProvider();
        }

        private static void CreateProvider()
        {
            objProvider = (DataProvider)DotNetNuke.Framework.Reflection.CreateObject("data", "Obdanor.Slider", "");
        }

        public static DataProvider Instance()
        {
            return objProvider;
        }

        /// <summary>
        /// The controller maps these readers onto SliderInfo by matching column names to property
        /// names.
        /// </summary>
        public abstract IDataReader GetSliders(int ModuleId);
        public abstract IDataReader GetSlider(int ModuleId, int ItemId);
        public abstract void AddSlider(int ModuleId, string Content, int UserId, string ItemPath,string ItemTitle,string ItemSummary,string ItemDescription);
        public abstract void UpdateSlider(int ModuleId, int ItemId, string Content, int UserId, string ItemPath, string ItemTitle, string ItemSummary, string ItemDescription);
        public abstract void UpdateSliderWithOutItemPath(int ModuleId, int ItemId, string Content, int UserId, string ItemTitle, string ItemSummary, string ItemDescription);
        public abstract void DeleteSlider(int ModuleId, int ItemId);
    }
}
