/*
 * Holds one slider item as a plain property bag. SliderController fills it from provider readers
 * by property name and passes its fields to the provider on add and update.
 */
using System;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Services.Tokens;

namespace Obdanor.Slider
{
    /// <summary>
    /// define variables for Slider
    /// </summary>
    public class SliderInfo
    {
        /// <summary>
        /// The parameterless constructor lets the object be created empty and then filled one
        /// property at a time.
        /// </summary>
        public SliderInfo()
        {
            
        }

        int _ModuleId;
        int _ItemId;
        /// <summary>
        /// After trimming, Content must not be blank, or the controller's add and update calls skip
        /// the database write. The pages set it to a localized default text.
        /// </summary>
        string _Content;
        int _CreatedByUser;
        DateTime _CreatedDate;
        string _CreatedByUserName;
        /// <summary>
        /// The upload pages store only a file name here, prefixed with a GUID when that name
        /// already exists under DesktopModules/Slider/Images/.
        /// </summary>
        string _ItemPath;
        string _ItemTitle;
        string _ItemSummary;
        string _ItemDescription;

       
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
       
        public string CreatedByUserName
        {
            get { return _CreatedByUserName; }
            set { _CreatedByUserName = value; }
        }
    
        //Path of the Image
        public string ItemPath {
            get { return _ItemPath; }
            set { _ItemPath = value; }
        }
        //Title of Slider
        public string ItemTitle {
            get { return _ItemTitle; }
            set { _ItemTitle = value; }
        }
        //Summary of Slider
        public string ItemSummary
        {
            get { return _ItemSummary; }
            set { _ItemSummary = value; }
        }
        //Description of Slider
        public string ItemDescription {
            get {return _ItemDescription;}
            set { _ItemDescription = value; }
        }
    }
}
