using System;
using System.Drawing;
namespace Syravex.VideoSolutions.Enterprise.Services.Common
{
    /// <summary>
    /// Contract for a device's on-screen overlay items, each addressed by an index that GetFree
    /// hands out and Delete releases.
    /// </summary>
    public interface IOnScreenDisplay
    {
        // OSD State
        OnScreenDisplayState OsdState { get; set; }

        // cutoff for invalid index
        int InvalidIndex { get; }

        // Items that the device supports
        int MaxItems { get; }

        // Clear all items
        void Clear();                           

        // Finds a free index for use
        int GetFree();                                                   
        
        // total height in characters/rows/pixels
        int Height { get; }                     

        // total width in characters/columns/pixels
        int Width { get; }                      

        // height of one character
        int TextHeight { get; }                 

        // Equals TextHeight/Height
        float TextPercentHeight { get; }        

        // Set some text using top, left, foreground and backgound colors - text will be clipped 
        // by the device TextWidth for character based rendering
        bool SetText(int index, int top, int left, Color foreground, Color background, string text, bool flash);      

        // Set some text using top, left (in the range of 0.0->1.0) - text will be clipped 
        // by the device TextWidth for character based rendering
        bool SetText(int index, float top, float left, Color foreground, Color background, string text, bool flash);  
        
        // Set the date / time using the given font and color at the given x and y position - 0.0->1.0 scale
        bool SetDateTime(int index, float top, float left, Color foreground, Color background, string format, DateTime timeStamp);

        // Set a rectangle using pixel coordinates
        bool SetRectangle(int index, int top, int left, int bottom, int right, Color foreground);

        // Set a rectangle using percent coordinates (0.0 -> 1.0)
        bool SetRectangle(int index, float top, float left, float bottom, float right, Color foreground);

        // Set a line using pixel coordinates
        bool SetLine(int index, int top, int left, int bottom, int right, Color foreground);

        // Set a line using percent coordinates (0.0 -> 1.0)
        bool SetLine(int index, float top, float left, float bottom, float right, Color foreground);

        // Delete the item
        bool Delete(int index);               


        // Whether or not the device supports the local timer feature
        bool SupportsLocalTimer { get; }

        // Whether or not the device supports the rtp hader osd extension feature
        bool SupportsRtpHeaderOsdExtension { get; }

        // Enables or disables the local timer feature
        void EnableLocalTimer(bool bEnableTime, bool bEnableDate);               

        // Changes the time format specifier that the local timer will use. All other time formatting will raise an exception
        void LocalTimeFormat(string timeFormat); 

        // Changes the date format specifier that the local timer will use. All other date formatting will raise an exception
        void LocalDateFormat(string dateFormat);     
    }
}
