/*
 * Converts devices and properties reported through the camera adaptor SDK (alias c) into the
 * enterprise service types (aliases e, p and vc), and converts properties back again.
 * ConvertIDeviceToDeviceMetaData walks one device's video inputs with their encoders, then its
 * input relays, output relays and serial ports. It gives each of them a friendly name and a unique
 * id built from the device MAC address. The nested Properties class fills paired lookup tables in
 * its static constructor, keyed both by adaptor property type and by property-bag name, so each
 * registered mapping can run in either direction. Its public methods only read those tables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Syravex.Vms.ServiceSDK.Common;
using Syravex.VideoSolutions.Enterprise.Services.Common.Helpers;
using c = Syravex.Vms.CameraAdaptorsSDK;
using e = Syravex.VideoSolutions.Enterprise.Services.Common;
using p = Syravex.VideoSolutions.Property;
using vc = Syravex.VideoSolutions.Collections;
using pc = Syravex.Vms.DeviceManagement.Adaptors.Helpers.PropertyConverters;

namespace Syravex.Vms.DeviceManagement.Adaptors.Helpers
{
    internal static class Converter
    {
        /// <summary>
        /// Removes every dash and colon and keeps the digit case, so "00-11-22-33-44-aa" becomes
        /// "001122334455aa" only after the caller uppercases it. A null address throws here.
        /// </summary>
        private static string CompressMacAddressToString(string _macAddress)
        {
            return _macAddress.Replace("-", "").Replace(":", "");
        }

        /// <summary>
        /// Builds one DeviceMetaData whose child entries are named and numbered in the order the
        /// device enumerates them. Each child id ends in the device's compressed MAC. An empty
        /// collection simply adds no children of that kind.
        /// </summary>
        public static e.DeviceMetaData ConvertIDeviceToDeviceMetaData(e.DiscoveryInfo _discoveryInfo, string _adaptorName, c.Device.IDevice _device)
        {
            e.DeviceMetaData deviceMetaData = null;

            // Compressed, uppercased MAC used as the last group of every child unique id, e.g.
            // "00:11:22:33:44:aa" gives "00112233 44AA" without the space.
            string nic = CompressMacAddressToString(_device.Details.MacAddress).ToUpper();

            deviceMetaData = new e.DeviceMetaData(_discoveryInfo,
                    "sdkclassName-TEST", _device.Details.Manufacturer, _device.Details.Model, _device.Details.MacAddress, _device.Details.FirmwareVersion, "gateway-TEST", "subnet-TEST", false, true);

            // The device id comes from the discovery record, not the MAC, and is uppercased with
            // the invariant culture.
            deviceMetaData.Device.UniqueId = _discoveryInfo.DiscoveryUniqueID.ToUpperInvariant();
            deviceMetaData.Device.Brand = _device.Details.Brand;
            // The brand must be set before this line's result is used below, because every child
            // friendly name embeds this device friendly name.
            deviceMetaData.Device.FriendlyName = GenerateDeviceFriendlyName(_discoveryInfo, _adaptorName, _device);
            
            // A one-based counter shared by all four loops. Each loop resets it to zero before it
            // starts, so numbering restarts at 1 for each kind of child.
            int i = 0;

            foreach (c.Video.IVideoInput videoInput in _device.VideoInputs)
            {
                ++i;

                var videoInputData = new e.VideoInputData("sdkclassName_VIDEO_INPUT");
                videoInputData.FriendlyName = "Video Input #" + i + " on " + deviceMetaData.Device.FriendlyName;
                // The leading group 00000001 marks a video input and the second group is its index
                // padded to four digits. For the third input on MAC 0011223344AA the id is
                // 00000001-0003-0000-0000-0011223344AA.
                videoInputData.UniqueId = string.Format("00000001-{0:0000}-0000-0000-{1}", i, nic);

                deviceMetaData.AddVideoInput(videoInputData);

                // Encoder numbering restarts at 1 under each video input.
                int j = 0;

                foreach (c.Video.IVideoEncoder videoEncoder in videoInput.Encoders)
                {
                    ++j;

                    var videoEncoderData = new e.VideoEncoderData("sdkclassName_VIDEO_ENCODER", new List<string>());
                    videoEncoderData.FriendlyName = "Video Encoder #" + j + " on " + videoInputData.FriendlyName;
                    // Encoder ids carry both the encoder index and the parent input index, so
                    // encoder #1 of input 1 (00000002-0001-0001-...) and encoder #1 of input 2
                    // (00000002-0001-0002-...) stay distinct.
                    videoEncoderData.UniqueId = string.Format("00000002-{0:0000}-{1:0000}-0000-{2}", j, i, nic);

                    videoInputData.AddVideoEncoder(videoEncoderData);
                }
            }

            i = 0;

            foreach (c.InputOutput.IInputRelay inputRelay in _device.InputRelays)
            {
                ++i;

                var inputData = new e.InputPinData("sdkclassName_INPUT_PIN");
                inputData.FriendlyName = "Input Dry Contact #" + i + " on " + deviceMetaData.Device.FriendlyName;
                // The prefix 00000005 keeps input-pin ids apart from video-input ids that share
                // the same index and MAC.
                inputData.UniqueId = string.Format("00000005-{0:0000}-0000-0000-{1}", i, nic);
                deviceMetaData.AddInputPin(inputData);
            }

            i = 0;

            foreach (c.InputOutput.IOutputRelay inputRelay in _device.OutputRelays)
            {
                ++i;

                var outputData = new e.OutputPinData("sdkclassName_OUTPUT_PIN");
                outputData.FriendlyName = "Output Relay #" + i + " on " + deviceMetaData.Device.FriendlyName;
                // The prefix 00000006 keeps output-relay ids apart from the other kinds with the
                // same index.
                outputData.UniqueId = string.Format("00000006-{0:0000}-0000-0000-{1}", i, nic);
                deviceMetaData.AddOutputPin(outputData);
            }

            i = 0;

            foreach (c.InputOutput.ISerialPort serialPort in _device.SerialPorts)
            {
                ++i;                

                var serialPortData = new e.SerialPortData("","TODO_SERIAL_PORT_LINE_DRIVER");
                // The name reads SerialPortLineDriver back from the object just built, so it
                // reflects whatever value the constructor stored there.
                serialPortData.FriendlyName = "Serial Port " + serialPortData.SerialPortLineDriver + " # " + i + " on " + deviceMetaData.Device.FriendlyName;

                // The prefix 00000007 keeps serial-port ids apart from the other kinds with the
                // same index.
                serialPortData.UniqueId = string.Format("00000007-{0:0000}-0000-0000-{1}", i, nic);
                deviceMetaData.AddSerialPort(serialPortData);
            }

            // The error field is set only after every child has been added. Any exception thrown
            // earlier leaves the caller with no result rather than a partial one.
            deviceMetaData.DiscoveryError = e.DiscoveryErrorEnum.NoError;

            return deviceMetaData;
        }

        private static string GenerateDeviceFriendlyName(e.DiscoveryInfo _discoveryInfo, string _adaptorName, c.Device.IDevice _device)
        {
            string friendlyName = string.Empty;

            // When the model already contains the adaptor name, or a brand is known, the adaptor
            // name is left out so it does not appear twice. The Contains check is case-sensitive
            // and throws if Model is null.
            if (_device.Details.Model.Contains(_adaptorName) || !string.IsNullOrEmpty(_device.Details.Brand))
            {
                StringBuilder sb = new StringBuilder();

                // Brand can still be empty here when only the model matched, giving just "Model
                // (IP)".
                if (!string.IsNullOrEmpty(_device.Details.Brand))
                {
                    sb.Append(_device.Details.Brand);
                    sb.Append(" ");
                }
                
                sb.Append(string.Format("{0} ({1})", _device.Details.Model, _discoveryInfo.IPAddress));

                friendlyName = sb.ToString();
            }
            else
            {
                friendlyName = string.Format("{0} {1} ({2})", _adaptorName, _device.Details.Model, _discoveryInfo.IPAddress);
            }

            return friendlyName;
        }
    
        /// <summary>
        /// Holds the bidirectional property and capability tables. The static constructor fills
        /// them once before any public member runs, and the public methods never modify them
        /// afterwards.
        /// </summary>
        public static class Properties
        {
            static Properties()
            {
                // Any duplicate key in the registrations below makes Dictionary.Add throw. The
                // type would then fail to initialise and every later use would throw as well.
                m_convertCapabilities = new Dictionary<c.PtzCapability, List<CapabilitiesEnumerator>>();

                // add all standard property converters

                m_adaptorSDKToNextivaPropertyNames = new Dictionary<c.PropertyType, string>();
                m_nextivaToAdaptorSDKPropertyNames = new Dictionary<string, c.PropertyType>();

                m_adaptorSDKToNextivaPropertyDefs = new Dictionary<c.PropertyType, pc.PropertyDefinitionConverter>();

                m_adaptorSDKToNextivaConverters = new Dictionary<c.PropertyType, pc.PropertyConverter<c.Property, Tuple<string, object>>>();
                m_nextivaToAdaptorSDKConverters = new Dictionary<string, pc.PropertyConverter<Tuple<string, object>, c.Property>>();

                // Single-type registrations keep the value unchanged in both directions. The value
                // stored in a property bag must then be boxed as exactly that type, or the reverse
                // cast fails.
                AddPropertyConverters<string>(c.Constants.PropertyTypes.DeviceDetails.Manufacturer, p.StandardProperties.ServiceRepresentative.ServiceRepresentative_Manufacturer);

                AddPropertyConverters<string>(c.Constants.PropertyTypes.NetworkInterfaces.Gateway, p.StandardProperties.NetworkInterface.NetworkInterface_Gateway);
                AddPropertyConverters<string>(c.Constants.PropertyTypes.NetworkInterfaces.IPAddress, p.StandardProperties.NetworkInterface.NetworkInterface_IPAddress);
                AddPropertyConverters<string>(c.Constants.PropertyTypes.NetworkInterfaces.MacAddress, p.StandardProperties.NetworkInterface.NetworkInterface_MACAddress);
                AddPropertyConverters<string>(c.Constants.PropertyTypes.NetworkInterfaces.SubnetMask, p.StandardProperties.NetworkInterface.NetworkInterface_SubnetMask);

                // On the bag side these values are stored as strings. Converting out calls
                // ToString and converting in parses with Convert.ToUInt32, so a bag value such as
                // "9600" becomes 9600u.
                AddPropertyConverters<uint, string>(c.Constants.PropertyTypes.SerialPorts.BitRate, p.StandardProperties.SerialPort.SerialPort_BitRate, t => t.ToString(), t => Convert.ToUInt32(t));
                AddPropertyConverters<int, string>(c.Constants.PropertyTypes.SerialPorts.DataBits, p.StandardProperties.SerialPort.SerialPort_DataBits, t => t.ToString(), t => Convert.ToInt32(t));
                AddPropertyConverters<string>(c.Constants.PropertyTypes.SerialPorts.Parity, p.StandardProperties.SerialPort.SerialPort_Parity);
                AddPropertyConverters<int, string>(c.Constants.PropertyTypes.SerialPorts.StopBits, p.StandardProperties.SerialPort.SerialPort_StopBits, t => t.ToString(), t => Convert.ToInt32(t));

                AddPropertyConverters<int>(c.Constants.PropertyTypes.VideoInputs.Brightness, p.StandardProperties.VideoInput.VideoInput_Brightness);
                AddPropertyConverters<int>(c.Constants.PropertyTypes.VideoInputs.Contrast, p.StandardProperties.VideoInput.VideoInput_Contrast);
                AddPropertyConverters<int>(c.Constants.PropertyTypes.VideoInputs.Hue, p.StandardProperties.VideoInput.VideoInput_Hue);
                AddPropertyConverters<int>(c.Constants.PropertyTypes.VideoInputs.Saturation, p.StandardProperties.VideoInput.VideoInput_Saturation);
                AddPropertyConverters<string>(c.Constants.PropertyTypes.VideoInputs.Standard, p.StandardProperties.VideoInput.VideoInput_Standard);

                AddPropertyConverters<uint>(c.Constants.PropertyTypes.VideoEncoders.BitRate, p.StandardProperties.VideoEncoder.VideoEncoder_BitRate);
                AddPropertyConverters<string>(c.Constants.PropertyTypes.VideoEncoders.Codec, p.StandardProperties.VideoEncoder.VideoEncoder_Codec);
                AddPropertyConverters<string>(c.Constants.PropertyTypes.VideoEncoders.CompressionMode, p.StandardProperties.VideoEncoder.VideoEncoder_CompressionMode);
                AddPropertyConverters<double, string>(c.Constants.PropertyTypes.VideoEncoders.FrameRate, p.StandardProperties.VideoEncoder.VideoEncoder_FrameRate, t => t.ToString(), t => Convert.ToDouble(t));
                AddPropertyConverters<string>(c.Constants.PropertyTypes.VideoEncoders.Resolution, p.StandardProperties.VideoEncoder.VideoEncoder_Resolution);
                // Resolution objects pass through unchanged, so the bag must hold that exact type
                // for the reverse conversion.
                AddPropertyConverters<Syravex.CommonFoundation.VideoCommon.Resolution>(c.Constants.PropertyTypes.VideoEncoders.VideoResolution, p.StandardProperties.VideoEncoder.VideoEncoder_VideoResolution);

                // Each PTZ capability expands to a fixed list of enumerators.
                // PhysicalDevice_PTZ_Pan_Tilt appears under both Pan and Tilt, so a device with
                // both gets it twice from ConvertCapabilities.
                m_convertCapabilities.Add(c.Constants.PtzCapabilities.Commands.Pan, new List<CapabilitiesEnumerator>()
                {
                    CapabilitiesEnumerator.PhysicalDevice_PTZ_Pan_Right,
                    CapabilitiesEnumerator.PhysicalDevice_PTZ_Pan_Tilt,
                    CapabilitiesEnumerator.PhysicalDevice_PTZ_Stop,
                    CapabilitiesEnumerator.PhysicalDevice_PTZ_Pan_Left,
                    CapabilitiesEnumerator.PhysicalDevice_PTZ_Pan_Auto,
                    CapabilitiesEnumerator.PhysicalDevice_PTZ_Pan_Speed
                });
                m_convertCapabilities.Add(c.Constants.PtzCapabilities.Commands.Tilt, new List<CapabilitiesEnumerator>()
                {
                    CapabilitiesEnumerator.PhysicalDevice_PTZ_Pan_Tilt,
                    CapabilitiesEnumerator.PhysicalDevice_PTZ_Tilt_Down,
                    CapabilitiesEnumerator.PhysicalDevice_PTZ_Tilt_Up,
                    CapabilitiesEnumerator.PhysicalDevice_PTZ_Tilt_Speed,
                    CapabilitiesEnumerator.PhysicalDevice_PTZ_Tilt_Condition
                });
                m_convertCapabilities.Add(c.Constants.PtzCapabilities.Commands.Zoom, new List<CapabilitiesEnumerator>()
                {
                    CapabilitiesEnumerator.PhysicalDevice_PTZ_Zoom_Out,
                    CapabilitiesEnumerator.PhysicalDevice_PTZ_Zoom_In,
                    CapabilitiesEnumerator.PhysicalDevice_PTZ_Zoom_Stop,
                    CapabilitiesEnumerator.PhysicalDevice_PTZ_Zoom_Speed
                });
                m_convertCapabilities.Add(c.Constants.PtzCapabilities.Commands.Iris, new List<CapabilitiesEnumerator>()
                {
                    CapabilitiesEnumerator.PhysicalDevice_PTZ_Iris_Close,
                    CapabilitiesEnumerator.PhysicalDevice_PTZ_Iris_Open,
                    CapabilitiesEnumerator.PhysicalDevice_PTZ_Iris_Stop,
                    CapabilitiesEnumerator.PhysicalDevice_PTZ_Iris_Auto,
                    CapabilitiesEnumerator.PhysicalDevice_PTZ_Iris_Condition
                });
                m_convertCapabilities.Add(c.Constants.PtzCapabilities.Commands.Focus, new List<CapabilitiesEnumerator>()
                {                
                    CapabilitiesEnumerator.PhysicalDevice_PTZ_Focus_Far,
                    CapabilitiesEnumerator.PhysicalDevice_PTZ_Focus_Near,
                    CapabilitiesEnumerator.PhysicalDevice_PTZ_Focus_Stop,
                    CapabilitiesEnumerator.PhysicalDevice_PTZ_Focus_Auto
                });
                m_convertCapabilities.Add(c.Constants.PtzCapabilities.Commands.Reboot, new List<CapabilitiesEnumerator>()
                {
                    CapabilitiesEnumerator.PhysicalDevice_PTZ_Reboot
                });
                // Menu, Patterns and Presets are read directly from PtzCapabilities, not from its
                // Commands group.
                m_convertCapabilities.Add(c.Constants.PtzCapabilities.Menu, new List<CapabilitiesEnumerator>()
                {
                    CapabilitiesEnumerator.PhysicalDevice_PTZ_Menu_Enter,
                    CapabilitiesEnumerator.PhysicalDevice_PTZ_Menu_Exit,
                    CapabilitiesEnumerator.PhysicalDevice_PTZ_Menu_Up,
                    CapabilitiesEnumerator.PhysicalDevice_PTZ_Menu_Down,
                    CapabilitiesEnumerator.PhysicalDevice_PTZ_Menu_Right,
                    CapabilitiesEnumerator.PhysicalDevice_PTZ_Menu_Left,
                    CapabilitiesEnumerator.PhysicalDevice_PTZ_Menu_Previous,
                    CapabilitiesEnumerator.PhysicalDevice_PTZ_Menu_Next,
                    CapabilitiesEnumerator.PhysicalDevice_PTZ_Menu_Reset
                });
                m_convertCapabilities.Add(c.Constants.PtzCapabilities.Patterns, new List<CapabilitiesEnumerator>()
                {
                    CapabilitiesEnumerator.PhysicalDevice_PTZ_Pattern_RunStop,
                    CapabilitiesEnumerator.PhysicalDevice_PTZ_Pattern_RunGoto,
                    CapabilitiesEnumerator.PhysicalDevice_PTZ_Pattern_RunOrder,
                    CapabilitiesEnumerator.PhysicalDevice_PTZ_Pattern_Speed,
                    CapabilitiesEnumerator.PhysicalDevice_PTZ_Pattern_RunOut
                });
                m_convertCapabilities.Add(c.Constants.PtzCapabilities.Presets, new List<CapabilitiesEnumerator>()
                {
                    CapabilitiesEnumerator.PhysicalDevice_PTZ_Preset_Classic,
                    CapabilitiesEnumerator.PhysicalDevice_PTZ_Preset_Regions,
                    CapabilitiesEnumerator.PhysicalDevice_PTZ_Preset_SequencesClassic,
                    CapabilitiesEnumerator.PhysicalDevice_PTZ_Preset_SequencesRegions
                });
            }

            /// <summary>
            /// Identity form of the registration below, with T used as both the adaptor type and
            /// the bag type.
            /// </summary>
            private static void AddPropertyConverters<T>(c.PropertyType _propertyType, p.PropertyDefId _nextivaProperty)
            {
                AddPropertyConverters<T, T>(_propertyType, _nextivaProperty, _t => _t, _t => _t);
            }

            /// <summary>
            /// Registers one mapping in all five tables together, so a key present in one table has
            /// matching entries in the others. T1 is the adaptor SDK value type and T2 the bag
            /// value type. The forward converter reads the property as T1 and maps it through
            /// _convertType1. The reverse converter unboxes the bag value as exactly T2 and maps it
            /// through _convertType2.
            /// </summary>
            private static void AddPropertyConverters<T1, T2>(c.PropertyType _propertyType, p.PropertyDefId _nextivaProperty, Func<T1, T2> _convertType1, Func<T2, T1> _convertType2)
            {
                var propertyConverter = new pc.PropertyConverter<c.Property, Tuple<string, object>>
                {
                    Convert = p => new Tuple<string, object>((string)_nextivaProperty, _convertType1(p.GetValue<T1>()))
                };
                var propertyConverterReversed = new pc.PropertyConverter<Tuple<string, object>, c.Property>
                {
                    Convert = t => new c.Property<T1>(_propertyType, _convertType2((T2)t.Item2))
                };

                // Both converters are keyed here so ConvertToPropertyBag and ConvertToPropertyList
                // can find them by adaptor type and by bag name respectively.
                m_adaptorSDKToNextivaConverters.Add(_propertyType, propertyConverter);
                m_nextivaToAdaptorSDKConverters.Add((string)_nextivaProperty, propertyConverterReversed);

                m_adaptorSDKToNextivaPropertyNames.Add(_propertyType, (string)_nextivaProperty);
                m_nextivaToAdaptorSDKPropertyNames.Add((string)_nextivaProperty, _propertyType);

                // The definition converter keeps the forward value function, so definition values
                // are converted the same way as property values.
                m_adaptorSDKToNextivaPropertyDefs.Add(_propertyType, new pc.PropertyDefinitionConverter<T1, T2>(_convertType1, _nextivaProperty));
            }

            /// <summary>
            /// Maps bag names to adaptor property types. Unregistered names are skipped silently,
            /// and the HashSet collapses repeated names into one entry. An empty input gives an
            /// empty set.
            /// </summary>
            public static HashSet<c.PropertyType> ConvertToPropertyTypes(vc.StringList _nextivaPropertyNames)
            {
                var pss = new HashSet<c.PropertyType>();
                foreach (string propertyName in _nextivaPropertyNames)
                {
                    if (m_nextivaToAdaptorSDKPropertyNames.ContainsKey(propertyName))
                    {
                        pss.Add(m_nextivaToAdaptorSDKPropertyNames[propertyName]);
                    }
                }
                return pss;
            }

            /// <summary>
            /// Only the keys of the definition dictionary are read. Types with no registered
            /// mapping are dropped, so the result can be shorter than the input.
            /// </summary>
            public static vc.StringList ConvertToStringList(Dictionary<c.PropertyType, c.PropertyDefinition> _propertyDefinitions)
            {
                var nextivaList = new vc.StringList();
                foreach (c.PropertyType propertyType in _propertyDefinitions.Keys)
                {
                    if (m_adaptorSDKToNextivaPropertyNames.ContainsKey(propertyType))
                    {
                        nextivaList.Add(m_adaptorSDKToNextivaPropertyNames[propertyType]);
                    }
                }
                return nextivaList;
            }
            
            /// <summary>
            /// Converts each registered property value and attaches its converted definition when
            /// one is registered. Unregistered property types are left out of the bag.
            /// </summary>
            public static vc.PropertyBag ConvertToPropertyBag(c.IEntity _entity, Dictionary<c.PropertyType, c.Property> _properties)
            {
                // Definitions are fetched once per call. The indexer below throws
                // KeyNotFoundException if a registered property has no definition on the entity.
                var propertyDefinitions = _entity.GetPropertyDefinitions();

                var propertyBag = new vc.PropertyBag();
                foreach (var property in _properties)
                {
                    if (m_adaptorSDKToNextivaConverters.ContainsKey(property.Key))
                    {
                        var nextivaProperty = m_adaptorSDKToNextivaConverters[property.Key].Convert(property.Value);
                        
                        if (m_adaptorSDKToNextivaPropertyDefs.ContainsKey(property.Key))
                        {
                            // The definition is set before the value, so the bag already holds it
                            // when the value is assigned through the indexer.
                            var propertyDef = m_adaptorSDKToNextivaPropertyDefs[property.Key].Convert(propertyDefinitions[property.Key]);

                            propertyBag.SetPropertyDef(propertyDef);
                            propertyBag[nextivaProperty.Item1] = nextivaProperty.Item2;
                        }
                        else
                        {
                            // Add throws on a duplicate name, whereas the indexer above overwrites
                            // one.
                            propertyBag.Add(nextivaProperty.Item1, nextivaProperty.Item2);
                        }
                    }
                }

                return propertyBag;
            }

            /// <summary>
            /// Walks the bag through its enumerator and rebuilds adaptor properties for registered
            /// names only. The result is keyed by each property's own Type.
            /// </summary>
            public static Dictionary<c.PropertyType, c.Property> ConvertToPropertyList(vc.PropertyBag _propertyBag)
            {
                var propertyList = new Dictionary<c.PropertyType, c.Property>();
                var pointer = _propertyBag.GetEnumerator();

                // Reset puts the enumerator before the first entry, so the first MoveNext lands on
                // it.
                pointer.Reset();
                while (pointer.MoveNext())
                {
                    var nextivaProperty = new Tuple<string, object>((string)pointer.Key, pointer.Value);

                    if (m_nextivaToAdaptorSDKConverters.ContainsKey(nextivaProperty.Item1))
                    {
                        var adaptorSDKProperty = m_nextivaToAdaptorSDKConverters[nextivaProperty.Item1].Convert(nextivaProperty);

                        // Add throws if two bag entries convert to the same property type.
                        propertyList.Add(adaptorSDKProperty.Type, adaptorSDKProperty);
                    }
                }
                return propertyList;
            }

            /// <summary>
            /// The result always starts with PhysicalDevice_PTZ, even for an empty set, and then
            /// appends each known capability's list in the set's enumeration order. Unknown
            /// capabilities are ignored, and repeated enumerators are kept.
            /// </summary>
            public static List<CapabilitiesEnumerator> ConvertCapabilities(HashSet<c.PtzCapability> _capabilities)
            {
                List<CapabilitiesEnumerator> result = new List<CapabilitiesEnumerator>();

                result.Add(CapabilitiesEnumerator.PhysicalDevice_PTZ);

                foreach (c.PtzCapability capability in _capabilities)
                {
                    if (m_convertCapabilities.ContainsKey(capability))
                    {
                        result.AddRange(m_convertCapabilities[capability]);
                    }
                }

                return result;
            }

            /// <summary>
            /// Maps a PTZ capability to the service capability enumerators it implies. Filled only
            /// in the static constructor.
            /// </summary>
            private static Dictionary<c.PtzCapability, List<CapabilitiesEnumerator>> m_convertCapabilities;
            /// <summary>
            /// Forward name map, read by ConvertToStringList.
            /// </summary>
            private static Dictionary<c.PropertyType, string> m_adaptorSDKToNextivaPropertyNames;
            /// <summary>
            /// Reverse name map, read by ConvertToPropertyTypes. Every entry mirrors one entry in
            /// the forward map.
            /// </summary>
            private static Dictionary<string, c.PropertyType> m_nextivaToAdaptorSDKPropertyNames;
            /// <summary>
            /// Maps a property type to its definition converter, read by ConvertToPropertyBag.
            /// </summary>
            private static Dictionary<c.PropertyType, pc.PropertyDefinitionConverter> m_adaptorSDKToNextivaPropertyDefs;        
            /// <summary>
            /// Maps an adaptor property to a (bag name, bag value) pair, read by
            /// ConvertToPropertyBag.
            /// </summary>
            private static Dictionary<c.PropertyType, pc.PropertyConverter<c.Property, Tuple<string, object>>> m_adaptorSDKToNextivaConverters;
            /// <summary>
            /// Turns a (bag name, bag value) pair back into an adaptor property, read by
            /// ConvertToPropertyList.
            /// </summary>
            private static Dictionary<string, pc.PropertyConverter<Tuple<string, object>, c.Property>> m_nextivaToAdaptorSDKConverters;
        }
    }
}
