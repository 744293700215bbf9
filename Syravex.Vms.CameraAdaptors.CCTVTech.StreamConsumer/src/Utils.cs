/*
 * Static, stateless helpers for a CCTVTech camera adaptor that read the camera's text replies,
 * where entries look like key=value separated by <br>, turn resolution and time zone text into
 * numbers, and push H.264 encoder settings over HTTP. SetVideoParameters ties the HTTP helpers
 * together: GetVideoSettingList fetches the encoder's current profile, GetSetDataValue pulls
 * single fields out of it, the fields are compared with the requested ones, and ConfigVideoProfile
 * sends a new profile only when something differs. Most helpers catch their own exceptions, log
 * them through the passed logger and return a default value ("", null or false) instead of
 * throwing.
 */
using System;
using System.Collections;
using System.Linq;
using Syravex.Vms.ServiceSDK.Common;
using Syravex.Vms.CameraAdaptors.CCTVTech.StreamConsumer;
using Syravex.Vms.ServiceSDK.Common.Loggers;
using Syravex.Vms.ServiceSDK.Common.SdkHelpers;

namespace Syravex.Vms.CameraAdaptors.CCTVTech.StreamConsumer
{
    public class Utils
    {
        /// <summary>
        /// Returns only the values of a key=value&lt;br&gt;key=value list, dropping everything up
        /// to and including the first '='. Example: "a=1&lt;br&gt;b=2&lt;br&gt;c=3" gives
        /// ["1","2","3"]. Each value runs from the current offset to the next "&lt;br&gt;", and the
        /// offset then moves just past the following '='.
        /// </summary>
        public static string[] ExtractStringArrayFromHtml(IAdaptorLogger logger, string htmlMessage)
        {
            string htmlResponse = "";
            string[] resultStrings = null;
            int noOfEntries = 0;
            try
            {
                // A missing '=' leaves htmlResponse empty, so the loop is skipped and null is
                // returned; a null message throws inside the try and also returns null.
                int ix = htmlMessage.IndexOf('=');
                if (ix >= 0)
                {
                    ix++;  //skip =
                    htmlResponse = htmlMessage.Substring(ix, htmlMessage.Length - ix);
                }

                if (htmlResponse.Length > 0)
                {
                    int startIx = 0;
                    int offsetIx = 0;

                    // The array grows by one slot per pass, and the loop ends after the pass that
                    // finds no further '=', whose tail becomes the last entry.
                    while (startIx >= 0)
                    {
                        if (noOfEntries == 0)
                        {
                            resultStrings = new string[1];
                        }
                        else
                        {
                            Array.Resize(ref resultStrings, noOfEntries+1);
                        }
                        noOfEntries++;
                        startIx = htmlResponse.IndexOf('=', offsetIx);
                        if (startIx < 0)
                        {
                            int endIx = htmlResponse.IndexOf("<br>", offsetIx);
                            if (endIx < 0)
                            {
                                resultStrings[noOfEntries - 1] = htmlResponse.Substring(offsetIx);
                            }
                            else
                            {
                                resultStrings[noOfEntries - 1] = htmlResponse.Substring(offsetIx, (endIx - offsetIx));
                            }
                        }
                        else
                        {
                            startIx++;  //skip =
                            // When no "<br>" follows, the entry runs up to just after the next
                            // '=', so it keeps that key and its '='.
                            int endIx = htmlResponse.IndexOf("<br>", offsetIx);
                            if (endIx < 0)
                                endIx = startIx;

                            int length = endIx - offsetIx;

                            resultStrings[noOfEntries - 1] = htmlResponse.Substring(offsetIx, length);
                            offsetIx = startIx;
                        }

                        logger.LogDebug(CCTVTechConstants.MANUFACTURER, () => { return "ExtractStringArrayFromHtml: Extracted String = " + resultStrings[noOfEntries - 1]; });
                    }
                }
            }
            catch (Exception ex)
            {
                // The array built so far is still returned, so its last slot may be null if the
                // exception came mid-pass.
                logger.LogError(CCTVTechConstants.MANUFACTURER, () => { return "ExtractStringArrayFromHtml: Exception: " + Environment.NewLine + ex; });
            }

            return resultStrings;
        }

        /// <summary>
        /// Finds the first occurrence of key followed by '=' anywhere in setData and returns the
        /// text after it up to the next '&lt;' or the end. Example: "Fps=30&lt;br&gt;Mode=h264"
        /// with key "Fps" gives "30". A missing key gives "".
        /// </summary>
        public static string GetSetDataValue(IAdaptorLogger logger, string setData, string key)
        {
            string value = "";
            string equals = "=";

            try
            {
                key += equals;
                int ixStart = setData.IndexOf(key);
                if (ixStart >= 0)
                {
                    int ixEnd;
                    // Stops at the first '<', so a "<br>" separator is never part of the value;
                    // with no '<' ixEnd ends at setData.Length and the value runs to the end.
                    for (ixEnd = key.Length + ixStart; ixEnd < setData.Length; ixEnd++)
                    {
                        if (setData[ixEnd] == '<')
                        {
                            break;
                        }
                    }
                    int ix = key.Length + ixStart;
                    value = setData.Substring(ix, ixEnd - ix);
                }
            }
            catch (Exception ex)
            {
                logger.LogError(CCTVTechConstants.MANUFACTURER, () => { return "GetSetDataValue exception: " + Environment.NewLine + ex; });
            }

            return value;
        }

        /// <summary>
        /// Splits text such as "1920x1080" at the first 'x' into width 1920 and height 1080. Null
        /// or empty text returns false with both set to 0.
        /// </summary>
        public static bool ExtractWidthAndHeightFromString(IAdaptorLogger logger, string widthTimesHeight, ref int width, ref int height)
        {
            bool retVal = false;
            width = height = 0;
            try
            {
                if (!String.IsNullOrEmpty(widthTimesHeight))
                {
                    int ix = widthTimesHeight.IndexOf('x');
                    if (ix >= 0)
                    {
                        string widthStr = widthTimesHeight.Substring(0, ix);
                        width = Int32.Parse(widthStr);
                        widthStr = widthTimesHeight.Substring(ix + 1);
                        height = Int32.Parse(widthStr);
                    }
                    // Text with no 'x' still returns true, with width and height left at 0.
                    retVal = true;
                }
            }
            catch (Exception e)
            {
                // A parse failure returns false; if only the height part fails, width keeps its
                // parsed value.
                logger.LogError(CCTVTechConstants.MANUFACTURER, () => { return "ExtractWidthAndHeightFromString: Exception: " + Environment.NewLine + e; });
            }

            return retVal;
        }

        /// <summary>
        /// Returns the entry of NEAvailableGMTs nearest to inGMT. Example: inGMT 20 with [0, 40]
        /// gives 0, because the later entry's distance of 20 is not strictly smaller and ties keep
        /// the earlier entry. An empty array returns 0.
        /// </summary>
        public static int GetMin(int inGMT, int[] NEAvailableGMTs)
        {
            int bigesttim = 0;
            // Starting at 999 means entries 999 or more away from inGMT are never chosen.
            int subtime = 999;

            foreach (int gmt in NEAvailableGMTs)
            {
                int temptime = inGMT - gmt;
                if (Math.Abs(temptime) < Math.Abs(subtime))
                {
                    subtime = temptime;
                    bigesttim = gmt;
                }
            }

            return bigesttim;
        }

        /// <summary>
        /// Returns the text after the first key= up to the next "&lt;br&gt;" or the end of
        /// propertyList. Example: "Mode=h264&lt;br&gt;Fps=30" with key "Fps" gives "30"; a missing
        /// key gives "".
        /// </summary>
        public static string GetSpecificPropertyValueFromList(IAdaptorLogger logger, string propertyList, string key)
        {
            string outValue = "";
            string equal = "=";
            try
            {
                key += equal;
                int ix = propertyList.IndexOf(key);
                if (ix >= 0)
                {
                    int ix1 = key.Length + ix;
                    // Searched from the start of the key, so a "<br>" before the key cannot cut
                    // the value short.
                    int ix2 = propertyList.IndexOf("<br>", ix);
                    if (ix2 < 0)
                    {
                        ix2 = propertyList.Length;
                    }
                    outValue = propertyList.Substring(ix1, ix2 - ix1);
                }

                logger.LogDebug(CCTVTechConstants.MANUFACTURER, () => { return "Utils:GetSpecificPropertyValueFromList: " + key + outValue; });
            }
            catch (Exception e )
            {
                logger.LogError(CCTVTechConstants.MANUFACTURER, () => { return "GetSpecificPropertyValueFromList Exception: " + e.Message +e.StackTrace; });
            }

            return outValue;
        }

        /// <summary>
        /// System time zone
        /// </summary>
        /// <param name="gmtOffset">default 0</param>
        /// <returns></returns>
        public static bool GetSystemTimezone(IAdaptorLogger logger, DateTime dateTime, out int gmtOffset)
        {
            bool retVal = false;
            try
            {
                gmtOffset = 0;
                // The zzz format yields a signed offset such as "+05:30", which the checks below
                // require: six characters, ':' at index 3 and a sign at index 0.
                var zone = string.Format("{0:zzz}", dateTime);
                if (zone.Length == 6 && zone.IndexOf(":") == 3)
                {
                    if (zone.IndexOf("-") == 0 || zone.IndexOf("+") == 0)
                    {
                        bool flag = false;
                        if (zone.IndexOf("+") >= 0)
                        {
                            flag = true;
                        }
                        int hour = Int32.Parse(zone.Substring(1, 2));
                        int minute = Int32.Parse(zone.Substring(4, 2));
                        // Hours plus fractional minutes are scaled by 40: "+05:30" gives 5.5 * 40
                        // = 220, and "-08:00" gives -320 after the sign check below.
                        gmtOffset = (int)((hour + minute / 60d) * 40);
                        if (!flag)
                        {
                            gmtOffset = -gmtOffset;
                        }
                        retVal = true;
                    }
                }

            }
            catch (Exception e)
            {
                gmtOffset = 0;
                logger.LogError(CCTVTechConstants.MANUFACTURER, () => { return "Get Timezone exception: " + e.Message + e.StackTrace; });
            }

            return retVal;
        }

        public static bool GetVideoSettingList(HttpCommunicationHelper httpHelper, string request, ref string videoSettingList)
        {
            bool retVal = false;
            try
            {
                // Returns what SendRequest reports and places the response body in
                // videoSettingList; an exception returns false.
                retVal = httpHelper.SendRequest(request, out videoSettingList);

                // A lambda cannot capture a ref parameter, so the text is copied to a local before
                // logging.
                string videoSettingListLogger = videoSettingList;
                httpHelper.Logger.LogDebug(CCTVTechConstants.MANUFACTURER, () => { return string.Format("Utils-Get Video Setings: {0}.", videoSettingListLogger); });
            }
            catch (Exception e)
            {
                httpHelper.Logger.LogError(CCTVTechConstants.MANUFACTURER, () => { return "Utils-Get Video Setings: exception" + e.Message + e.StackTrace; });
            }

            return retVal;
        }

        /// <summary>
        /// Video Profile config
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public static bool ConfigVideoProfile(HttpCommunicationHelper httpHelper, string request)
        {
            bool retVal = false;
            try
            {
                // Only success or failure of the request is used; no response body is read. An
                // exception returns false.
                retVal = httpHelper.SendRequest(request);

                if (!retVal)
                {
                    httpHelper.Logger.LogError(CCTVTechConstants.MANUFACTURER, () => { return "Utils-ConfigVideoProfile: failed with Request=" + request; });
                }
                else
                {
                    httpHelper.Logger.LogDebug(CCTVTechConstants.MANUFACTURER, () => { return "Utils-ConfigVideoProfile: Success."; });
                }
            }
            catch (Exception e)
            {
                httpHelper.Logger.LogError(CCTVTechConstants.MANUFACTURER, () => { return "Utils-ConfigVideoProfile: exception " + e.Message + e.StackTrace; });
            }

            return retVal;
        }


       /// <summary>
       /// Reads the current profile of encoder encoderId - 1 (so encoderId counts from 1), compares
       /// resolution, frame rate, rate control mode, key frame interval, bitrate and compression
       /// mode with the requested values, and sends one set request with all of them only if any
       /// differ. Returns false if the read or the set fails, and true when nothing needed changing
       /// or the set succeeded.
       /// </summary>
       public static bool SetVideoParameters(string adaptorName, HttpCommunicationHelper httpHelper, string model, int encoderId, int width, int height, uint bitrate, double framerate, UInt32 keyframeinterval, bool ratecontrol)
        {
             bool retVal = false;
             string request;	     
	
	        //Get Current Video Setting
            request = CCTVTechConstants.VIDEO_PROFILE_GET_REQUEST + (encoderId-1);

            string videoSettingList = null;
	        // A failed read pauses 20 seconds before returning false, so callers block for that
	        // time.
	        if (! GetVideoSettingList(httpHelper, request, ref videoSettingList) )
	        {
                httpHelper.Logger.LogError(adaptorName, () => { return "CCTVTechH264Pin: SetVideoParameters GetVideoSettingList failed."; });

                //15AV have issues with requests being sent too fast sometime, Be Nice towards camera, sleep 20 sec before proceed 
                System.Threading.Thread.Sleep(20 * 1000);

                return retVal;
	        }

	        string videoSize = Utils.GetSetDataValue(httpHelper.Logger, videoSettingList, "Video_Size");
            double frameRate;
            double.TryParse(Utils.GetSetDataValue(httpHelper.Logger, videoSettingList, "Fps"), out frameRate);

	        // A Compression_Type containing "1" is read as rate control on, which selects the VBR
	        // field for the bitrate below.
	        bool rateControl = (Utils.GetSetDataValue(httpHelper.Logger, videoSettingList, "Compression_Type").Contains("1") ? true : false);		

	        double currentKeyFrameInterval;
	        double.TryParse( Utils.GetSetDataValue(httpHelper.Logger, videoSettingList, "GOPSelect"), out currentKeyFrameInterval );
	        //Lowest GOP select is 0.5 sec for CCTV Tech products
	        if( currentKeyFrameInterval == 0)
	        {
	            currentKeyFrameInterval = 0.5;
	        }
	        // GOPSelect is in seconds and is turned into frames: Fps 30 with GOPSelect 2 gives 60.
	        // A zero or unparsable GOPSelect counts as 0.5, so Fps 30 gives 15.
	        currentKeyFrameInterval = (uint)(frameRate * currentKeyFrameInterval);

	        uint bitRate;
	        if (rateControl)
            {
                uint.TryParse(Utils.GetSetDataValue(httpHelper.Logger, videoSettingList, "VBR"), out bitRate);
                // VBR is stored in thousands: VBR 2500 becomes 2500000, matching the units of the
                // requested bitrate.
                bitRate = bitRate * 1000;
	        }
	        else
            {
                uint.TryParse(Utils.GetSetDataValue(httpHelper.Logger, videoSettingList, "Bitrate"), out bitRate);
	        }

	        string compressionMode = Utils.GetSetDataValue(httpHelper.Logger, videoSettingList, "Mode");    

            httpHelper.Logger.LogDebug(adaptorName, () => { return String.Format("CCTVTechH264Pin: Get Camera's Video_Size={0}, FrameRate={1}, framerate control={2}, KeyFrameInterval={3}, BitRate={4}, CompressionMode={5}.",videoSize,frameRate, rateControl,currentKeyFrameInterval,bitRate,compressionMode); });

            httpHelper.Logger.LogDebug(adaptorName, () => 
		        { 
			        return String.Format("CCTVTechH264Pin: Get Hashtable's Video_Size={0}, FrameRate={1}, framerate control={2}, KeyFrameInterval={3}, BitRate={4}.", String.Format("{0}x{1}", width, height), framerate, ratecontrol,keyframeinterval,bitrate); 
		        });

	        // Any single difference, or a Mode other than "h264", rewrites the whole profile,
	        // since every field is sent below.
	        if (	videoSize != (String.Format("{0}x{1}", width, height) )
		        ||  frameRate != framerate
		        ||	rateControl != ratecontrol
		        || currentKeyFrameInterval != keyframeinterval
		        || bitRate != bitrate
		        || compressionMode != "h264"
		        )
	        {
		        //Set video profile
                request = CCTVTechConstants.VIDEO_PROFILE_SET_REQUEST + (encoderId-1);
		
		        if (ratecontrol == true)
		        {
                    // Integer division writes VBR in thousands: 2500000 becomes 2500, dropping any
                    // remainder.
                    request += String.Format("&Compression_Type=1&VBR={0}", (bitrate/1000));
                }
		        else
		        {
                    request += String.Format("&Compression_Type=0&Bitrate={0}", bitrate);
		        }

                request += "&Fps=" + String.Format("{0}", framerate);

				//keep no fraction number
                double tempKeyFrame = keyframeinterval/framerate;
                uint keyIndex;
	            if (tempKeyFrame < 1)
	            {
		            keyIndex = 0;
	            }
	            else
	            {
		            keyIndex = (uint)tempKeyFrame;
	            }
                request += "&GOPSelect=" + String.Format("{0}", keyIndex);

		        request += "&Mode=h264";
                request += "&Video_Size=" + String.Format("{0}x{1}", width, height);

                //Sending Request
                if (!ConfigVideoProfile(httpHelper, request))
		        {
                    httpHelper.Logger.LogError(adaptorName, () => { return "CCTVTechH264Pin: SetVideoParameters failed. Request=" + request; });
			        return retVal;
		        }

                httpHelper.Logger.LogDebug(adaptorName, () => { return "CCTVTechH264Pin: SetVideoParameters: Request=" + request + " Success."; });
		
                //15AV have issues with requests being sent too fast sometime, Be Nice towards camera, sleep 20 sec before proceed 
                //vrs 4.0 will throw an Exception when it send 2 request to a 15AV in a 2 second period. Vrs 4.1 sends out 2 requests: GetCombination and SetCombination
                //in a very short time period which will cause the similar problem on 15AV. Add a sleep here. If 15AV dont like this sleep time, we can hard code
                //this value to a smaller one.
                if (model.Contains(CCTVTechConstants.MODEL_NAME_TCP_15AV))
                {
                    System.Threading.Thread.Sleep(20 * 1000);
                }
                else
                {
                    // Models other than 15AV pause 5 seconds after a successful set.
                    System.Threading.Thread.Sleep(5 *1000);
                }
	        }

            // Reached when the settings already matched or the set request succeeded.
            retVal = true;
            return retVal;
        }
    }
}
