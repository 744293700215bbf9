/*
 * Static helpers for an adaptor that configures network cameras through HTTP CGI requests: they
 * read key=value text from camera responses, parse hex and WIDTHxHEIGHT strings, map values
 * between ranges and build request strings. Most capability queries decide by whether the model
 * name contains certain digit strings, and where a method tests several groups the first matching
 * group wins. EnableMulticastProperties and DisableMulticastProperties send series-specific
 * requests through the caller's HttpCommunicationHelper and log through its Logger.
 * SetMulticastMode and SetUnicastMode wrap them with waiting and exception handling.
 * GetCamClosestSupportedFrameRate chains GetSupportedResolutionsFrameRates and
 * ExtractWidthAndHeightFromString to pick a frame rate, and no fields exist, so calls share no
 * state.
 */
using System;
using Syravex.Vms.ServiceSDK.Common;
using Syravex.Vms.ServiceSDK.Common.Loggers;
using Syravex.Vms.ServiceSDK.Common.SdkHelpers;
using System.Collections;

namespace Syravex.Vms.CameraAdaptors.Samsung.StreamConsumer
{
	public class Utils
	{
        /// <summary>
        /// Returns the text that follows the first occurrence of key immediately followed by
        /// valuePrefix, up to the next CR, LF or NUL character or the end of the input. For input
        /// "quality=5\r\nframerate=30", key "framerate" and prefix "=", the search text
        /// "framerate=" is found at 11 and the result is "30". Spaces stay inside the value here,
        /// unlike GetSubDataValueWithStartOffset. Returns an empty string when the text is absent,
        /// and also when an exception, such as one from a null input, is caught and logged.
        /// </summary>
        public static string GetDataValue(IAdaptorLogger logger, string inputString, string key, string valuePrefix)
		{
			string outString = "";

			try
			{
                // Only the local copy of key changes; the caller's string is untouched, and the
                // logged key already includes the prefix.
                key += valuePrefix;

                logger.LogDebug("Samsung", () => { return "SamsungUtils:GetDataValue: key = " + key; });

				// The match is not anchored to the start of a line: the first place the combined
				// text appears anywhere in the input is used.
				int index = inputString.IndexOf(key);

				if (index >= 0)
				{
                    int j = key.Length + index;

                    // Walks j forward from the first value character until a terminator; if none
                    // is found j ends at inputString.Length, so the value runs to the end of the
                    // input.
                    for (; j < inputString.Length; j++)
					{
						if (inputString[j] == '\r' || inputString[j] == '\n' || inputString[j] == '\0')
						{
							break;
						}
					}

                    int start = key.Length + index;

                    // The length j - start is zero when a terminator directly follows the prefix,
                    // which gives an empty string rather than null.
                    outString = inputString.Substring(start, j - start);
				}
			}
			catch (Exception e)
			{
				outString = "";
				logger.LogError("Samsung", () => { return "SamsungUtils:GetDataValue: Exception: " + e.Message; });
				logger.LogError("Samsung", () => { return "SamsungUtils:GetDataValue: Exception: " + e.StackTrace; });
			}

			logger.LogDebug("Samsung", () => { return "SamsungUtils:GetDataValue: GetDataValue = " + outString; });
			return  outString;
		}

        /// <summary>
        /// Same extraction as GetDataValue, but the search starts at startOffset and a space also
        /// ends the value, so single tokens can be picked out of a space-separated line. With
        /// "x=cif quality=3 framerate=15", offset 5, key "quality" and prefix "=", the value starts
        /// after "quality=" and stops at the following space, returning "3". A negative startOffset
        /// or one beyond the string's length makes IndexOf throw, which is caught and logged and
        /// yields an empty string.
        /// </summary>
        internal static string GetSubDataValueWithStartOffset(IAdaptorLogger logger, string inputString, int startOffset, string key, string valuePrefix)
        {
            string outString = "";

            try
            {
                key += valuePrefix;

                logger.LogDebug("Samsung", () => { return "SamsungUtils:GetSubDataValueWithStartOffset: key = " + key; });

                // Matches before startOffset are ignored, so a caller can scope the lookup to text
                // after an earlier anchor, as ExtractTSerieVideoSettings does.
                int index = inputString.IndexOf(key, startOffset);

                if (index >= 0)
                {
                    int j = key.Length + index;

                    for (; j < inputString.Length; j++)
                    {
                        // Space is an extra terminator here; GetDataValue keeps spaces inside the
                        // value.
                        if (inputString[j] == '\r' || inputString[j] == '\n' || inputString[j] == ' ' || inputString[j] == '\0')
                        {
                            break;
                        }
                    }

                    int start = key.Length + index;

                    outString = inputString.Substring(start, j - start);
                }
            }
            catch (Exception e)
            {
                outString = "";
                logger.LogError("Samsung", () => { return "SamsungUtils:GetSubDataValueWithStartOffset: Exception: " + e.Message; });
                logger.LogError("Samsung", () => { return "SamsungUtils:GetSubDataValueWithStartOffset: Exception: " + e.StackTrace; });
            }

            logger.LogDebug("Samsung", () => { return "SamsungUtils:GetSubDataValueWithStartOffset: GetDataValue = " + outString; });
            return outString;
        }

		/// <summary>
		/// Finds a settings block in a response in three steps: locate compressionTypeKey, then
		/// locate "=" followed by resolutionKey somewhere after it, then read the quality and
		/// framerate values that follow that point through GetSubDataValueWithStartOffset. For
		/// "h264 res=cif quality=3 framerate=15" with keys "h264" and "cif", quality is "3" and
		/// framerate "15". Returns true once both anchors are found, even if either value comes
		/// back empty. Null or empty keys or a missing anchor return false, and an exception such
		/// as one from a null response is caught and logged.
		/// </summary>
		public static bool ExtractTSerieVideoSettings(IAdaptorLogger logger, string response, string compressionTypeKey, string resolutionKey, out string quality, out string framerate)
		{
			bool result = false;
			// Out parameters must be assigned on every path, so they start empty and stay empty on
			// any failure.
			quality = "";
			framerate = "";

			try
			{
                if (!string.IsNullOrEmpty(compressionTypeKey) && !string.IsNullOrEmpty(resolutionKey))
				{
                    int pos = response.IndexOf(compressionTypeKey);

					if (pos >= 0)
					{
                        // The resolution search starts just past the compression key, so it cannot
                        // match text inside the key itself.
                        pos += compressionTypeKey.Length;

                        string searchedValue = "=" + resolutionKey;
                        int index = response.IndexOf(searchedValue, pos);

						if (index >= 0)
						{
                            pos = index + searchedValue.Length;
                            // Both lookups start from the same position, so the order of quality
                            // and framerate in the response does not matter; each takes the first
                            // match anywhere after the resolution anchor.
                            quality = GetSubDataValueWithStartOffset(logger, response, pos, "quality", "=");
                            framerate = GetSubDataValueWithStartOffset(logger, response, pos, "framerate", "=");
							result = true;
						}
					}
				}
			}
			catch (Exception e)
			{
				logger.LogError("Samsung", () => { return "SamsungUtils:GetSTWVideoSettings: Exception: " + e.Message;} );
				logger.LogError("Samsung", () => { return "SamsungUtils:GetSTWVideoSettings: Exception: " + e.StackTrace;} );
			}

			return result;
		}

		/// <summary>
		/// Splits a "WIDTHxHEIGHT" string at the first lowercase 'x' and parses both sides as
		/// Int32, so "1280x720" gives 1280 and 720 and "0x0" gives 0 and 0. Both outputs are reset
		/// to 0 first, whatever the caller passed in. A non-empty string without 'x' still returns
		/// true with 0 and 0, while null or empty returns false. A part that does not parse throws
		/// inside the try, so the method logs and returns false, possibly with width already set.
		/// </summary>
		public static bool ExtractWidthAndHeightFromString(IAdaptorLogger logger, string widthTimesHeight, ref int width, ref int height)
		{
            bool result = false;
			width = height = 0;

			try
			{
				if (!string.IsNullOrEmpty(widthTimesHeight))
				{
                    int posX = widthTimesHeight.IndexOf('x');

					if (posX >= 0)
					{
						string val;

						val = widthTimesHeight.Substring(0, posX);
						width = Convert.ToInt32(val);

						val = widthTimesHeight.Substring(posX + 1);
						height = Convert.ToInt32(val);
					}

					result = true;
				}
			}
			catch (Exception e)
			{
				logger.LogError("Samsung", () => { return "SamsungUtils:ExtractWidthAndHeightFromString: Exception: " + e.Message;});
				logger.LogError("Samsung", () => { return "SamsungUtils:ExtractWidthAndHeightFromString: Exception: " + e.StackTrace;});
			}

			return result;
		}

		/// <summary>
		/// Converts a string of hex digit pairs to bytes, high nybble first: "0A1f" becomes 0x0A,
		/// 0x1F. Upper and lower case digits are both accepted. An odd length throws
		/// ArgumentException before any parsing, and a non-hex character throws from ParseNybble.
		/// An empty string yields an empty array.
		/// </summary>
		public static byte[] HexToBytes(string text)
		{
			// Tests the lowest bit of the length; any odd count would leave one digit without a
			// partner.
			if ((text.Length&1) != 0)
			{ 
				throw new ArgumentException("Invalid hex: odd length"); 
			}

			byte[] result = new byte[text.Length / 2];
			for (int i = 0; i < text.Length; i+=2) 
			{
				// For "1f" at i, 1 shifted left by 4 gives 0x10, ORed with 0xF gives 0x1F, stored
				// at index i / 2.
				result[i / 2] = (byte) ((ParseNybble(text[i]) << 4) | ParseNybble(text[i + 1]));
			}

			return result;
		}

		/// <summary>
		/// Maps one hex digit character to 0 to 15 by subtracting the start of its range: 'c' gives
		/// 'c' - 'a' + 10 = 12. Any other character throws ArgumentOutOfRangeException.
		/// </summary>
		private static int ParseNybble(char c)
		{
			if (c >= '0' && c <= '9') 
			{ 
				return c - '0'; 
			}
            
			if (c >= 'A' && c <= 'F') 
			{ 
				return c - 'A' + 10; 
			}
            
			if (c >= 'a' && c <= 'f') 
			{ 
				return c - 'a' + 10; 
			}
            
			throw new ArgumentOutOfRangeException("Invalid hex digit: " + c);
		}

        /// <summary>
        /// Builds a per-row bitmask over a grid of maxXBlocks by maxYBlocks blocks covering a
        /// maxWidth by maxHeight area, setting a bit for every block touched by the rectangle at
        /// (x0, y0) of size setWidth by setHeight. Each ushort is one block row and column j is bit
        /// 15 - j, so column 0 is the most significant bit. Example: 640x480 over 16x12 blocks
        /// gives 40-pixel blocks, and a rectangle at (100, 50) sized 100x60 covers columns 2 to 4
        /// and rows 1 to 2, so result[1] and result[2] are 0x3800.
        /// </summary>
        public static ushort[] ComputeBitmapMask(IAdaptorLogger logger, int maxXBlocks, int maxYBlocks, int maxWidth, int maxHeight, int x0, int y0, int setWidth, int setHeight)
		{
            // One entry per block row; rows outside the rectangle keep the default 0. The array is
            // returned even when the computation throws, holding whatever rows were already
            // filled.
            ushort[] result = new ushort[maxYBlocks];

			try
			{
                // Block sizes are floats, so a size that does not divide evenly, such as 480 over
                // 11 rows, stays fractional instead of being truncated.
                float divX = ((float)(maxWidth) / (float)maxXBlocks);
                float divY = ((float)(maxHeight) / (float)maxYBlocks);

                // An origin past the area is pulled back to the last pixel so the start block
                // stays inside the grid; a negative origin is not adjusted.
                if (x0 >= maxWidth)
                {
                    x0 = maxWidth - 1;
                }

                if (y0 >= maxHeight)
                {
                    y0 = maxHeight - 1;
                }

				// Truncation selects the block containing the origin pixel: x0 = 100 with 40-pixel
				// blocks gives block 2.
				int tabX0 = (int)((float)(x0) / divX);
                int tabY0 = (int)((float)(y0) / divY);

                // The end block is exclusive: the right edge is divided by the block size and
                // rounded up when it falls inside a block. An edge of exactly 200 with 40-pixel
                // blocks gives 5 with no round-up, so columns 2 to 4 are covered.
                int tabX1 = (int)((float)(x0 + setWidth) / divX);
                // The modulo is taken on floats, so a fractional block size still gets a remainder
                // test; any nonzero remainder extends the span by one block.
                tabX1 += (x0 + setWidth) % divX > 0 ? 1 : 0;
                // Clamping keeps the end within 0 and maxXBlocks, so a rectangle running past the
                // right edge stops at the last column.
                if (tabX1 < 0)
                {
                    tabX1 = 0;
                }
                else if (tabX1 > maxXBlocks)
                {
                    tabX1 = maxXBlocks;
                }

                // Same rounding for rows: y0 + setHeight = 110 with 40-pixel blocks gives 2 plus
                // one for the remainder 30, so rows 1 and 2 are set.
                int tabY1 = (int)((float)(y0 + setHeight) / divY);
                tabY1 += (y0 + setHeight) % divY > 0 ? 1 : 0;
                if (tabY1 < 0)
                {
                    tabY1 = 0;
                }
                else if (tabY1 > maxYBlocks)
                {
                    tabY1 = maxYBlocks;
                }

                // The start indices are not clamped, so a negative y0 gives an invalid index,
                // which is caught and logged. When the end is not past the start, no row is
                // touched.
                for (int i = tabY0; i < tabY1; ++i)
                {
                    // Each covered row is rebuilt from zero before its bits are ORed in.
                    result[i] = 0;
                    for (int j = tabX0; j < tabX1; ++j)
                    {
                        ushort bits = 1;
                        // The shift is done in int and narrowed back to ushort; column 2 gives 1
                        // << 13 = 0x2000.
                        bits <<= (15 - j);
                        result[i] |= bits;
                    }

                    logger.LogError("Samsung", () => { return string.Format("{0}: ma[{1}] = {2:X}", "SamsungUtils:ComputeBitmapMask", i, result[i]); });
                }
			}
			catch (Exception e)
			{
				logger.LogError("Samsung", () => { return "SamsungUtils:ComputeBitmapMask exception: " + e.Message; });
				logger.LogError("Samsung", () => { return "SamsungUtils:ComputeBitmapMask exception: " + e.StackTrace; });
			}

			return result;
		}

		/// <summary>
		/// Linearly maps srcValue from the inclusive range srcMinValue..srcMaxValue to
		/// dstMinValue..dstMaxValue, truncating and then clamping into the destination range. With
		/// 0..100 mapped to 1..10, the ranges hold 101 and 10 values, the ratio is 10 / 101, and 50
		/// becomes (int)4.95 + 1 = 5. When either range is not strictly ascending the method
		/// returns dstMinValue.
		/// </summary>
		public static int MapValue(int srcValue, int srcMinValue, int srcMaxValue, int dstMinValue, int dstMaxValue)
		{
			int result;

            if (srcMinValue < srcMaxValue && dstMinValue < dstMaxValue && 
                (srcValue >= srcMinValue || srcValue <= srcMaxValue))
            {
                // Counts are inclusive, hence the + 1: 0..100 holds 101 values.
                int srcMappingRange = srcMaxValue - srcMinValue + 1;
                int dstMappingRange = dstMaxValue - dstMinValue + 1;

                float ratio = (float)(dstMappingRange) / (float)(srcMappingRange);

                int distanceToMin = srcValue - srcMinValue;

                // The float product is truncated, not rounded, so a value just short of the next
                // step lands on the lower destination value.
                result = (int)(distanceToMin * ratio);

                result += dstMinValue;

                // Clamping keeps sources outside the source range inside the destination range:
                // for 0..100 to 1..10, a source of 150 gives 15 and is limited to 10.
                if (result < dstMinValue)
                {
                    result = dstMinValue;
                }
                else if (result > dstMaxValue)
                {
                    result = dstMaxValue;
                }
            }
            else
            {
                result = dstMinValue;
            }

			return  result;
		}

		/// <summary>
		/// Stores a "key=value" command in hashTable, split at the first '=' so the value may
		/// itself contain '=': "a=b=c" gives key "a" and value "b=c". A null table, an empty
		/// command or a command without '=' leaves the table unchanged.
		/// </summary>
		public static void AddHttpRequestCommandHashTable(IAdaptorLogger logger, Hashtable hashTable, string newCommand)
		{
			try
			{
                if (hashTable != null && !string.IsNullOrEmpty(newCommand))
				{
                    int posEqual = newCommand.IndexOf("=");

                    if (posEqual >= 0)
                    {
                        int indexOfEqual = posEqual;
                        string key = newCommand.Substring(0, indexOfEqual);
                        string value = newCommand.Substring(posEqual + 1);
                        // Removing first makes a repeated key replace the stored value;
                        // Hashtable.Add throws ArgumentException on a duplicate key.
                        hashTable.Remove(key);
                        hashTable.Add(key, value);
                    }
				}
			}
			catch (Exception e)
			{
				logger.LogError("Samsung", () => { return "SamsungUtils:AddHTTPRequestCommandHashTable exception: " + e.Message; });
				logger.LogError("Samsung", () => { return "SamsungUtils:AddHTTPRequestCommandHashTable exception: " + e.StackTrace; } );
			}
		}

		//public methods for direct calling from classes
		public static string CascadeMSerieCamHttpRequestCommand(string modelName, CompressionModeEnum compressionMode, int encoderId, Hashtable httpRequestsHashTable, bool isMulticast)
		{
			// Builds the relative video apply request for cameras using the basic.cgi interface.
			// Models that take profiles name the profile chosen by GetMSerieCamProfile from
			// encoderId and isMulticast and send encoding_type 1 for MPEG4 and 2 for any other
			// mode. Models tested by IsCamHavingSingleEncoderWithSeveralCompMode send codec_select
			// 0 or 1 instead, and other models get neither. The profile test runs first, so it
			// decides for a name that matches both lists.
			string request = "cgi-bin/basic.cgi?msubmenu=video&action=apply";

			//compression mode and encoding choice
			if (IsMSerieCamSupportingProfiles(modelName))
			{
				string profileName;
				int profileNumber;

				// For encoder 2 in multicast this yields profile 7 and its name; any encoderId
				// other than 2 uses the encoder 1 profiles 4 or 5.
				GetMSerieCamProfile(encoderId, isMulticast, out profileName, out profileNumber);

				request += "&profile_name=" + profileName;

				if (compressionMode == CompressionModeEnum.MPEG4)
				{
					request = request + "&encoding_type=" + "1";
				}
				else
				{
					request = request + "&encoding_type=" + "2";
				}

				request = request + "&profile_no=" + profileNumber;
			}
			else if (IsCamHavingSingleEncoderWithSeveralCompMode(modelName))
			{
				if (compressionMode == CompressionModeEnum.MPEG4)
				{
					request = request + "&codec_select=" + "0";
				}
				else
				{
					request = request + "&codec_select=" + "1";
				}
			}
			
			//+ Set supplementary requests given in httpRequestsHashTable

			if (httpRequestsHashTable != null)
			{
				// Every table entry is appended as &key=value after the fixed parameters, in the
				// Hashtable's enumeration order, which does not follow insertion order.
				IDictionaryEnumerator ide = httpRequestsHashTable.GetEnumerator();

				while (ide.MoveNext())
				{
					string s = request;

					request = s + "&" + ide.Key + "=" + ide.Value;
				}
			}

			//- Set supplementary requests

			return request;
		}

		/// <summary>
		/// Splits value on commas that lie outside parentheses, then trims, lowercases and removes
		/// dots from each piece. "Low, Medium(1,2), HIGH." gives "low", "medium(1,2)" and "high".
		/// Empty pieces are kept, so "a,,b" gives three entries and a trailing comma gives a final
		/// empty string. A null or empty value returns null.
		/// </summary>
		public static string[] MakeValueArray(IAdaptorLogger logger, string value)
		{
		    string[] result = null;

			try
			{
				if (!string.IsNullOrEmpty(value))
				{
					bool par = false;

					int count = 0;

					// Commas become spaces in a copy of the same length, so comparing the two
					// arrays position by position marks exactly the comma positions.
					string cleanValue = value.Replace(",", " ");

					char[] paramAsChars = value.ToCharArray();
					char[] cleanValueAsChars = cleanValue.ToCharArray() ;

					// separators[i] is true for each comma that splits values, and count tallies
					// them, so the number of pieces is count + 1.
					bool[] separators = new bool[paramAsChars.Length];

					for(int i = 0; i < paramAsChars.Length; i++)
					{
						// par is set before the comparison and cleared after it, so commas between
						// '(' and ')' are skipped. Nesting is not counted: the first ')' ends the
						// group.
						if (paramAsChars[i] == '(')
						{
							par = true;
						}

						if (paramAsChars[i] - cleanValueAsChars[i] != 0 && !par)
						{
							separators[i] = true;
							count++;
						}
						else
						{
							separators[i] = false;
						}

						if (paramAsChars[i] == ')')
						{
							par = false;
						}
					}

					count++;	// number of values

				    result = new string[count];

					int resOffset = 0;
					int lastSep = 0;
					// Each split copies the text between the previous separator and this comma,
					// excluding both.
					for (int i = 0; i < separators.Length; i++)
					{
						if (separators[i])
						{
							result[resOffset] = value.Substring(lastSep, i - lastSep);
							result[resOffset] = result[resOffset].Trim();
							result[resOffset] = result[resOffset].ToLower();
							// Dots are removed anywhere in the piece after lowercasing, so "1.5"
							// becomes "15".
							result[resOffset] = result[resOffset].Replace(".", "");

							lastSep = i + 1;
							resOffset++;
						}
					}

					// The text after the last comma, or the whole value when there is none, fills
					// the final slot.
					result[resOffset] = value.Substring(lastSep);
					result[resOffset] = result[resOffset].Trim();
					result[resOffset] = result[resOffset].ToLower();
					result[resOffset] = result[resOffset].Replace(".", "");
				}

				for (int i = 0; i < result.Length; i++)
				{
					logger.LogDebug("Samsung", () => { return "SamsungUtils:MakeValueArray result[" + i + "] = " + result[i]; });
				}
			}
			catch (Exception e)
			{
				logger.LogError("Samsung", () => { return "SamsungUtils:MakeValueArray exception: " + e.Message; });
				logger.LogError("Samsung", () => { return "SamsungUtils:MakeValueArray exception: " + e.StackTrace; } );
			}

			return result;
		}

		//conversion symbols/resolution
		public static void TSerieCamMapSymbolToResolution(string videoType, string symbol, out int width, out int height)
		{
			// Converts a size symbol to pixels for the standard chosen by whether videoType
			// contains "NTSC", otherwise the PAL sizes are used. "qcif" and "cif" map to 176 and
			// 352 wide, and every other symbol, including "4cif" and differently cased names, maps
			// to 704 wide. NTSC heights are 120, 240 and 480; PAL heights are 144, 288 and 576.
			if (videoType.Contains("NTSC"))
			{
				switch (symbol)
				{
					case "qcif":
						width = 176;
						height = 120;
						break;
                    case "cif":
						width = 352;
						height = 240;
						break;
					default:
						width = 704;
						height = 480;
						break;
				}
			}
			else
			{
				switch (symbol)
				{
					case "qcif":
						width = 176;
						height = 144;
						break;
                    case "cif":
						width = 352;
						height = 288;
						break;
					default:
						width = 704;
						height = 576;
						break;
				}
			}
		}

        /// <summary>
        /// Inverse of TSerieCamMapSymbolToResolution: only an exact width and height match gives
        /// "qcif" or "cif", and every other size, including one smaller than qcif, becomes "4cif".
        /// Under NTSC 176x120 gives "qcif" while 180x120 gives "4cif". The standard is chosen the
        /// same way, by "NTSC" in videoType.
        /// </summary>
        public static string TSerieCamMapResolutionToClosestSymbol(IAdaptorLogger logger, string videoType, int width, int height)
		{
			string symbol;

			if (videoType.Contains("NTSC"))
			{
				if (width == 176 && height == 120)
				{
					symbol = "qcif";
				}
				else if (width == 352 && height == 240)
				{
					symbol = "cif";
				}
				else
				{
					symbol = "4cif";
				}
			}
			else
			{
				if (width == 176 && height == 144)
				{
					symbol = "qcif";
				}
				else if (width == 352 && height == 288)
				{
					symbol = "cif";
				}
				else
				{
					symbol = "4cif";
				}
			}

			logger.LogDebug("Samsung", () => { return "SamsungUtils:MapSTWResolutionsToSymbol: Mapped " + width + "x" + height + " to " + symbol; });

			return symbol;
		}

		//multicast
		public static bool EnableMulticastProperties(HttpCommunicationHelper comHelper, string model, SamsungConstants.CamSeries serie, CompressionModeEnum compressionMode, int encoderId, string rtpMulticastAddress, int rtpMulticastPort)
		{
			// Enables multicast on the camera and returns true only after the final request
			// succeeds. Models rejected by IsCamSupportingMulticast and ports below 1 return false
			// without sending anything. The M series path requires an even port and ends with a
			// basic.cgi request carrying address, port and TTL 32, where a response containing
			// "NG" counts as failure. The other series sends one stw.cgi rtpSet request with no
			// even-port or response-content check. Exceptions from comHelper are not caught here.
			bool result = false;

			if (IsCamSupportingMulticast(model, compressionMode))
			{
				if (rtpMulticastPort < 1)
				{
					comHelper.Logger.LogFatal( "Samsung" ,() => { return string.Format("Invalid multicast port {0}", rtpMulticastPort); });
					return false;
				}

				//different command if MSerie / TSerie (MSerie supports one command for RTP and multicast properties)
				if (serie == SamsungConstants.CamSeries.M)
				{
					//multicast port must be an even number
					if (rtpMulticastPort % 2 == 0)
					{
						string req;
						string response;

						if (IsMSerieCamSupportingProfiles(model))
						{
							string profileName;
							int profileNumber;

							// Profile 5 or 7, the multicast profile for the encoder, is the one
							// enabled; DisableMulticastProperties later addresses profile 4 or 6
							// instead.
							GetMSerieCamProfile(encoderId, true, out profileName, out profileNumber);

							//send request to enable multicast for the color enc.

							req = "cgi-bin/basic.cgi?";
							req += "msubmenu=video&";
							req += "action=apply&";
							req += "profile_no=" + profileNumber + "&";
							// The trailing '&' lets the shared multicast parameters below be
							// appended directly.
							req += "rtp_mcast_use=1&";
						}
						else
						{
							//send request to enable RTP over UDP (default)

							req = "cgi-bin/network.cgi?";
							// Models without profiles need two requests: this one switches RTP to
							// protocol 2 and is sent immediately, and its failure returns false
							// before the port request is built.
							req += "msubmenu=stream&";
							req += "action=apply&";
							req += "rtp_protocol=2";

							if (!comHelper.SendRequest(req, out response))
							{
								comHelper.Logger.LogError("Samsung" , () => { return "SamsungUtils:EnableMulticastProperties: (" + model + ") could not set UDP multicast mode."; });
								return false;
							}

							//setting RTP candidate port range so as to include rtpmulticastPort

							int rtpPortMin = -1;
							// The camera's RTP candidate port range is moved off the multicast
							// port, into whichever side of 20000..40000 is larger. Port 25000 is
							// 5000 above the bottom and 15000 below the top, so the range becomes
							// 25004..40000; port 36000 gives 20000..35996.
							int rtpPortMax = -1;
							int rtpMulticastPortMinusBottom = rtpMulticastPort - 20000;
							int topMinusRtpMulticastPort = 40000 - rtpMulticastPort;

							// A port outside 20000..40000 cannot split the range, so the full
							// range is sent and a warning is logged.
							if (rtpMulticastPortMinusBottom < 0 || topMinusRtpMulticastPort < 0)
							{
								//out of range
								//use the whole range

								comHelper.Logger.LogWarning(  "Samsung", () => { return string.Format("{0} : model = {1}; Multicast port is out of range {2}", "SamsungUtils:EnableMulticastProperties", model, rtpMulticastPort); });

								rtpPortMin = 20000;
								rtpPortMin += rtpPortMin % 2;
								rtpPortMax = 40000;
								rtpPortMax += rtpPortMin % 2;
							}
							else if (rtpMulticastPortMinusBottom < topMinusRtpMulticastPort)
							{
								// An odd minimum is rounded up to even; with the even multicast
								// port already required, the + 4 gives an even value.
								rtpPortMin = rtpMulticastPort + 4;
								rtpPortMin += rtpPortMin % 2;
								rtpPortMax = 40000;
							}
							else if (topMinusRtpMulticastPort < rtpMulticastPortMinusBottom || topMinusRtpMulticastPort == rtpMulticastPortMinusBottom)
							{
								// Ties go to this branch: port 30000 is 10000 from each end and
								// gives 20000..29996. An odd maximum is rounded down to even.
								rtpPortMax = rtpMulticastPort - 4;
								rtpPortMax -= rtpPortMax % 2;
								rtpPortMin = 20000;
							}

							// This request replaces the earlier one in req and carries the range;
							// the multicast parameters below are appended to it.
							req = "cgi-bin/basic.cgi?";
							req += "msubmenu=ip&";
							req += "action=apply&";
							req += "rtp_port_min=" + rtpPortMin + "&";
							req += "rtp_port_max=" + rtpPortMax + "&";
						}

						//enable multicast
						req += "rtp_mcast_addr=" + rtpMulticastAddress + "&";
						// Both M series paths share this tail, and the TTL is fixed at 32.
						req += "rtp_mcast_port=" + rtpMulticastPort + "&";
						req += "rtp_mcast_ttl=32";

						comHelper.Logger.LogDebug( "Samsung"	, () => { return "SamsungUtils:EnableMulticastProperties: (" + model + ") enabling multicast"; });

						// Success needs both a delivered request and a response without the text
						// "NG"; either failure is only logged and leaves result false.
						if (!comHelper.SendRequest(req, out response))
						{
							comHelper.Logger.LogError(  "Samsung" , () => { return "SamsungUtils:EnableMulticastProperties: (" + model + ") could not set the multicast address or port."; });
						}
						else if (response.Contains("NG"))
						{
							comHelper.Logger.LogError(  "Samsung" , () => { return "SamsungUtils:EnableMulticastProperties: (" + model + ") could not set the multicast address or port with response = NG."; });
						}
						else
						{
							comHelper.Logger.LogDebug( "Samsung" , () => { return "SamsungUtils:EnableMulticastProperties: (" + model + ") set the multicast address (" + rtpMulticastAddress + "), and port (" + rtpMulticastPort + ") success."; });
							
                            //Camera resettings after multicast mode setting may occur. Therefore caller has to consider this condition.

							result = true;
						}
					}
					else
					{
						// An odd port is rejected with a warning, and the method returns false
						// without sending any request.
						comHelper.Logger.LogWarning(  "Samsung" , () => { return "SamsungUtils:EnableMulticastProperties: (" + model + ") checked that the multicast port is not an even number."; });
					}
				}
				else
				{
					string req;

					// The other series takes one request that both enables multicast and sets
					// address and port; only delivery is checked, not the response body.
					req =  "public/stw.cgi?function=rtpSet";
					req += "&rtpMulticastEnable=1";
					req += "&multicastIp=" + rtpMulticastAddress;
					req += "&multicastPort=" + rtpMulticastPort;

					comHelper.Logger.LogDebug( "Samsung" , () => { return "SamsungUtils:EnableMulticastProperties: (" + model + ") enabling multicast"; });

					string response;

					if (!comHelper.SendRequest(req, out response))
					{
						comHelper.Logger.LogError(  "Samsung" , () => { return "SamsungUtils:EnableMulticastProperties: (" + model + ") could not set the multicast address or port."; });
					}
					else
					{
						comHelper.Logger.LogDebug( "Samsung" , () => { return "SamsungUtils:EnableMulticastProperties: (" + model + ") set the multicast address (" + rtpMulticastAddress + "), and port (" + rtpMulticastPort + ") success."; });
						result = true;
					}
				}
			}
			else
			{
				comHelper.Logger.LogError(  "Samsung" , () => { return "SamsungUtils:EnableMulticastProperties: (" + model + ") does not support multicast"; });
			}

			comHelper.Logger.LogDebug( "Samsung" , () => { return "SamsungUtils:EnableMulticastProperties: End."; });

			return result;
		}

		/// <summary>
		/// Turns multicast off with a series-specific request and logs whether comHelper delivered
		/// it; nothing is returned and the response content is not checked. Profile models clear
		/// rtp_mcast_use on the unicast profile of the encoder (4 or 6), other M series models
		/// switch RTP back to protocol 1, and every other series sends rtpSet with multicast
		/// disabled. Exceptions from comHelper reach the caller.
		/// </summary>
		public static void DisableMulticastProperties(HttpCommunicationHelper comHelper, string model, SamsungConstants.CamSeries serie, int encoderId)
		{
			string response;

			string req;

			if (serie == SamsungConstants.CamSeries.M)
			{
				if (IsMSerieCamSupportingProfiles(model))
				{
					string profileName;
					int profileNumber;

					// isMulticast is false here, so the profile number is the unicast one of the
					// pair, not the one EnableMulticastProperties enabled.
					GetMSerieCamProfile(encoderId, false, out profileName, out profileNumber);

					//send request to disable UDP mode

					req = "cgi-bin/basic.cgi?";
					req += "msubmenu=video&";
					req += "action=apply&";
					req += "profile_no=" + profileNumber+ "&";
					req += "rtp_mcast_use=0";
				}
				else
				{
					//send request to disable RTP over UDP mode

					req = "cgi-bin/network.cgi?";
					req += "msubmenu=stream&";
					req += "action=apply&";
					req += "rtp_protocol=1";
				}
			}
			else
			{
				req = "public/stw.cgi?function=rtpSet";
				req += "&rtpMulticastEnable=0";
			}

			comHelper.Logger.LogDebug( "Samsung" , () => { return "SamsungUtils:DisableMulticastProperties: (" + model + ") disabling multicast."; });

			if (!comHelper.SendRequest(req, out response))
			{
				comHelper.Logger.LogError(  "Samsung" , () => { return "SamsungUtils:DisableMulticastProperties: (" + model + ") could not disable multicast."; });
			}
			else
			{
				comHelper.Logger.LogDebug( "Samsung" , () => { return "SamsungUtils:DisableMulticastProperties: (" + model + ") multicast disabled."; });
			}
		}

		/// <summary>
		/// Enables multicast through EnableMulticastProperties, then always waits one second, and
		/// for models listed by IsCamResettingAfterMulticastSet waits for the camera to answer
		/// again. The return value is the enable result: the wait outcome does not change it, and
		/// an exception from any step makes it false. The call blocks the thread for at least one
		/// second and up to about five minutes.
		/// </summary>
		public static bool SetMulticastMode(HttpCommunicationHelper comHelper, string logIdentifier, string model, SamsungConstants.CamSeries serie, CompressionModeEnum compressionMode, int encoderId, string rtpMulticastAddress, int rtpMulticastPort)
		{
			bool result = true;

			string func = "SamsungUtils:CheckMulticastMode[" + logIdentifier + "]";

			comHelper.Logger.LogDebug( "Samsung" , () => func + ": Begin."); 

			try
			{
				comHelper.Logger.LogDebug( "Samsung" , () => { return  func + ": Nextiva multicast address = " + rtpMulticastAddress + ", Nextiva multicast port = " + rtpMulticastPort; });

				result = EnableMulticastProperties(comHelper, model, serie, compressionMode, encoderId, rtpMulticastAddress, rtpMulticastPort);

				//wait 1 seconds to let the camera start on the multicast
				System.Threading.Thread.Sleep(1000);

				// These models restart after the change, so the camera is polled until it responds
				// again.
				if (IsCamResettingAfterMulticastSet(model))
				{
					comHelper.Logger.LogDebug( "Samsung" , () => func + ": Wait for reboot!"); 

					//wait for the camera to finish the reboot
					int cpt = 0;
					string req = "cgi-bin/basic.cgi?msubmenu=ip&action=view";
					DateTime now = DateTime.Now;

					// Sends a view request every second until one SendRequest call returns true or
					// 300000 ms, five minutes, have passed; a false return or a thrown exception
					// just leads to the next attempt.
					while ((DateTime.Now - now).TotalMilliseconds < 300000)
					{
						try
						{
							string response;

							if (comHelper.SendRequest(req, out response))
							{
								break;
							}
						}
						catch
						{
							cpt++;
						}

						System.Threading.Thread.Sleep(1000);
					}
				}
			}
			catch (Exception e)
			{
				result = false;
				comHelper.Logger.LogError(  "Samsung" , () => func + logIdentifier + ": Exception found: w/ Message=" + e.Message + "\r\n StackTrace=" + e.StackTrace); 
			}

			comHelper.Logger.LogDebug( "Samsung" , () => func + ": End."); 

			return result;
		}

		/// <summary>
		/// Disables multicast through DisableMulticastProperties. Returns false only when an
		/// exception escapes that call; a request that comHelper reports as failed is logged there
		/// and still gives true.
		/// </summary>
		public static bool SetUnicastMode(HttpCommunicationHelper comHelper, string logIdentifier, string model, SamsungConstants.CamSeries serie, int encoderId)
		{
			string func = "SamsungUtils:SetUnicastMode[" + logIdentifier + "]";
			bool result = true;

			comHelper.Logger.LogDebug( "Samsung" , () => func + ": Begin."); 

			try
			{
				DisableMulticastProperties(comHelper, model, serie, encoderId);
			}
			catch (Exception e)
			{
				result = false;
				comHelper.Logger.LogError(  "Samsung" , () => func + logIdentifier + ": Exception found: w/ Message=" + e.Message + "\r\n StackTrace=" + e.StackTrace); 
			}

			comHelper.Logger.LogDebug( "Samsung" , () => func + ": End."); 
			return result;
		}

		/// <summary>
		/// Builds an XML body that sets iris mode and level for video source 0. A mode of 0 gives
		/// IrisMode 0 and any other value gives 1, and level is clamped to 0..64, so mode 3 with
		/// level 80 gives IrisMode 1 and IrisLevel 64. The markers value1 and value2 are written
		/// into the template first and then replaced with the numbers.
		/// </summary>
		public static string CreateIrisXml(int mode, int level)
		{
            int value = mode == 0 ? 0 : 1;
            int lvl = level;
            string xml = "";

            //Check value range
            if (lvl < 0)
            {
                lvl = 0;
            }
            else if (lvl > 64)
            {
                lvl = 64;
            }

            xml = @"<SetImageSetting>" + "\n" +
                  "<VideoSourceIndex>0</VideoSourceIndex>" + "\n" +
                  "<ImageExposure>" + "\n";
            xml += "<IrisMode>value1</IrisMode>" + "\n";
            xml += "<IrisLevel>value2</IrisLevel>" + "\n";
            xml += "</ImageExposure>" + "\n" +
                   "<TestCmd>0</TestCmd>" + "\n" +
                   "</SetImageSetting>";

            //Fill parameters in the xml
            xml = xml.Replace("value1", value.ToString());
            // Neither marker appears elsewhere in the template, so each Replace changes only its
            // own element.
            xml = xml.Replace("value2", lvl.ToString());

            return xml;
		}

		/// <summary>
		/// True when the model is in either of the two brightness lists that follow.
		/// </summary>
		public static bool IsCamSupportingBrightness(string modelName) {return IsMSerieCamSupportingBrightnessVideoIf(modelName) || IsMSerieCamSupportingBrightnessCameraIf(modelName);}
		
		/// <summary>
		/// Like the other model predicates, this tests whether any listed digit string appears
		/// anywhere in the name, using the case-sensitive match of string.Contains; a null
		/// modelName throws NullReferenceException. The ten codes are the same as in
		/// IsCamSupportingContrast.
		/// </summary>
		public static bool IsMSerieCamSupportingBrightnessVideoIf(string modelName)
		{
			return modelName.Contains("2000") || 
                   modelName.Contains("2331") || 
                   modelName.Contains("2335") || 
                   modelName.Contains("3000") || 
                   modelName.Contains("3080") || 
                   modelName.Contains("5368") || 
                   modelName.Contains("5399") ||
                   modelName.Contains("6225") ||
                   modelName.Contains("7225") ||
                   modelName.Contains("7478");
		}

		/// <summary>
		/// Thirteen codes; a model in neither this list nor the previous one gets false from
		/// IsCamSupportingBrightness.
		/// </summary>
		public static bool IsMSerieCamSupportingBrightnessCameraIf(string modelName)
		{
			return modelName.Contains("1000") ||
                   modelName.Contains("1010") ||
				   modelName.Contains("3082") || 
				   modelName.Contains("3371") || 
				   modelName.Contains("5000") || 
				   modelName.Contains("5011") || 
				   modelName.Contains("5061") || 
				   modelName.Contains("5080") || 
				   modelName.Contains("5200") ||
				   modelName.Contains("5300") ||
                   modelName.Contains("6200") ||
				   modelName.Contains("7000") ||
                   modelName.Contains("7080");
		}

		/// <summary>
		/// Defaults to 1..100 and changes only the maximum: 65 for 3082, 255 for 1000 or 1010, 50
		/// for 5011 or 5061. The checks run in that order, so a name containing two of these codes
		/// takes the first match. The minimum stays 1 for every model.
		/// </summary>
		public static void GetMSerieCamBrightnessRange(string modelName, out int minBrightness, out int maxBrightness)
		{
			minBrightness = 1;
			maxBrightness = 100;

			if (modelName.Contains("3082"))
			{
				maxBrightness = 65;
			}
			else if(modelName.Contains("1000") || 
                    modelName.Contains("1010"))
			{
				maxBrightness = 255;
			}
			else if (modelName.Contains("5011") ||
                     modelName.Contains("5061"))
			{
				maxBrightness = 50;
			}
		}

		/// <summary>
		/// Returns true when any of these seventeen codes appears in the name; the list is the same
		/// as in IsMSerieCamSupportingProfiles.
		/// </summary>
		public static bool IsMSerieCamUsingSubnetLut(string modelName)
		{
			return modelName.Contains("1000") ||
                   modelName.Contains("1010") ||
				   modelName.Contains("3082") ||
                   modelName.Contains("3120") ||
				   modelName.Contains("3371") ||
                   modelName.Contains("3430") ||
				   modelName.Contains("5000") ||
                   modelName.Contains("5010") || 
				   modelName.Contains("5011") ||
				   modelName.Contains("5061") ||
				   modelName.Contains("5080") ||
				   modelName.Contains("5200") ||
				   modelName.Contains("5300") ||
                   modelName.Contains("6200") ||
				   modelName.Contains("7000") ||
                   modelName.Contains("7080") ||
				   modelName.Contains("7479");
		}

		/// <summary>
		/// Ten codes: the list of IsMSerieCamSupportingBrightnessCameraIf without 1000, 1010 and
		/// 3082.
		/// </summary>
		public static bool IsCamSupportingSaturation(string modelName)
		{
            return modelName.Contains("3371") ||
				   modelName.Contains("5000") ||
				   modelName.Contains("5011") ||
				   modelName.Contains("5061") ||
                   modelName.Contains("5080") ||
				   modelName.Contains("5200") ||
				   modelName.Contains("5300") ||
                   modelName.Contains("6200") ||
				   modelName.Contains("7000") ||
                   modelName.Contains("7080");
		}

		/// <summary>
		/// Same ten codes as IsMSerieCamSupportingBrightnessVideoIf.
		/// </summary>
		public static bool IsCamSupportingContrast(string modelName)
		{
			return modelName.Contains("2000") || 
                   modelName.Contains("2331") || 
                   modelName.Contains("2335") || 
                   modelName.Contains("3000") || 
                   modelName.Contains("3080") || 
                   modelName.Contains("5368") || 
                   modelName.Contains("5399") || 
                   modelName.Contains("6225") || 
                   modelName.Contains("7225") || 
                   modelName.Contains("7478");
		}

        /// <summary>
        /// True only for names containing 3750 or 7478; every other name returns false.
        /// </summary>
        public static bool IsCamDefaultCompressionModeMpeg4(string modelName)
		{
            return modelName.Contains("3750") || 
                   modelName.Contains("7478");
		}

        /// <summary>
        /// Names containing 3301, 3370 or 3750 are T series; every other name, including an unknown
        /// one, is treated as M series.
        /// </summary>
        public static SamsungConstants.CamSeries GetCamSerieFromModel(string modelName)
		{
            SamsungConstants.CamSeries camSerie = SamsungConstants.CamSeries.M;
            if (modelName.Contains("3301") ||
                modelName.Contains("3370") ||
                modelName.Contains("3750"))
            {
                camSerie = SamsungConstants.CamSeries.T;
            }

            return camSerie;
		}

        /// <summary>
        /// Wrapper that returns only the resolution list and discards the three frame rate arrays.
        /// </summary>
        public static void GetSupportedResolutions(string modelName, string videoType, string captureMode, 
                                                   out string[] supportedResolutions)
        {
            uint[] dummyArray1;
            uint[] dummyArray2;
            uint[] dummyArray3;

            GetSupportedResolutionsFrameRates(modelName, videoType, captureMode,
                                              out supportedResolutions, 
                                              out dummyArray1, out dummyArray2, out dummyArray3);
        }

        /// <summary>
        /// Returns parallel arrays for a model and video standard: supportedResolutions[i] pairs
        /// with supportedMinFrameRates[i] and supportedMaxFrameRates[i]. supportedFrameRates either
        /// lists allowed discrete rates or holds a single 0, which GetCamClosestSupportedFrameRate
        /// reads as any whole rate between the row's min and max. Model branches are tested in
        /// order and the first match wins, so a name containing 5080R takes the first branch.
        /// Unknown models get null for all four outputs.
        /// </summary>
        public static void GetSupportedResolutionsFrameRates(string modelName, string videoType, string captureMode, 
                                                             out string[] supportedResolutions,
                                                             out uint[] supportedMinFrameRates, out uint[] supportedMaxFrameRates, out uint[] supportedFrameRates)
		{
		    string[] supportedResNTSC;
		    string[] supportedResPAL;
		    uint[] supportedMinFrameRateNTSC;
		    uint[] supportedMinFrameRatePAL;
		    uint[] supportedMaxFrameRateNTSC;
		    uint[] supportedMaxFrameRatePAL;
		    uint[] supportedFrameRateNRSC;
		    uint[] supportedFrameRatePAL;

		    supportedResolutions = null;

            if (modelName.Contains("5000") ||
                modelName.Contains("5010") ||
                 modelName.Contains("5080"))
            {
                //resolution list row, frame rate row
                supportedResNTSC = new string[] { "1280x1024", "1280x720", "800x600", "640x480", "320x240" };
                supportedMaxFrameRateNTSC = new uint[] { 22, 30, 30, 30, 30 };
                supportedMinFrameRateNTSC = new uint[] { 1, 1, 1, 1, 1 };
                supportedFrameRateNRSC = new uint[] { 0 };

                supportedResPAL = supportedResNTSC;
                supportedMaxFrameRatePAL = new uint[] { 22, 25, 25, 25, 25 };
                supportedMinFrameRatePAL = new uint[] { 1, 1, 1, 1, 1 };
                supportedFrameRatePAL = new uint[] { 0 };
            }
            else if (modelName.Contains("5200"))
            {
                //resolution list row, frame rate row
                supportedResNTSC = new string[] { "1280x1024", "1280x720", "800x600" };
                supportedMaxFrameRateNTSC = new uint[] { 25, 30, 30 };
                supportedMinFrameRateNTSC = new uint[] { 1, 1, 1 };
                supportedFrameRateNRSC = new uint[] { 0 };

                supportedResPAL = supportedResNTSC;
                supportedMaxFrameRatePAL = new uint[] { 25, 25, 25 };
                supportedMinFrameRatePAL = new uint[] { 1, 1, 1 };
                supportedFrameRatePAL = new uint[] { 0 };
            }
            else if (modelName.Contains("5300"))
            {
                //resolution list row, frame rate row
                supportedResNTSC = new string[] { "1280x1024", "1280x720", "800x600", "0x0", "0x0", "1024x768" };
                // Entries of "0x0" parse to width and height 0, so they never match a requested
                // size in GetCamClosestSupportedFrameRate, while the later entries keep their
                // index positions.
                supportedResPAL = new string[] { "1280x1024", "1280x720", "800x600", "0x0", "0x0", "1024x768" };
                supportedMaxFrameRateNTSC = new uint[] { 30, 30, 30, 30, 30, 30 };
                supportedMaxFrameRatePAL = new uint[] { 30, 30, 30, 30, 30, 30 };
                supportedMinFrameRateNTSC = new uint[] { 1, 1, 1, 1, 1, 1 }; 
                supportedMinFrameRatePAL = new uint[] { 1, 1, 1, 1, 1, 1 };
                supportedFrameRateNRSC = new uint[] { 0 };
                supportedFrameRatePAL = new uint[] { 0 };
            }
            else if (modelName.Contains("6200"))
            {
                //resolution list row, frame rate row
                supportedResNTSC = new string[] { "1920x1080", "0x0", "0x0", "1280x720", "0x0", "0x0", "0x0", "640x480" };
                supportedMaxFrameRateNTSC = new uint[] { 30, 30, 30, 30, 30, 30, 30, 30 };
                supportedMinFrameRateNTSC = new uint[] { 1, 1, 1, 1, 1, 1, 1, 1 };
                supportedFrameRateNRSC = new uint[] { 0 };

                supportedResPAL = supportedResNTSC;
				supportedMaxFrameRatePAL = new uint[] { 30, 30, 30, 30, 30, 30, 30, 30 };
				supportedMinFrameRatePAL = new uint[] { 1, 1, 1, 1, 1, 1, 1, 1 };
                supportedFrameRatePAL = new uint[] { 0 };
            }
            else if (modelName.Contains("5011") ||
                     modelName.Contains("5061"))
            {
                //resolution list row, frame rate row
                supportedResNTSC = new string[] { "1280x1024", "1280x720", "0x0", "0x0", "640x480" };
                supportedMaxFrameRateNTSC = new uint[] { 30, 30, 30, 30, 30 };
                supportedMinFrameRateNTSC = new uint[] { 1, 1, 1, 1, 1 };
                supportedFrameRateNRSC = new uint[] { 0 };

                supportedResPAL = supportedResNTSC;
                supportedMaxFrameRatePAL = new uint[] { 25, 25, 25, 25, 25 };
                supportedMinFrameRatePAL = new uint[] { 1, 1, 1, 1, 1 };
                supportedFrameRatePAL = new uint[] { 0 };
            }
            else if (modelName.Contains("1000") ||
                     modelName.Contains("1010"))
            {
                //resolution list row, frame rate row
                supportedResNTSC = new string[] { "640x480", "320x240" };
                supportedMaxFrameRateNTSC = new uint[] { 30, 30 };
                supportedMinFrameRateNTSC = new uint[] { 1, 1 };
                supportedFrameRateNRSC = new uint[] { 0 };

                supportedResPAL = supportedResNTSC;
                supportedMaxFrameRatePAL = new uint[] { 25, 25 };
                supportedMinFrameRatePAL = new uint[] { 1, 1 };
                supportedFrameRatePAL = new uint[] { 0 };
            }
            else if (modelName.Contains("2000") ||
                     modelName.Contains("2331") ||
                     modelName.Contains("2335") ||
                     modelName.Contains("3000") ||
                     modelName.Contains("3080") ||
                     modelName.Contains("5368") ||
                     modelName.Contains("5399") ||
                     modelName.Contains("6225") ||
                     modelName.Contains("7225"))
            {
                //resolution list row, frame rate row
                supportedResNTSC = new string[] { "704x480", "640x480", "352x240" };
                supportedMaxFrameRateNTSC = new uint[] { 30, 30, 30 };
                supportedMinFrameRateNTSC = new uint[] { 1, 1, 1 };
                supportedFrameRateNRSC = new uint[] { 30, 15, 8, 3, 1 };

                supportedResPAL = new string[] { "704x576", "640x480", "352x288" };
                supportedMaxFrameRatePAL = new uint[] { 25, 25, 25 };
                supportedMinFrameRatePAL = new uint[] { 1, 1, 1 };
                supportedFrameRatePAL = new uint[] { 25, 13, 6, 3, 1 };
            }
            else if (modelName.Contains("7478"))
            {
                //resolution list row, frame rate row
                supportedResNTSC = new string[] { "720x480", "640x480", "352x240" };
                supportedMaxFrameRateNTSC = new uint[] { 30, 30, 30 };
                supportedMinFrameRateNTSC = new uint[] { 1, 1, 1 };
                supportedFrameRateNRSC = new uint[] { 30, 15, 8, 3, 1 };

                supportedResPAL = new string[] { "720x576", "640x480", "352x288" };
                supportedMaxFrameRatePAL = new uint[] { 25, 25, 25 };
                supportedMinFrameRatePAL = new uint[] { 1, 1, 1 };
                supportedFrameRatePAL = new uint[] { 25, 13, 6, 3, 1 };
            }
            else if (modelName.Contains("3082") ||
                     modelName.Contains("3120") ||
                     modelName.Contains("3430")  ||
                     modelName.Contains("7479"))
            {
                //resolution list row, frame rate row
                supportedResNTSC = new string[] { "704x480", "0x0", "352x240" };
                supportedMaxFrameRateNTSC = new uint[] { 30, 30, 30 };
                supportedMinFrameRateNTSC = new uint[] { 1, 1, 1 };
                supportedFrameRateNRSC = new uint[] { 0 };

                supportedResPAL = new string[] { "704x576", "0x0", "352x288" };
                supportedMaxFrameRatePAL = new uint[] { 25, 25, 25 };
                supportedMinFrameRatePAL = new uint[] { 1, 1, 1 };
                supportedFrameRatePAL = new uint[] { 0 };
            }
            else if (modelName.Contains("3371"))
            {
                //resolution list row, frame rate row
                supportedResNTSC = new string[] { "704x480", "0x0", "352x240" };
                supportedMaxFrameRateNTSC = new uint[] { 30, 30, 30 };
                supportedMinFrameRateNTSC = new uint[] { 2, 2, 2 };
                supportedFrameRateNRSC = new uint[] { 0 };

                supportedResPAL = new string[] { "704x576", "0x0", "352x288" };
                supportedMaxFrameRatePAL = new uint[] { 25, 25, 25 };
                supportedMinFrameRatePAL = new uint[] { 2, 2, 2 };
                supportedFrameRatePAL = new uint[] { 0 };
            }
            else if (modelName.Contains("7000") ||
                     modelName.Contains("7080"))
            {
                // Capture modes containing "2MP", such as "2MPixels", use the first table; every
                // other value, including "3MPixels" and "Default", uses the second. Both standards
                // share one array per list.
                if (captureMode.Contains("2MP"))
                {
                    //resolution list row, frame rate row
                    supportedResPAL = supportedResNTSC = new string[] { "1920x1080", "0x0", "0x0", "1280x720", "0x0", "800x600" };
                    supportedMaxFrameRatePAL = supportedMaxFrameRateNTSC = new uint[] { 25, 30, 30, 30, 30, 30 };
                    supportedMinFrameRatePAL = supportedMinFrameRateNTSC = new uint[] { 6, 6, 6, 6, 6, 6 };
                }
                else//3Mp
                {
                    //resolution list row, frame rate row
                    supportedResPAL = supportedResNTSC = new string[] { "2048x1536", "1920x1080", "0x0", "0x0", "0x0", "1280x720", "0x0", "800x600" };
                    supportedMaxFrameRatePAL = supportedMaxFrameRateNTSC = new uint[] { 15, 20, 20, 20, 20, 20, 20, 20 };
                    supportedMinFrameRatePAL = supportedMinFrameRateNTSC = new uint[] { 6, 6, 6, 6, 6, 6, 6, 6 };
                }

                // Both standards share a single {0} array, so for these models the frame rate is
                // always clamped to min..max rather than chosen from a list.
                supportedFrameRatePAL = supportedFrameRateNRSC = new uint[] { 0 };
            }
            else if (modelName.Contains("3301") ||
                     modelName.Contains("3370") ||
                     modelName.Contains("3750"))
            {
                //resolution list row, frame rate row
                supportedResNTSC = new string[] { "704x480", "352x240", "176x120" };
                supportedMaxFrameRateNTSC = new uint[] { 30, 30, 30 };
                supportedMinFrameRateNTSC = new uint[] { 1, 1, 1 };
                // Fixed rate lists run from highest to lowest, and GetCamClosestSupportedFrameRate
                // scans them from the end to find the smallest listed rate not below the desired
                // one.
                supportedFrameRateNRSC = new uint[] { 30, 25, 20, 15, 10, 5, 2, 1 };

                supportedResPAL = new string[] { "704x576", "352x288", "176x144" };
                supportedMaxFrameRatePAL = new uint[] { 25, 25, 25 };
                supportedMinFrameRatePAL = new uint[] { 1, 1, 1 };
                supportedFrameRatePAL = new uint[] { 25, 20, 15, 10, 5, 2, 1 };
            }
            else
            {
                supportedResNTSC = null;
                supportedResPAL = null;
                supportedMinFrameRateNTSC = null;
                supportedMinFrameRatePAL = null;
                supportedMaxFrameRateNTSC = null;
                supportedMaxFrameRatePAL = null;
                supportedFrameRateNRSC = null;
                supportedFrameRatePAL = null;
            }

            // Any videoType without "NTSC", including an empty one, gets the PAL arrays.
            if (videoType.Contains("NTSC"))
            {
                supportedResolutions = supportedResNTSC;
                supportedMinFrameRates = supportedMinFrameRateNTSC;
                supportedMaxFrameRates = supportedMaxFrameRateNTSC;
                supportedFrameRates = supportedFrameRateNRSC;
            }
            else//PAL
            {
                supportedResolutions = supportedResPAL;
                supportedMinFrameRates = supportedMinFrameRatePAL;
                supportedMaxFrameRates = supportedMaxFrameRatePAL;
                supportedFrameRates = supportedFrameRatePAL;
            }
        }

        /// <summary>
        /// Picks a whole frame rate the camera accepts for an exact resolution. The desired rate is
        /// rounded up and raised to at least 1, and the matching row from
        /// GetSupportedResolutionsFrameRates gives min and max. With a single-0 rate list the rate
        /// is clamped to min..max; otherwise the smallest listed rate at or above the desired one
        /// is chosen and its index returned in ixClosestFrameRate. Returns 0 when the model is
        /// unknown or no row matches the size.
        /// </summary>
        public static uint GetCamClosestSupportedFrameRate(IAdaptorLogger logger,
                                                           string modelName, string videoType, string captureMode,
                                                           int resolutionWidth, int resolutionHeight,
                                                           double desiredFrameRate, out uint ixClosestFrameRate)
        {
            string[] supportedResolutions;

            uint[] supportedMinFrameRates;
            uint[] supportedMaxFrameRates;
            uint[] supportedFrameRates;

            uint supportedMinFrameRate = 0;
            uint supportedMaxFrameRate = 0;
            uint closestFrameRate = 0;

            ixClosestFrameRate = 0;


            //The supported frame rates are whole numbers
            if (desiredFrameRate - (uint)desiredFrameRate > 0)
            {
                // Rounding up means a request is never served by a lower whole rate: 12.5 becomes
                // 13 and 29.97 becomes 30.
                desiredFrameRate = System.Math.Ceiling(desiredFrameRate);
            }

            uint wholeNumberDesiredFrameRate = (uint)(desiredFrameRate);
            // A desired rate of 0 is treated as 1.
            if (wholeNumberDesiredFrameRate == 0)
            {
                wholeNumberDesiredFrameRate = 1;
            }

            GetSupportedResolutionsFrameRates(modelName, videoType, captureMode, 
                                              out supportedResolutions, 
                                              out supportedMinFrameRates,
                                              out supportedMaxFrameRates, 
                                              out supportedFrameRates);

            // The length checks keep the loop from indexing past a shorter array; any mismatch
            // leaves min and max at 0, which leads to a result of 0.
            if (supportedMaxFrameRates != null && 
                supportedResolutions != null &&
                resolutionWidth > 0 && resolutionHeight > 0 &&
                supportedMinFrameRates.Length == supportedResolutions.Length &&
                supportedMaxFrameRates.Length == supportedResolutions.Length)
            {
                for (int i = 0; i < supportedResolutions.Length; ++i)
                {
                    int supportedRowWidth = 0;
                    int supportedRowHeight = 0;

                    // Rows such as "0x0" parse to 0 and never equal the positive requested size,
                    // and the first exact match ends the search.
                    if (ExtractWidthAndHeightFromString(logger, supportedResolutions[i],
                                                        ref supportedRowWidth, ref supportedRowHeight))
                    {
                        if (supportedRowWidth == resolutionWidth &&
                            supportedRowHeight == resolutionHeight)
                        {
                            supportedMaxFrameRate = supportedMaxFrameRates[i];
                            supportedMinFrameRate = supportedMinFrameRates[i];
                            break;
                        }
                    }
                }
            }

            // A nonzero max means a model branch assigned all arrays together, so
            // supportedFrameRates is not null here.
            if (supportedMaxFrameRate != 0 && supportedFrameRates.Length > 0)
            {
                // Clamp case: for a 5200 under NTSC at 1280x1024 the row allows 1 to 25, so a
                // desired 29.97 becomes 30 and is lowered to 25. ixClosestFrameRate stays 0 on
                // this path.
                if (supportedFrameRates.Length == 1 && supportedFrameRates[0] == 0)
                {
                    closestFrameRate = wholeNumberDesiredFrameRate;
                    if (closestFrameRate > supportedMaxFrameRate)
                    {
                        closestFrameRate = supportedMaxFrameRate;
                    }
                    else if (closestFrameRate < supportedMinFrameRate)
                    {
                        closestFrameRate = supportedMinFrameRate;
                    }
                }
                else
                {
                    // Scans from the lowest listed rate upward and stops at the first rate at
                    // least as high as the desired one, or when a rate exceeds the row's max. For
                    // the list 30, 15, 8, 3, 1 and a desired 10, indices 4, 3 and 2 are too low
                    // and index 1 gives 15.
                    for (int i = supportedFrameRates.Length - 1; (i >= 0) && (supportedFrameRates[i] <= supportedMaxFrameRate); --i)
                    {
                        if (wholeNumberDesiredFrameRate <= supportedFrameRates[i])
                        {
                            closestFrameRate = supportedFrameRates[i];
                            ixClosestFrameRate = (uint)i;
                            break;
                        }
                    }

                    // When nothing high enough was found, as for a desired 40, the highest listed
                    // rate at index 0 is used, which matches ixClosestFrameRate's initial 0.
                    if (closestFrameRate == 0)
                    {
                        closestFrameRate = supportedFrameRates[0];
                    }
                }
            }

            return closestFrameRate;
        }

		/// <summary>
		/// Besides bare codes this list matches the full text "SNV-3120", so a name containing 3120
		/// with a different prefix is not matched.
		/// </summary>
		public static bool IsCamSupportingImageFlip(string modelName)
		{return modelName.Contains("3082") || modelName.Contains("SNV-3120") || modelName.Contains("5000") || modelName.Contains("5010") || modelName.Contains("5011") || modelName.Contains("5061") || modelName.Contains("5080") || modelName.Contains("5200") || modelName.Contains("7000")|| modelName.Contains("7080");}

        /// <summary>
        /// Thirteen entries: the image flip list plus 3371, 5300 and 6200, again with "SNV-3120"
        /// matched as full text.
        /// </summary>
        public static bool IsCamSupportingImageMirroring(string modelName)
        {
            return modelName.Contains("3082") || modelName.Contains("SNV-3120") || modelName.Contains("3371") || modelName.Contains("5000") || modelName.Contains("5010") || modelName.Contains("5011") || modelName.Contains("5061") || modelName.Contains("5080") || modelName.Contains("5200") || modelName.Contains("5300") || modelName.Contains("6200") || modelName.Contains("7000") || modelName.Contains("7080");
        }

		/// <summary>
		/// For 6225, 7225 and 7478 the prefix is "mpeg4_" in MPEG4 mode and empty otherwise; all
		/// other models take their prefix from GetMSerieCamCodecPrefixString.
		/// </summary>
		public static string GetMSerieCamCodecBitRatePrefixString(string modelName, CompressionModeEnum compressionMode)
		{
			string bitRatePrefix = "";

			if (modelName.Contains("6225") ||
				 modelName.Contains("7225") ||
				 modelName.Contains("7478"))
			{
				if (compressionMode == CompressionModeEnum.MPEG4)
				{
					bitRatePrefix = "mpeg4_";
				}
			}
			else
			{
				bitRatePrefix = GetMSerieCamCodecPrefixString(compressionMode);
			}

			return bitRatePrefix;
		}

		/// <summary>
		/// Returns "m4_" for MPEG4, "h4_" for H264 and an empty string for any other mode.
		/// </summary>
		public static string GetMSerieCamCodecPrefixString(CompressionModeEnum compressionMode)
		{
			string prefix = "";

            if (compressionMode == CompressionModeEnum.MPEG4)
			{
				prefix = "m4_";
			}
            else if (compressionMode == CompressionModeEnum.H264)
			{
				prefix = "h4_";
			}

			return prefix;
		}

		/// <summary>
		/// Eleven codes; returns true when any appears in the name.
		/// </summary>
		public static bool IsMSerieCamSupportingDualEncoding(string modelName)
		{
			return modelName.Contains("1000") ||
                   modelName.Contains("1010") ||
				   modelName.Contains("3082") ||
                   modelName.Contains("3120") ||
				   modelName.Contains("3371") ||
                   modelName.Contains("3430") ||
				   modelName.Contains("5000") ||
                   modelName.Contains("5010") ||
				   modelName.Contains("5200") ||
				   modelName.Contains("5300") ||
				   modelName.Contains("7479");
		}

		/// <summary>
		/// Seventeen codes; this test selects the profile-based requests in
		/// CascadeMSerieCamHttpRequestCommand, EnableMulticastProperties and
		/// DisableMulticastProperties.
		/// </summary>
		public static bool IsMSerieCamSupportingProfiles(string modelName)
		{
			return modelName.Contains("1000") ||
                   modelName.Contains("1010") ||
				   modelName.Contains("3082") ||
				   modelName.Contains("3120") ||
				   modelName.Contains("3371") ||
                   modelName.Contains("3430") ||
				   modelName.Contains("5000") ||	
                   modelName.Contains("5010") ||
				   modelName.Contains("5011") ||
                   modelName.Contains("5061") ||
				   modelName.Contains("5080") ||
				   modelName.Contains("5200") ||
				   modelName.Contains("5300") ||
                   modelName.Contains("6200") ||
				   modelName.Contains("7000") ||
				   modelName.Contains("7080") ||
				   modelName.Contains("7479");
		}

		/// <summary>
		/// Holds the ten codes of IsMSerieCamUsingBitRateIndex plus 3301, 3370 and 3750, the names
		/// GetCamSerieFromModel treats as T series.
		/// </summary>
		public static bool IsMSerieCamUsingFrameRateIndex(string modelName)
		{
            return modelName.Contains("2000") ||
                   modelName.Contains("2331") ||
                   modelName.Contains("2335") ||
                   modelName.Contains("3000") ||
                   modelName.Contains("3080") ||
                   modelName.Contains("5368") ||
                   modelName.Contains("5399") ||
                   modelName.Contains("6225") ||
                   modelName.Contains("7225") ||
                   modelName.Contains("7478") ||
                   modelName.Contains("3301") ||
                   modelName.Contains("3370") ||
                   modelName.Contains("3750");
		}

		/// <summary>
		/// Gates both indexed bit rate conversions below; other models get 0 or -1 from them.
		/// </summary>
		public static bool IsMSerieCamUsingBitRateIndex(string modelName)
		{
		    return modelName.Contains("2000") ||
		           modelName.Contains("2331") ||
		           modelName.Contains("2335") ||
		           modelName.Contains("3000") ||
		           modelName.Contains("3080") ||
		           modelName.Contains("5368") ||
		           modelName.Contains("5399") ||
		           modelName.Contains("6225") ||
		           modelName.Contains("7225") ||
		           modelName.Contains("7478");
		}

		/// <summary>
		/// Every model is treated as multicast-capable except names containing 6225, 7225, 7478,
		/// 1000 or 1010.
		/// </summary>
		public static bool IsCamSupportingMulticast(string modelName, CompressionModeEnum compresionMode)
		{
			bool result = true;

			if (modelName.Contains("6225") ||
				modelName.Contains("7225") ||
				modelName.Contains("7478") || 
                modelName.Contains("1000") ||
                modelName.Contains("1010"))
			{
				result = false;//unavailable feature
			}
			
			return result;
		}

		/// <summary>
		/// True when either of the two request-type lists below matches; both require MPEG4 or
		/// H264.
		/// </summary>
		public static bool IsCamSupportingIFrameRequest(string modelName, CompressionModeEnum compresionMode)
		{return IsMSerieCamSupportingIFrameRequestType1(modelName, compresionMode) || IsMSerieCamSupportingIFrameRequestType2(modelName, compresionMode);}

		/// <summary>
		/// Three codes, and only in MPEG4 or H264 mode.
		/// </summary>
		public static bool IsMSerieCamSupportingIFrameRequestType1(string modelName, CompressionModeEnum compresionMode)
		{
            return (compresionMode == CompressionModeEnum.MPEG4 || compresionMode == CompressionModeEnum.H264) &&
					(modelName.Contains("6225") ||
					 modelName.Contains("7225") ||
					 modelName.Contains("7478"));
		}

		/// <summary>
		/// Seven codes, and only in MPEG4 or H264 mode.
		/// </summary>
		public static bool IsMSerieCamSupportingIFrameRequestType2(string modelName, CompressionModeEnum compresionMode)
		{
            return (compresionMode == CompressionModeEnum.MPEG4 || compresionMode == CompressionModeEnum.H264) &&
					(modelName.Contains("2000") ||
					 modelName.Contains("2331") ||
					 modelName.Contains("2335") ||
					 modelName.Contains("3000") ||
					 modelName.Contains("3080") ||
					 modelName.Contains("5368") ||
					 modelName.Contains("5399"));
		}

		/// <summary>
		/// Looks up a rate in the H264 or MPEG4 indexed table by resolutionIndex and bitRateIndex
		/// and divides it by a frame rate factor. An out-of-range bitRateIndex falls back to entry
		/// 0; an out-of-range resolutionIndex, another mode, or a model outside
		/// IsMSerieCamUsingBitRateIndex gives 0.
		/// </summary>
		public static uint GetMSerieCamBitRateFromBitRateIndex(string modelName, string videoType, uint sensorResolution, CompressionModeEnum compressionMode, uint frameRate, uint resolutionIndex, uint bitRateIndex)
		{
			uint result = 0;

			if (IsMSerieCamUsingBitRateIndex(modelName))
			{
				// The nominal rate is 30, or 25 when videoType contains "PAL"; the factor below is
				// computed against it.
				uint themisFrameRate = 30;
				if (videoType.Contains("PAL")) 
				{
					themisFrameRate = 25;
				}

				uint frameRateDiv = 1;

				if (frameRate > 0)
				{
					// Integer division, at least 1: PAL at 10 fps gives 25 / 10 = 2 and halves the
					// table value, while NTSC at 40 fps gives 0, which Math.Max lifts to 1. A
					// frameRate of 0 keeps the factor at 1.
					frameRateDiv = Math.Max(1u, themisFrameRate / frameRate);
				}

                if (compressionMode == CompressionModeEnum.H264)
				{
					if (resolutionIndex < SamsungConstants.INDEXED_H264_BITRATES.Length)
					{
						if (bitRateIndex < SamsungConstants.INDEXED_H264_BITRATES[resolutionIndex].Length)
						{
							result = SamsungConstants.INDEXED_H264_BITRATES[resolutionIndex][bitRateIndex];
						}
						else
						{
							result = SamsungConstants.INDEXED_H264_BITRATES[resolutionIndex][0];
						}

						result = result / frameRateDiv;
					}
				}
                else if (compressionMode == CompressionModeEnum.MPEG4)
				{
					if (resolutionIndex < SamsungConstants.INDEXED_MPEG4_BITRATES.Length)
					{
						if (bitRateIndex < SamsungConstants.INDEXED_MPEG4_BITRATES[resolutionIndex].Length)
						{
							result = SamsungConstants.INDEXED_MPEG4_BITRATES[resolutionIndex][bitRateIndex];
						}
						else
						{
							result = SamsungConstants.INDEXED_MPEG4_BITRATES[resolutionIndex][0];
						}

						result = result / frameRateDiv;
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Reverse lookup: scans the row for resolutionIndex from its last entry down and returns
		/// the first index whose rate, divided by the same factor as
		/// GetMSerieCamBitRateFromBitRateIndex, is at or below desiredBitRate, with that rate in
		/// selectedBitRate. With NTSC at 15 fps the factor is 2, so each table entry is halved
		/// before comparing. When no entry qualifies, the mode or index is not covered, or the
		/// model does not use bit rate indexes, it returns -1 and selectedBitRate stays 1.
		/// </summary>
		public static int GetMSerieCamBitRateIndexFromBitRate(string modelName, string videoType, string captureMode, CompressionModeEnum compressionMode, uint frameRate, uint resolutionIndex, uint desiredBitRate, out uint selectedBitRate)
		{
			int result = -1;
			selectedBitRate = 1;

			if (IsMSerieCamUsingBitRateIndex(modelName))
			{
				uint themisFrameRate = 30;
				if (videoType.Contains("PAL")) 
				{
					themisFrameRate = 25;
				}

				uint frameRateDiv = 1;

				if (frameRate > 0)
				{
					frameRateDiv = Math.Max(1u, themisFrameRate / frameRate);
				}

                if (compressionMode == CompressionModeEnum.H264)
				{
					if (resolutionIndex < SamsungConstants.INDEXED_H264_BITRATES.Length)
					{
						for (int i = SamsungConstants.INDEXED_H264_BITRATES[resolutionIndex].Length - 1; i >= 0; --i)
						{
							uint bitRate = SamsungConstants.INDEXED_H264_BITRATES[resolutionIndex][i];
							bitRate = bitRate / frameRateDiv;

							if (bitRate <= desiredBitRate)
							{
								result = i;
								selectedBitRate = bitRate;
								break;
							}
						}
					}
				}
                else if (compressionMode == CompressionModeEnum.MPEG4)
				{
					if (resolutionIndex < SamsungConstants.INDEXED_MPEG4_BITRATES.Length)
					{
						for (int i = SamsungConstants.INDEXED_MPEG4_BITRATES[resolutionIndex].Length - 1; i >= 0; --i)
						{
							uint bitRate = SamsungConstants.INDEXED_MPEG4_BITRATES[resolutionIndex][i];
							bitRate = bitRate / frameRateDiv;

							if (bitRate <= desiredBitRate)
							{
								result = i;
								selectedBitRate = bitRate;
								break;
							}
						}
					}
				}
			}

			return result;
		}


		/// <summary>
		/// Seven codes; CascadeMSerieCamHttpRequestCommand sends codec_select for these instead of
		/// a profile.
		/// </summary>
		public static bool IsCamHavingSingleEncoderWithSeveralCompMode(string modelName)
		{
			return modelName.Contains("2000") || 
                   modelName.Contains("2331") || 
                   modelName.Contains("2335") || 
                   modelName.Contains("3000") || 
                   modelName.Contains("3080") || 
                   modelName.Contains("5368") || 
                   modelName.Contains("5399");
		}

		/// <summary>
		/// Clamps bitRate into MinBitRate..MaxBitRate of the first BitRateLimitTable row whose
		/// width and height equal the given size exactly; a size not in the table leaves bitRate
		/// unchanged.
		/// </summary>
		public static uint LimitMSerieCamBitRate(string modelName, int width, int height, uint bitRate)
		{
			for (int bIX = 0; bIX < SamsungConstants.BitRateLimitTable.Length; ++bIX)
			{
				if (width == SamsungConstants.BitRateLimitTable[bIX].Width &&
					height == SamsungConstants.BitRateLimitTable[bIX].Height)
				{
					if (bitRate < SamsungConstants.BitRateLimitTable[bIX].MinBitRate)
					{
						bitRate = SamsungConstants.BitRateLimitTable[bIX].MinBitRate;
					}
					else if (bitRate > SamsungConstants.BitRateLimitTable[bIX].MaxBitRate)
					{
						bitRate = SamsungConstants.BitRateLimitTable[bIX].MaxBitRate;
					}

					break;
				}
			}

			return bitRate;
		}

		/// <summary>
		/// Three model groups map to 20, 100 and 4, and names in none of them give -1. The groups
		/// are checked in order, so the first matching group decides.
		/// </summary>
		public static int GetWorstCompressionQuality(string modelName)
		{
			int worstQuality = -1;
			if (modelName.Contains("1000") ||
                modelName.Contains("1010") ||
				modelName.Contains("3082") ||
                modelName.Contains("3120") ||
				modelName.Contains("3371") ||
                modelName.Contains("3430") ||
				modelName.Contains("5000") ||
                modelName.Contains("5010") ||
				modelName.Contains("5080") ||
				modelName.Contains("5200") ||
				modelName.Contains("7000") ||
				modelName.Contains("7080") ||
                modelName.Contains("7479"))
			{
				worstQuality = 20;
			}
			else if (modelName.Contains("2000") ||
                     modelName.Contains("2331") || 
					 modelName.Contains("2335") ||
					 modelName.Contains("3000") ||
					 modelName.Contains("3080") ||
					 modelName.Contains("5368") ||
					 modelName.Contains("5399") ||
					 modelName.Contains("6225") ||
					 modelName.Contains("7225") ||
					 modelName.Contains("7478"))
			{
				worstQuality = 100;
			}
			else if (modelName.Contains("3301") ||
                     modelName.Contains("3370") ||
                     modelName.Contains("3750"))
			{
				worstQuality = 4;
			}

			return worstQuality;
		}

		/// <summary>
		/// Same three groups as GetWorstCompressionQuality, with defaults 4, 50 and 2, and -1 for
		/// any other name.
		/// </summary>
		public static int GetDefaultCompressionQuality(string modelName)
		{
			int quality = -1;
			if (modelName.Contains("1000") ||
                modelName.Contains("1010") ||
				modelName.Contains("3082") ||
                modelName.Contains("3120") ||
				modelName.Contains("3371") ||
                modelName.Contains("3430") ||
				modelName.Contains("5000") ||
                modelName.Contains("5010") ||
				modelName.Contains("5080") ||
				modelName.Contains("5200") ||
				modelName.Contains("7000") ||
				modelName.Contains("7080") ||
                modelName.Contains("7479"))
			{
				quality = 4;
			}
			else if (modelName.Contains("2000") ||
                     modelName.Contains("2331") || 
					 modelName.Contains("2335") ||
					 modelName.Contains("3000") ||
					 modelName.Contains("3080") ||
					 modelName.Contains("5368") ||
					 modelName.Contains("5399") ||
					 modelName.Contains("6225") ||
					 modelName.Contains("7225") ||
					 modelName.Contains("7478"))
			{
				quality = 50;
			}
			else if (modelName.Contains("3301") ||
                     modelName.Contains("3370") ||
                     modelName.Contains("3750"))
			{
				quality = 2;
			}

			return quality;
		}

		/// <summary>
		/// Same seven codes as IsCamHavingSingleEncoderWithSeveralCompMode.
		/// </summary>
		public static bool IsMSerieCamRequiresH264Baseline(string modelName)
		{
			return modelName.Contains("2000") ||
                   modelName.Contains("2331") || 
				   modelName.Contains("2335") ||
				   modelName.Contains("3000") ||
				   modelName.Contains("3080") ||
				   modelName.Contains("5368") ||
				   modelName.Contains("5399");
		}

		/// <summary>
		/// Only names containing 7080 qualify.
		/// </summary>
		public static bool IsMSerieCamSupportingFocusIf(string modelName)
		{
			return modelName.Contains("7080");
		}

		/// <summary>
		/// Clamps desiredKeyFrameInterval into 1..15, or 5..15 for the seven listed codes: 0
		/// becomes 1 (or 5 for those codes) and 20 becomes 15.
		/// </summary>
		public static uint LimitMSerieCamKeyFrameInterval(string modelName, uint desiredKeyFrameInterval)
		{
			uint minKeyFrameInterval = 1;
			uint maxKeyFrameInterval = 15;

			uint keyFrameInterval = desiredKeyFrameInterval;

			if (modelName.Contains("2000") ||
                modelName.Contains("2331") || 
				modelName.Contains("2335") ||
				modelName.Contains("3000") ||
				modelName.Contains("3080") ||
				modelName.Contains("5368") ||
				modelName.Contains("5399")
               )
			{
				minKeyFrameInterval = 5;
			}

			if (keyFrameInterval > maxKeyFrameInterval)
			{
				keyFrameInterval = maxKeyFrameInterval;
			}
			else if (keyFrameInterval < minKeyFrameInterval)
			{
				keyFrameInterval = minKeyFrameInterval;
			}

			return keyFrameInterval;
		}

		/// <summary>
		/// SetMulticastMode polls these models until they respond after multicast is enabled; the
		/// seven codes are the same as in IsCamHavingSingleEncoderWithSeveralCompMode.
		/// </summary>
		public static bool IsCamResettingAfterMulticastSet(string modelName)
		{
			return modelName.Contains("2000") ||
                   modelName.Contains("2331") || 
				   modelName.Contains("2335") ||
				   modelName.Contains("3000") ||
				   modelName.Contains("3080") ||
				   modelName.Contains("5368") ||
				   modelName.Contains("5399");
		}

		/// <summary>
		/// The last entry, "5080R", needs the letter: a name containing 5080 without the R does not
		/// match.
		/// </summary>
		public static bool IsCamSupportingMotionDetection(string modelName)
		{
			return modelName.Contains("3082") ||
                   modelName.Contains("3301") ||
                   modelName.Contains("3370") ||
                   modelName.Contains("3371") ||
                   modelName.Contains("3750") ||
				   modelName.Contains("5011") ||
				   modelName.Contains("5061") ||
				   modelName.Contains("5200") ||
				   modelName.Contains("5300") ||
                   modelName.Contains("6200") ||
                   modelName.Contains("6225") ||
				   modelName.Contains("7000") ||
                   modelName.Contains("7080") ||
                   modelName.Contains("7225") ||
                   modelName.Contains("7478") ||
				   modelName.Contains("5080R");
		}

		/// <summary>
		/// Twenty-one codes accept MPEG4; a name containing none of them returns false.
		/// </summary>
		public static bool IsCamSupportingMpeg4Compression(string modelName)
		{
			return modelName.Contains("1000") ||
                   modelName.Contains("1010") ||
				   modelName.Contains("2000") || 
                   modelName.Contains("2331") ||
                   modelName.Contains("2335") ||
				   modelName.Contains("3000") ||
				   modelName.Contains("3080") ||
				   modelName.Contains("3120") ||
                   modelName.Contains("3301") ||
				   modelName.Contains("3370") ||
                   modelName.Contains("3430") ||
				   modelName.Contains("3750") ||
				   modelName.Contains("5000") ||
                   modelName.Contains("5010") ||
				   modelName.Contains("5080") ||
				   modelName.Contains("5368") ||
				   modelName.Contains("5399") ||
                   modelName.Contains("6225") ||
				   modelName.Contains("7225") ||
				   modelName.Contains("7478") ||
				   modelName.Contains("7479");
		}

		/// <summary>
		/// Twenty-six codes accept H264; a name containing none of them returns false.
		/// </summary>
		public static bool IsCamSupportingH264Compression(string modelName)
		{
			return modelName.Contains("1000") ||
                   modelName.Contains("1010") ||
				   modelName.Contains("2000") || 
                   modelName.Contains("2331") || 
                   modelName.Contains("2335") || 
				   modelName.Contains("3000") ||
				   modelName.Contains("3080") ||
				   modelName.Contains("3082") ||
				   modelName.Contains("3120") ||
                   modelName.Contains("3301") ||
                   modelName.Contains("3370") ||
                   modelName.Contains("3371") ||
                   modelName.Contains("3430") ||
                   modelName.Contains("5000") ||
                   modelName.Contains("5010") ||
				   modelName.Contains("5011") ||
				   modelName.Contains("5061") ||
				   modelName.Contains("5080") ||
				   modelName.Contains("5200") ||
				   modelName.Contains("5300") ||
				   modelName.Contains("5368") ||
				   modelName.Contains("5399") ||
				   modelName.Contains("6200") ||
				   modelName.Contains("7000") ||
				   modelName.Contains("7080") ||
				   modelName.Contains("7479");
		}

        /// <summary>
        /// Only names containing 7000 or 7080 accept a capture mode, and only one containing
        /// "3MPixels" or "2MPixels"; every other model returns false for every mode, including
        /// "Default".
        /// </summary>
        public static bool IsCamSupportedCaptureMode(string modelName, string captureMode)
		{
			bool result = false;

			if (modelName.Contains("7000") || modelName.Contains("7080"))
            {
                if (captureMode.Contains("3MPixels") || captureMode.Contains("2MPixels"))
                {
                    result = true;
                }
            }

			return result;
		}

		/// <summary>
		/// Returns "3MPixels" for 7000 and 7080, which IsCamSupportedCaptureMode accepts and
		/// GetSupportedResolutionsFrameRates maps to its second table; other models get "Default".
		/// </summary>
		public static string GetDefaultCaptureMode(string modelName)
		{
			string captureMode = "Default";

			if (modelName.Contains("7000") || modelName.Contains("7080"))
			{
				captureMode = "3MPixels";
			}

            return captureMode;
		}

		/// <summary>
		/// Returns "Disabled" for every model, as does the mirror default below.
		/// </summary>
		public static string GetDefaultImageFlipState(string modelName)
		{
			return "Disabled";
		}

		public static string GetDefaultImageMirrorState(string modelName)
		{
			return "Disabled";
		}

		/// <summary>
		/// Returns 50 for every model; contrast and saturation below do the same.
		/// </summary>
		public static int GetDefaultBrightness(string modelName)
		{
			return 50;
		}

		public static int GetDefaultContrast(string modelName)
		{
			return 50;
		}

		public static int GetDefaultSaturation(string modelName)
		{
			return 50;
		}

		/// <summary>
		/// Selects profiles 6 and 7 for encoderId 2 and profiles 4 and 5 for any other id, the odd
		/// number of each pair being the multicast profile.
		/// </summary>
		public static void GetMSerieCamProfile(int encoderId, bool isMulticast, out string profileName, out int profileNumber)
		{
			if (encoderId == 2)
			{
				if (isMulticast)
				{
					profileNumber = 7;
					profileName = "SyravexEnc2Multi";
				}
				else//unicast
				{
					profileNumber = 6;
					profileName = "SyravexEnc2Uni";
				}
			}
			else//encoder 1
			{
				if (isMulticast)
				{
					profileNumber = 5;
					profileName = "SyravexEnc1Multi";
				}
				else//unicast
				{
					profileNumber = 4;
					profileName = "SyravexEnc1Uni";
				}
			}
		}

		/// <summary>
		/// True for names containing 1000, 1010, 6225, 7225 or 7478, the same set that
		/// IsCamSupportingMulticast rejects.
		/// </summary>
		public static bool IsCamSupportingMulticastStreamManagedByDevice(string modelName)
		{
            if (modelName.Contains("1000") ||
                modelName.Contains("1010") ||
				modelName.Contains("6225") ||
				modelName.Contains("7225") ||
				modelName.Contains("7478"))
			{
				return true;
			}

			return false;
		}
	}
}
