/*
 * Converts a VirtualMatrixConfig to and from PropertyBag trees. Each Get method walks one
 * configuration collection and builds an outer bag with one child bag per item, every child added
 * under a single fixed key, or for the OSD settings, a flat bag of values.
 * SetConfigurationProperties goes the other way: given one outer bag and the name of its kind, it
 * rebuilds items and appends them to a new configuration. For OSD it also pushes the values into
 * the static MonitorOsd, LiveMonitorOsd and RecordedMonitorOsd state. SetGeneralProperties copies
 * scalar settings by key. Key strings and value types written by the Get methods must match
 * exactly what the Set methods read and cast.
 */
using System;
using System.Collections;

using Syravex.Logging;
using Syravex.VideoSolutions.Collections;
using Syravex.VideoSolutions.Enterprise.Services.Common;


namespace Syravex.VideoSolutions.VirtualMatrix.Services
{
    /// <summary>
    /// Stateless helper: every member is static and works only on the configuration and bags passed
    /// in.
    /// </summary>
    class ConfigurationAndBagConverter
    {
        /// <summary>
        /// Each keyboard becomes a child bag with four entries, and all children share the key
        /// "KeyboardBag". SetConfigurationProperties reads them back under "KeyboardsBag", casting
        /// KeyboardId to int and the other three entries to string.
        /// </summary>
        internal static PropertyBag GetKeyboards(VirtualMatrixConfig configuration)
        {
            PropertyBag keyboardsBag = new PropertyBag();
            foreach (Keyboard kb in configuration.Keyboards)
            {
                PropertyBag keyboardBag = new PropertyBag();
                keyboardBag.Add("KeyboardId", kb.KeyboardId);
                keyboardBag.Add("KeyboardName", kb.KeyboardName);
                keyboardBag.Add("ProtocolName", kb.ProtocolName);
                // The key "InputService" carries SerialPortServiceId, and the reader maps it back
                // to the same property.
                keyboardBag.Add("InputService", kb.SerialPortServiceId);
                keyboardsBag.Add("KeyboardBag", keyboardBag);
            }
            return keyboardsBag;
        }

        /// <summary>
        /// Screen values are stored with their own types rather than as text, so the reader can
        /// cast DefaultLayout and ScreenDirty directly.
        /// </summary>
        internal static PropertyBag GetScreens(VirtualMatrixConfig configuration)
        {
            PropertyBag screensBag = new PropertyBag();
            foreach (Common.Screen screen in configuration.Screens)
            {
                PropertyBag screenBag = new PropertyBag();
                screenBag.Add("VideoOutputServiceGUID", screen.VideoOutputServiceGUID);
                screenBag.Add("DefaultLayout", screen.DefaultLayout);
                // The SupportedLayouts list object itself goes into the bag. The reader copies it
                // into a new list, so the rebuilt screen does not share it.
                screenBag.Add("SupportedLayouts", screen.SupportedLayouts);
                screenBag.Add("ScreenDirty", screen.Dirty);
                screensBag.Add("ScreenBag", screenBag);
            }
            return screensBag;
        }

        /// <summary>
        /// Monitors, salvos, sequences, startup mappings and video sources all use VideoSource.
        /// Only the key names differ, storing VideoSourceIn as the first value and VideoSourceOut
        /// as the second.
        /// </summary>
        internal static PropertyBag GetMonitors(VirtualMatrixConfig configuration)
        {
            PropertyBag monitorsBag = new PropertyBag();
            foreach (VideoSource monitor in configuration.Monitors)
            {
                PropertyBag monitorBag = new PropertyBag();
                monitorBag.Add("MonitorAssignable", monitor.VideoSourceIn);
                monitorBag.Add("MonitorInternal", monitor.VideoSourceOut);
                monitorsBag.Add("MonitorBag", monitorBag);
            }
            return monitorsBag;
        }

        /// <summary>
        /// Builds a flat bag with no child bags, so on reading every entry takes the non-bag branch
        /// of SetConfigurationProperties.
        /// </summary>
        internal static PropertyBag GetOsdConfiguration(VirtualMatrixConfig configuration)
        {
            PropertyBag osdConfigurationBag = new PropertyBag();

            // Add current user configuration.
            osdConfigurationBag.Add("OsdEnabled", configuration.OsdConfiguration.OsdEnabled);
            // Null formats and positions are stored as empty strings, so a null value read back
            // through the setter arrives as "" rather than null.
            osdConfigurationBag.Add(
                "OsdDateFormat",
                configuration.OsdConfiguration.OSDDateFormat ?? String.Empty);

            osdConfigurationBag.Add(
                "OsdTimeFormat",
                configuration.OsdConfiguration.OSDTimeFormat ?? String.Empty);

            osdConfigurationBag.Add(
                "OsdLiveConfiguration",
                configuration.OsdConfiguration.LiveOsdPositions ?? String.Empty);

            osdConfigurationBag.Add(
                "OsdPlaybackConfiguration",
                configuration.OsdConfiguration.PlaybackOsdPositions ?? String.Empty);

            // Add default and profile configuration. No need for saving that in the configuration entity.
            osdConfigurationBag.Add(
                "OsdDefaultLiveConfiguration",
                LiveMonitorOsd.GetDefaultOrProfileLiveConfiguration());

            // RecordedMonitorOsd's method is also named GetDefaultOrProfileLiveConfiguration, but
            // its result is stored as the playback default. None of the four default entries is
            // read back by SetConfigurationProperties.
            osdConfigurationBag.Add(
                "OsdDefaultPlaybackConfiguration",
                RecordedMonitorOsd.GetDefaultOrProfileLiveConfiguration());

            osdConfigurationBag.Add(
                "OsdDefaultDateFormat",
                MonitorOsd.GetDefaultOrProfileDateFormat());

            osdConfigurationBag.Add(
                "OsdDefaultTimeFormat",
                MonitorOsd.GetDefaultOrProfileTimeFormat());

            return osdConfigurationBag;
        }

        /// <summary>
        /// The protocol name is stored under "ProtocolFile", and the reader restores it into
        /// ProtocolName.
        /// </summary>
        internal static PropertyBag GetProtocols(VirtualMatrixConfig configuration)
        {
            PropertyBag protocolsBag = new PropertyBag();
            foreach (Protocol protocol in configuration.Protocols)
            {
                PropertyBag protocolBag = new PropertyBag();
                protocolBag.Add("ProtocolFile", protocol.ProtocolName);
                protocolsBag.Add("ProtocolBag", protocolBag);
            }
            return protocolsBag;
        }

        internal static PropertyBag GetPtzs(VirtualMatrixConfig configuration)
        {
            PropertyBag ptzsBag = new PropertyBag();
            // Enumerates the PTZ list while holding its SyncRoot, so code that locks the same root
            // cannot change the list during the copy. The other Get methods take no lock.
            lock (configuration.Ptz.SyncRoot)
            {
                foreach (Ptz ptz in configuration.Ptz)
                {
                    PropertyBag ptzBag = new PropertyBag();
                    ptzBag.Add("ProtocolName", ptz.ProtocolName);
                    ptzBag.Add("VideoSource", ptz.VideoSourceId);
                    // The key is spelled "PtzDestinationdServiceId", and the reader uses the same
                    // spelling. Changing it on one side alone loses the serial port service id.
                    ptzBag.Add("PtzDestinationdServiceId", ptz.SerialPortServiceId);
                    ptzBag.Add("PtzAddress", ptz.PtzAddress);
                    ptzsBag.Add("PtzBag", ptzBag);
                }
            }
            return ptzsBag;
        }

        internal static PropertyBag GetSalvos(VirtualMatrixConfig configuration)
        {
            PropertyBag salvosBag = new PropertyBag();
            foreach (VideoSource salvo in configuration.Salvos)
            {
                PropertyBag salvoBag = new PropertyBag();
                salvoBag.Add("SalvoAssignable", salvo.VideoSourceIn);
                salvoBag.Add("SalvoInternal", salvo.VideoSourceOut);
                salvosBag.Add("SalvoBag", salvoBag);
            }
            return salvosBag;
        }

        internal static PropertyBag GetSequences(VirtualMatrixConfig configuration)
        {
            PropertyBag sequencesBag = new PropertyBag();
            foreach (VideoSource sequence in configuration.Sequences)
            {
                PropertyBag sequenceBag = new PropertyBag();
                sequenceBag.Add("SequenceAssignable", sequence.VideoSourceIn);
                sequenceBag.Add("SequenceInternal", sequence.VideoSourceOut);
                // Dirty is written as text, for example "True", and read back with Boolean.Parse.
                // Screens, by contrast, store their Dirty flag as a bool.
                sequenceBag.Add("SequenceDirty", sequence.Dirty.ToString());
                sequencesBag.Add("SequenceBag", sequenceBag);
            }
            return sequencesBag;
        }

        internal static PropertyBag GetStartupMappings(VirtualMatrixConfig configuration)
        {
            PropertyBag startupMappingsBag = new PropertyBag();
            foreach (VideoSource startupMap in configuration.StartupMappings)
            {
                PropertyBag startupMapBag = new PropertyBag();
                // For startup mappings VideoSourceIn is stored as "Monitor" and VideoSourceOut as
                // "Camera".
                startupMapBag.Add("Monitor", startupMap.VideoSourceIn);
                startupMapBag.Add("Camera", startupMap.VideoSourceOut);
                startupMappingsBag.Add("StartupMappingBag", startupMapBag);
            }
            return startupMappingsBag;
        }

        /// <summary>
        /// Only the VCR's VideoSource number is carried, and the reader unboxes it as int.
        /// </summary>
        internal static PropertyBag GetVcrs(VirtualMatrixConfig configuration)
        {
            PropertyBag vcrsBag = new PropertyBag();
            foreach (Vcr vcr in configuration.Vcrs)
            {
                PropertyBag vcrBag = new PropertyBag();
                vcrBag.Add("VideoSource", vcr.VideoSource);
                vcrsBag.Add("VcrBag", vcrBag);
            }
            return vcrsBag;
        }

        internal static PropertyBag GetVideoSources(VirtualMatrixConfig configuration)
        {
            PropertyBag videoSourcesBag = new PropertyBag();
            foreach (VideoSource videoSource in configuration.VideoSources)
            {
                PropertyBag videoSourceBag = new PropertyBag();
                videoSourceBag.Add("VideoSourceAssignable", videoSource.VideoSourceIn);
                videoSourceBag.Add("VideoSourceInternal", videoSource.VideoSourceOut);
                videoSourcesBag.Add("VideoSourceBag", videoSourceBag);
            }
            return videoSourcesBag;
        }

        /// <summary>
        /// bagType names which outer bag this is, for example "PtzsBag", and so picks how every
        /// child bag is decoded. Items are appended, not replaced, so calling this twice with the
        /// same bag duplicates them.
        /// </summary>
        internal static void SetConfigurationProperties(
            VirtualMatrixConfig newConfig,
            string bagType,
            PropertyBag properties)
        {
            IDictionaryEnumerator cell = properties.GetEnumerator();
            while (cell.MoveNext())
            {
                // Child bags are decoded per bagType. Plain values are used only for the OSD bag,
                // whose entries are all scalars.
                if (cell.Value is PropertyBag)
                {
                    PropertyBag bag = (PropertyBag)cell.Value;
                    // Each case builds one item from the child bag and appends it to the matching
                    // collection of newConfig. The (int) and (bool) casts unbox, so a missing
                    // entry or one boxed as another type, such as long or string, throws.
                    switch (bagType)
                    {
                        case "ProtocolsBag":
                            Protocol newProt = new Protocol();
                            newProt.ProtocolName = (string)bag["ProtocolFile"];
                            newConfig.Protocols.Add(newProt);
                            break;
                        case "PtzsBag":
                            Ptz newPtz = new Ptz();
                            newPtz.ProtocolName = (string)bag["ProtocolName"];
                            newPtz.SerialPortServiceId =
                                (string)bag["PtzDestinationdServiceId"];
                            newPtz.VideoSourceId = (string)bag["VideoSource"];
                            newPtz.PtzAddress = (string)bag["PtzAddress"];
                            newConfig.Ptz.Add(newPtz);
                            break;
                        case "VideoSourcesBag":
                            VideoSource videoSource = new VideoSource();
                            videoSource.VideoSourceIn = (int)bag["VideoSourceAssignable"];
                            videoSource.VideoSourceOut = (int)bag["VideoSourceInternal"];
                            newConfig.VideoSources.Add(videoSource);
                            break;
                        case "MonitorsBag":
                            VideoSource monitor = new VideoSource();
                            monitor.VideoSourceIn = (int)bag["MonitorAssignable"];
                            monitor.VideoSourceOut = (int)bag["MonitorInternal"];
                            newConfig.Monitors.Add(monitor);
                            break;
                        case "SequencesBag":
                            VideoSource sequence = new VideoSource();
                            sequence.VideoSourceIn = (int)bag["SequenceAssignable"];
                            sequence.VideoSourceOut = (int)bag["SequenceInternal"];
                            // The string "True" or "False" parses, in any letter case. Null or
                            // other text makes Boolean.Parse throw.
                            sequence.Dirty = Boolean.Parse((string)bag["SequenceDirty"]);
                            newConfig.Sequences.Add(sequence);
                            break;
                        case "SalvosBag":
                            VideoSource salvo = new VideoSource();
                            salvo.VideoSourceIn = (int)bag["SalvoAssignable"];
                            salvo.VideoSourceOut = (int)bag["SalvoInternal"];
                            newConfig.Salvos.Add(salvo);
                            break;
                        case "StartupMappingsBag":
                            VideoSource mapper = new VideoSource();
                            mapper.VideoSourceIn = (int)bag["Monitor"];
                            mapper.VideoSourceOut = (int)bag["Camera"];
                            newConfig.StartupMappings.Add(mapper);
                            break;
                        case "VcrsBag":
                            Vcr newVcr = new Vcr();
                            newVcr.VideoSource = (int)bag["VideoSource"];
                            newConfig.Vcrs.Add(newVcr);
                            break;
                        case "KeyboardsBag":
                            Keyboard kb = new Keyboard();
                            kb.KeyboardId = (int)bag["KeyboardId"];
                            kb.KeyboardName = (string)bag["KeyboardName"];
                            kb.ProtocolName = (string)bag["ProtocolName"];
                            kb.SerialPortServiceId = (string)bag["InputService"];
                            newConfig.Keyboards.Add(kb);
                            break;
                        case "ScreensBag":
                            Common.Screen screen = new Common.Screen();
                            // DefaultLayout must have been stored as a boxed LayoutType, as
                            // GetScreens does, or the cast fails.
                            screen.DefaultLayout = (LayoutType)bag["DefaultLayout"];
                            screen.Dirty = (bool)bag["ScreenDirty"];
                            screen.VideoOutputServiceGUID = bag["VideoOutputServiceGUID"] as string;
                            // A missing or differently typed SupportedLayouts entry yields null
                            // here and so an empty list. Otherwise the entries are copied into a
                            // new list.
                            var layouts = bag["SupportedLayouts"] as
                                System.Collections.Generic.List<Common.SupportedLayout>;
                            if (layouts != null)
                            {
                                screen.SupportedLayouts = new
                                    System.Collections.Generic.List<Common.SupportedLayout>(layouts);
                            }
                            else
                            {
                                screen.SupportedLayouts = new System.Collections.Generic.List<Common.SupportedLayout>();
                            }
                            newConfig.Screens.Add(screen);
                            break;
                        // An unknown bagType skips every child bag without error, and newConfig is
                        // left unchanged.
                        default:
                            break;
                    }
                }
                else
                {
                    // This block reads fixed keys from the whole bag rather than the current
                    // entry. It therefore runs once for each scalar entry in an OSD bag, about
                    // nine times for a bag built by GetOsdConfiguration, and sets the same values
                    // each time.
                    if (bagType == "OsdConfigurationBag")
                    {
                        // Add current working configuration of the service.
                        newConfig.OsdConfiguration.OsdEnabled = (bool)properties["OsdEnabled"];
                        // Each value is stored in newConfig and also in the static OSD state, so
                        // the running service picks up the new settings right away, not only the
                        // saved configuration.
                        MonitorOsd.OsdEnabled = newConfig.OsdConfiguration.OsdEnabled;

                        newConfig.OsdConfiguration.OSDDateFormat =
                            (string)properties["OsdDateFormat"];
                        MonitorOsd.UserConfiguredOSDDateFormat = newConfig.OsdConfiguration.OSDDateFormat;

                        newConfig.OsdConfiguration.OSDTimeFormat =
                            (string)properties["OsdTimeFormat"];
                        MonitorOsd.UserConfiguredOSDTimeFormat = newConfig.OsdConfiguration.OSDTimeFormat;

                        newConfig.OsdConfiguration.LiveOsdPositions =
                            (string)properties["OsdLiveConfiguration"];
                        LiveMonitorOsd.UserLiveOsdElementPositions = newConfig.OsdConfiguration.LiveOsdPositions;
                        // Positions are assigned before SetOsdPositions is called, so that call
                        // works with the new position string. The same order applies to the
                        // playback positions below.
                        LiveMonitorOsd.SetOsdPositions();

                        newConfig.OsdConfiguration.PlaybackOsdPositions =
                            (string)properties["OsdPlaybackConfiguration"];
                        RecordedMonitorOsd.UserPlaybackOsdElementPositions =
                            newConfig.OsdConfiguration.PlaybackOsdPositions;
                        RecordedMonitorOsd.SetOsdPositions();
                    }
                }
            }
        }

        /// <summary>
        /// Copies the known scalar settings from values into newConfig. Keys it does not list are
        /// ignored, so a missing key leaves the property as it was.
        /// </summary>
        internal static void SetGeneralProperties(VirtualMatrixConfig newConfig, PropertyBag values)
        {
            foreach (PropertyEntry setting in values)
            {
                switch (setting.Key)
                {
                    case "PlaybackDelay":
                        // Value types must match exactly, since the cast unboxes: int for the
                        // delays and dwell time, bool for LiveSwitching, string for
                        // StarveModeOnSwitch.
                        newConfig.PlaybackDelay = (int)setting.Value;
                        break;
                    case "LiveSwitching":
                        newConfig.LiveSwitching = (bool)setting.Value;
                        break;
                    case "MinimumPlaybackDuration":
                        // The key "MinimumPlaybackDuration" is stored in ReplayDelay2, while
                        // "ReplayDelay1" keeps its own name.
                        newConfig.ReplayDelay2 = (int)setting.Value;
                        break;
                    case "ReplayDelay1":
                        newConfig.ReplayDelay1 = (int)setting.Value;
                        break;
                    case "DefaultDwellTime":
                        newConfig.DefaultDwellTime = (int)setting.Value;
                        break;
                    case "StarveModeOnSwitch":
                        newConfig.StarveModeOnSwitch = (string)setting.Value;
                        break;
                }
            }
        }
    }
}
