/*
 * Picks a decoder and a decoding type for one stream. DecodingInfo first asks the Syravex decoder
 * strategy and returns that answer outright when it names a decoder. Otherwise it asks the FFmpeg
 * or Microsoft strategy, chosen once in the constructor from a registry value, and falls back to
 * the first listed decoder if that fails. Only when DXVA is enabled does it then ask
 * GpuUsageStrategy, which consults the shared DisplayDeviceTable, whether the stream goes to the
 * GPU.
 */
namespace Syravex.MediaPlayer.MediaFramework.HardwareDecoding.MediaFoundation.Manager
{
    using Microsoft.Win32;
    using System;
    using System.Security.AccessControl;
    using Diagnostics;

    /// <summary>
    /// HardwareDecodingManager
    /// </summary>
    public sealed class HardwareDecodingManager
    {
        private readonly Strategy.Decoding.GpuUsageStrategy m_decodingStrategy;
        private readonly Strategy.Decoders.SyravexDecoderStrategy m_syravexDecoderStrategy;
        private readonly Strategy.Decoders.IDecoderStrategy m_decoderStrategy;

        /// <summary>
        /// ContextId
        /// </summary>
        public uint ContextId { get; }

        /// <summary>
        /// HardwareDecodingManager
        /// </summary>
        public HardwareDecodingManager(int id, bool dxvaEnabled = true)
        {
            Id = id;
            ContextId = ContextIdGenerator.New;

            m_syravexDecoderStrategy = new Strategy.Decoders.SyravexDecoderStrategy { Id = Id };
            // UseFFmpegDecoder reads the registry each time it is evaluated, and it is evaluated
            // only here, so a registry change affects only managers created afterwards.
            if(UseFFmpegDecoder)
            {
                m_decoderStrategy = new Strategy.Decoders.FFmpegDecoderStrategy { Id = id };
            }
            else
            {
                m_decoderStrategy = new Strategy.Decoders.MicrosoftDecoderStrategy { Id = Id };
            }

            // Constructing GpuUsageStrategy calls DisplayDeviceTable.Instance(), so the first
            // manager built also triggers the one-time display-card probe.
            m_decodingStrategy = new Strategy.Decoding.GpuUsageStrategy { Id = Id };
            IsDxvaEnabled = dxvaEnabled;

            EtwLogger.EtwInfo(5, 377, Id, ContextId,
                $"HardwareDecodingManager IsDxvaEnabled: {IsDxvaEnabled}");
        }

        /// <summary>
        /// Manager Id
        /// </summary>
        public int Id { get; set; } 

        /// <summary>
        /// IsDxvaEnabled
        /// </summary>
        public bool IsDxvaEnabled { get; set; }

        /// <summary>
        /// DecodingInfo - Decoder and Decoding type info
        /// </summary>
        /// <returns></returns>
        public DecodingOutputInfo DecodingInfo(DecodingActivityInfo activityInfo)
        {
            // result starts with Guid.Empty, an empty name and the default DecodingType; each
            // later step overwrites only the fields it has a value for.
            var result = new DecodingOutputInfo {Id = activityInfo.Id};

            //Syravex Decoder Strategy 
            if (m_syravexDecoderStrategy != null)
            {
                DecodingOutputInfo decInfo = m_syravexDecoderStrategy.Execute(activityInfo);
                if (decInfo != null
                    && decInfo.DecoderId != Guid.Empty
                    && !string.IsNullOrEmpty(decInfo.DecoderName))
                {
                    // This early return skips both the DXVA check and GpuUsageStrategy, so a
                    // Syravex decoder comes back with the default DecodingType, because its
                    // strategy never sets one.
                    return decInfo;
                }
            }
            //Decoder Strategy 
            if (m_decoderStrategy == null)
            {
                EtwLogger.EtwWarning(5, 387, Id, ContextId,
                    $"No Decoder Strategy. Decoding type: {result.DecodingType}");
            }
            else
            {
                var decInfo = m_decoderStrategy.Execute(activityInfo);
                // The FFmpeg and Microsoft strategies return an object even when nothing matches,
                // with DecoderId still Guid.Empty, so that is the failure test; the DecodingType
                // in the warning is still the default here.
                if (decInfo.DecoderId == Guid.Empty)
                {
                    EtwLogger.EtwWarning(5, 388, Id, ContextId,
                        $"Decoder Strategy FAILED. Decoding type: {result.DecodingType}");

                    // Take the first one
                    if (activityInfo.AvailableDecoders != null && activityInfo.AvailableDecoders.Count > 0)
                    {
                        // Takes whichever entry the dictionary enumerates first and stops; with a
                        // null or empty dictionary, result keeps Guid.Empty and an empty name.
                        foreach (var availableDecoder in activityInfo.AvailableDecoders)
                        {
                            result.DecoderId = availableDecoder.Key;
                            result.DecoderName = availableDecoder.Value;
                            EtwLogger.EtwInfo(5, 373, Id, ContextId,
                                $"Setting the first available decoder: {result.DecoderName}-{result.DecoderId}");
                            break;
                        }
                    }
                }
                else
                {
                    result.DecoderId = decInfo.DecoderId;
                    result.DecoderName = decInfo.DecoderName;
                    EtwLogger.EtwInfo(5, 380, Id, ContextId,
                        $"Decoder: Id={result.DecoderId}, Name={result.DecoderName}");
                }
            }

            // With DXVA disabled the caller still gets the chosen decoder, but DecodingType stays
            // at the default because GpuUsageStrategy is never consulted.
            if(IsDxvaEnabled == false)
            {
                EtwLogger.EtwInfo(5, 453, Id, ContextId,
                    "HW Acceleration is disabled");
                    
                return result;
            }

            //Decoding Strategy. 
            if(m_decodingStrategy == null)
            {
                EtwLogger.EtwWarning(5, 386, Id, ContextId,
                    "No available Decoding Strategy");
            }
            else
            {
                DecodingOutputInfo decInfo = m_decodingStrategy.Execute(activityInfo);
                result.DecodingType = decInfo.DecodingType;
                EtwLogger.EtwInfo(5, 378, Id, ContextId,
                    $"Decoding type: {result.DecodingType}");
            }

            return result;
        }

        /// <summary>
        /// UnregisterActivity
        /// </summary>
        /// <param name="deodingActivityInfo"></param>
        public void UnregisterActivity(DecodingActivityInfo deodingActivityInfo)
        {
            EtwLogger.EtwLog(5, 381, Id, 0, 0, 0);
        }

        /// <summary>
        /// Returns true (use FFmpeg) unless the key under HKLM opens and holds a DWORD named
        /// UseFFmpegDecoder equal to 0. For example, DWORD 1, a string value, a missing key or a
        /// missing value all give true; only DWORD 0 gives false.
        /// </summary>
        private bool UseFFmpegDecoder
        {
            get
            {
                RegistryKey registryKey = null;
                try
                {
                    // Windows registry editor: 32-Bit: HKLM/SOFTWARE/Syravex, 64-Bit: HKLM/SOFTWARE/Wow6432Node/Syravex
                    registryKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Syravex\Nextiva",
                        RegistryKeyPermissionCheck.Default, RegistryRights.ExecuteKey);
                    // GetValueKind throws when the value name is absent, so a key without that
                    // value ends in the catch block and then falls through to return true.
                    if ((registryKey != null)
                        && (registryKey.GetValueKind("UseFFmpegDecoder") == RegistryValueKind.DWord)
                        && ((int)registryKey.GetValue("UseFFmpegDecoder") == 0))
                    {
                        EtwLogger.EtwLog(5, 4001, Id, (uint)GetHashCode(), 0, 0);

                        return false;
                    }
                }
                catch (Exception ex)
                {
                    EtwLogger.EtwDebug(5, 4002, Id, ContextId,
                        "Key=UseFFmpegDecoder.\n" + ex.Message);
                }
                finally
                {
                    // The finally closes the key on every path, including the early return false
                    // and a thrown exception.
                    registryKey?.Close();
                }

                EtwLogger.EtwLog(5, 4003, Id, ContextId, 0, 0);

                return true;
            }
        }
    }
}
