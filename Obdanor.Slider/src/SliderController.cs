using System;
using System.Collections.Generic;
using System.IO;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Services.Search;
using DotNetNuke.Entities.Modules;
using System.Xml;
using DotNetNuke.Common;
using DotNetNuke.Entities.Content.Taxonomy;

namespace Obdanor.Slider
{
    public class SliderController : ISearchable, IPortable
    {
        /// <summary>
        /// get all the sliders for this module
        /// </summary>
        /// <returns></returns>
        public List<SliderInfo> GetSliders(int ModuleId)
        {
            return CBO.FillCollection<SliderInfo>(DataProvider.Instance().GetSliders(ModuleId));
        }
        /// <summary>
        /// get the slider of the given moduleId,itemId
        /// </summary>
        /// <returns></returns>
        public SliderInfo GetSlider(int ModuleId, int ItemId)
        {
            return (SliderInfo)CBO.FillObject(DataProvider.Instance().GetSlider(ModuleId, ItemId), typeof(SliderInfo));
        }
        /// <summary>
        /// Add slider
        /// </summary>
        /// <returns></returns>
        public void AddSlider(SliderInfo objSlider)
        {
            if (objSlider.Content.Trim() != "")
            {
                DataProvider.Instance().AddSlider(objSlider.ModuleId, objSlider.Content, objSlider.CreatedByUser, objSlider.ItemPath,objSlider.ItemTitle,objSlider.ItemSummary,objSlider.ItemDescription);
            }
        }
        /// <summary>
        /// update slider
        /// </summary>
        /// <returns></returns>
        public void UpdateSlider(SliderInfo objSlider) 
        {
            if (objSlider.Content.Trim() != "")
            {
                DataProvider.Instance().UpdateSlider(objSlider.ModuleId, objSlider.ItemId, objSlider.Content, objSlider.CreatedByUser, objSlider.ItemPath,objSlider.ItemTitle,objSlider.ItemSummary,objSlider.ItemDescription);
            }
        }
        /// <summary>
        /// update slider without image path
        /// </summary>
        /// <returns></returns>
        public void UpdateSliderWithOutItemPath(SliderInfo objSlider)
        {
            if (objSlider.Content.Trim() != "")
            {
                DataProvider.Instance().UpdateSliderWithOutItemPath(objSlider.ModuleId, objSlider.ItemId, objSlider.Content, objSlider.CreatedByUser,objSlider.ItemTitle,objSlider.ItemSummary,objSlider.ItemDescription);
            }
        }
        public void DeleteSlider(int ModuleId, int ItemId)
        {
            DataProvider.Instance().DeleteSlider(ModuleId, ItemId);
        }
        /// <summary>
        /// get slider details
        /// </summary>
        /// <returns></returns>
        public SliderInfo GetSliderDetail(int ModuleId, int ItemId)
        {
            return (SliderInfo)CBO.FillObject(DataProvider.Instance().GetSlider(ModuleId, ItemId), typeof(SliderInfo));
        }

        /// <summary>
        /// whether an uploaded file is an image by its extension; only images go into the web-served Images folder
        /// </summary>
        /// <returns></returns>
        public static bool IsImageFile(string filename)
        {
            return Array.IndexOf(new string[] { ".jpg", ".jpeg", ".png", ".gif", ".bmp" }, Path.GetExtension(filename).ToLowerInvariant()) != -1;
        }

        /// <summary>
        /// Builds the search items for all the sliders of a module
        /// </summary>
        /// <param name="ModInfo"></param>
        /// <returns></returns>
        public SearchItemInfoCollection GetSearchItems(ModuleInfo ModInfo)
        {
            SearchItemInfoCollection SearchItemCollection = new SearchItemInfoCollection();
            List<SliderInfo> colSliders = GetSliders(ModInfo.ModuleID);
            foreach (SliderInfo objSlider in colSliders)
            {
                SearchItemInfo SearchItem = new SearchItemInfo(ModInfo.ModuleTitle, objSlider.Content, objSlider.CreatedByUser, objSlider.CreatedDate, ModInfo.ModuleID, objSlider.ItemId.ToString(), objSlider.Content, "ItemId=" + objSlider.ItemId.ToString());
                SearchItemCollection.Add(SearchItem);
            }
            return SearchItemCollection;
        }


        /// <summary>
        /// Provide this functionality if the user wants to export a module into a template
        /// NOTE : This method exports all the slider from a particular module
        /// </summary>
        /// <param name="ModuleID"></param>
        /// <returns></returns>
        public string ExportModule(int ModuleID)
        {
            string strXML="";
            List<SliderInfo> Sliders = GetSliders(ModuleID);
            if (Sliders.Count != 0)
            {

                strXML += "<Sliders>";
                foreach (SliderInfo CurrentSlider in Sliders)
                {
                    strXML += "<Slider>";
                    strXML += "<content>" + XmlUtils.XMLEncode(CurrentSlider.Content) + "</content>";
                    strXML += "<itempath>" + XmlUtils.XMLEncode(CurrentSlider.ItemPath) + "</itempath>";
                    strXML += "<itemtitle>" + XmlUtils.XMLEncode(CurrentSlider.ItemTitle) + "</itemtitle>";
                    strXML += "<itemsummary>" + XmlUtils.XMLEncode(CurrentSlider.ItemSummary) + "</itemsummary>";
                    strXML += "<itemdescription>" + XmlUtils.XMLEncode(CurrentSlider.ItemDescription) + "</itemdescription>";
                    strXML += "</Slider>";
                }
                strXML += "</Sliders>";

            }
            return strXML;
            
        }


        /// <summary>
        /// Provide this functionality if the user wants to import a module from a template
        /// </summary>
        /// <param name="ModuleID"></param>
        public void ImportModule(int ModuleID, string Content, string Version, int UserId)
        {
            XmlNode xmlSliders = Globals.GetContent(Content, "Sliders");
            foreach (XmlNode xmlSlider in xmlSliders.SelectNodes("Slider"))
            {
                SliderInfo objslider = new SliderInfo();
                objslider.ModuleId = ModuleID;
                objslider.Content = xmlSlider.SelectSingleNode("content").InnerText;
                // A template without the item nodes leaves those fields empty.
                objslider.ItemPath = xmlSlider.SelectSingleNode("itempath")?.InnerText;
                objslider.ItemTitle = xmlSlider.SelectSingleNode("itemtitle")?.InnerText;
                objslider.ItemSummary = xmlSlider.SelectSingleNode("itemsummary")?.InnerText;
                objslider.ItemDescription = xmlSlider.SelectSingleNode("itemdescription")?.InnerText;
                objslider.CreatedByUser = UserId;
                AddSlider(objslider);
            }
        }
    }
}
