// Stand-in for the site's server: the PTZ service. There is no camera to move: each command
// changes the PTZ camera's state in the in-memory SiteData (position, speeds, presets, patterns,
// auxiliaries, lock), and the queries read it back.
using System.Linq;
using System.Collections.Generic;
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.Business.Client.WCF;
using Syravex.VideoSolutions.Business.Client.WCF.DataObjectDCs;

namespace Syravex.Stubs.SiteServer
{
    internal partial class SiteService
    {
        public PtzResultDC Invoke(int _cameraID, PtzCommands _command, object[] _parameters)
        {
            PtzState ptz;
            if (!Data.Ptz.TryGetValue(_cameraID, out ptz))
            {
                throw Sessions.Fault(ClientSDKErrors.CameraNotPTZ, "The camera is not a PTZ camera.");
            }
            object[] p = _parameters ?? new object[0];
            string user = User;
            lock (ptz)
            {
                if (ptz.LockedBy != null && ptz.LockedBy != user && !_command.ToString().StartsWith("Get"))
                {
                    throw Sessions.Fault(ClientSDKErrors.PTZAccessDeniedLock, "The PTZ camera is locked by another user.");
                }
                switch (_command)
                {
                    case PtzCommands.AutoPan: ptz.AutoPan = (bool)p[0]; break;
                    case PtzCommands.Pan:
                    case PtzCommands.Tilt:
                    case PtzCommands.Zoom:
                    case PtzCommands.Focus:
                    case PtzCommands.Iris: ptz.Speeds[_command.ToString()] = (int)p[0]; break;
                    case PtzCommands.PanTiltZoom:
                        ptz.Speeds["Pan"] = (int)p[0];
                        ptz.Speeds["Tilt"] = (int)p[1];
                        ptz.Speeds["Zoom"] = (int)p[2];
                        break;
                    case PtzCommands.StopPan:
                    case PtzCommands.StopTilt:
                    case PtzCommands.StopZoom:
                    case PtzCommands.StopFocus:
                    case PtzCommands.StopIris: ptz.Speeds.Remove(_command.ToString().Substring(4)); break;
                    case PtzCommands.StopAll:
                        ptz.Speeds.Clear();
                        ptz.AutoPan = false;
                        ptz.RunningPattern = null;
                        break;
                    case PtzCommands.SetFocusMode: ptz.FocusMode = (int)p[0]; break;
                    case PtzCommands.SetIrisMode: ptz.IrisMode = (int)p[0]; break;
                    case PtzCommands.GetPosition: return new PtzResultDC { Position = ptz.Position };
                    case PtzCommands.SetPosition: ptz.Position = new PtzPositionDC { Pan = (double)p[0], Tilt = (double)p[1], Zoom = (double)p[2] }; break;
                    case PtzCommands.GetCommandCapabilities: return new PtzResultDC { Value = ptz.Commands };
                    case PtzCommands.GetExtendedCommandCapabilities: return new PtzResultDC { Value = ptz.Extended };
                    case PtzCommands.MenuShow: ptz.MenuShown = true; break;
                    case PtzCommands.MenuHide: ptz.MenuShown = false; break;
                    case PtzCommands.MenuEnter:
                    case PtzCommands.MenuUp:
                    case PtzCommands.MenuDown:
                    case PtzCommands.MenuLeft:
                    case PtzCommands.MenuRight:
                    case PtzCommands.MenuNext:
                    case PtzCommands.MenuPrevious: ptz.LastMenuKey = _command.ToString(); break;
                    case PtzCommands.GetMenuCapabilities: return new PtzResultDC { Value = ptz.Menus };
                    case PtzCommands.GetPatterns: return new PtzResultDC { Items = ptz.Patterns.Select(i => new PtzItemDC { Number = i.Key, Name = i.Value }).ToArray() };
                    case PtzCommands.GetPatternCount: return new PtzResultDC { Value = ptz.PatternCount };
                    case PtzCommands.SavePattern:
                        ptz.Patterns[Number(p, ptz.PatternCount, ClientSDKErrors.InvalidPatternForPtzController)] = (string)p[1];
                        return new PtzResultDC { Item = new PtzItemDC { Number = (int)p[0], Name = (string)p[1] } };
                    case PtzCommands.UpdatePattern: ptz.Patterns[Pattern(ptz, p)] = (string)p[1]; break;
                    case PtzCommands.DeletePattern: ptz.Patterns.Remove(Pattern(ptz, p)); break;
                    case PtzCommands.RunPattern: ptz.RunningPattern = Pattern(ptz, p); break;
                    case PtzCommands.StopPattern: ptz.RunningPattern = null; break;
                    case PtzCommands.StartRecordingPattern: ptz.RecordingPattern = Number(p, ptz.PatternCount, ClientSDKErrors.InvalidPatternForPtzController); break;
                    case PtzCommands.StopRecordingPattern: ptz.RecordingPattern = null; break;
                    case PtzCommands.GetPatternCapabilities: return new PtzResultDC { Value = ptz.PatternFeatures };
                    case PtzCommands.GetPresets: return new PtzResultDC { Items = ptz.Presets.Select(i => new PtzItemDC { Number = i.Key, Name = i.Value.Key }).ToArray() };
                    case PtzCommands.GetPresetCount: return new PtzResultDC { Value = ptz.PresetCount };
                    case PtzCommands.SavePreset:
                        ptz.Presets[Number(p, ptz.PresetCount, ClientSDKErrors.InvalidPresetForPtzController)] = new KeyValuePair<string, PtzPositionDC>((string)p[1], ptz.Position);
                        return new PtzResultDC { Item = new PtzItemDC { Number = (int)p[0], Name = (string)p[1] } };
                    case PtzCommands.RenamePreset:
                        ptz.Presets[Preset(ptz, p)] = new KeyValuePair<string, PtzPositionDC>((string)p[1], ptz.Presets[(int)p[0]].Value);
                        return new PtzResultDC { Item = new PtzItemDC { Number = (int)p[0], Name = (string)p[1] } };
                    case PtzCommands.UpdatePreset: ptz.Presets[Preset(ptz, p)] = new KeyValuePair<string, PtzPositionDC>(ptz.Presets[(int)p[0]].Key, ptz.Position); break;
                    case PtzCommands.DeletePreset: ptz.Presets.Remove(Preset(ptz, p)); break;
                    case PtzCommands.GoToPreset: ptz.Position = ptz.Presets[Preset(ptz, p)].Value; break;
                    case PtzCommands.GetPresetCapabilities: return new PtzResultDC { Value = ptz.PresetFeatures };
                    case PtzCommands.AuxiliarySet: ptz.AuxiliariesOn.Add(Number(p, ptz.AuxiliaryCount, ClientSDKErrors.PtzCommandNotSupported)); break;
                    case PtzCommands.AuxiliaryClear: ptz.AuxiliariesOn.Remove(Number(p, ptz.AuxiliaryCount, ClientSDKErrors.PtzCommandNotSupported)); break;
                    case PtzCommands.GetAuxiliaryCount: return new PtzResultDC { Value = ptz.AuxiliaryCount };
                    case PtzCommands.GetAuxiliaryCapabilities: return new PtzResultDC { Value = (int)System.Enum.Parse(typeof(PtzAuxiliariesCapabilities), ptz.AuxiliaryFeatures) };
                    case PtzCommands.GetStatus:
                        return new PtzResultDC { Status = new PtzStatusDC
                        {
                            IsLocked = ptz.LockedBy != null,
                            MemberLogin = ptz.LockedBy,
                            MemberResourceID = ptz.LockedBy == null ? null : Data.Users[ptz.LockedBy].Value,
                            // No holder: -1 (the client reads 0 and up as the holder's priority).
                            Priority = ptz.LockedBy == null ? -1 : System.Convert.ToInt32(ParameterValue(ptz.LockedBy, PrivilegeParameterTypes.PtzControl.PriorityLevel.UniqueID)),
                        } };
                    case PtzCommands.Lock: ptz.LockedBy = user; break;
                    case PtzCommands.Unlock: ptz.LockedBy = null; break;
                    default:
                        throw Sessions.Fault(ClientSDKErrors.PtzCommandNotSupported, "The PTZ command is not supported.");
                }
                return new PtzResultDC();
            }
        }

        /// <summary>
        /// The item number in the first parameter, when it is within 1 to <paramref name="_count"/>.
        /// </summary>
        private static int Number(object[] _parameters, int _count, int _error)
        {
            int number = (int)_parameters[0];
            if (number < 1 || number > _count)
            {
                throw Sessions.Fault(_error, "The number is out of the camera's range.");
            }
            return number;
        }

        private static int Preset(PtzState _ptz, object[] _parameters)
        {
            if (!_ptz.Presets.ContainsKey((int)_parameters[0]))
            {
                throw Sessions.Fault(ClientSDKErrors.InvalidPresetForPtzController, "The camera has no such preset.");
            }
            return (int)_parameters[0];
        }

        private static int Pattern(PtzState _ptz, object[] _parameters)
        {
            if (!_ptz.Patterns.ContainsKey((int)_parameters[0]))
            {
                throw Sessions.Fault(ClientSDKErrors.InvalidPatternForPtzController, "The camera has no such pattern.");
            }
            return (int)_parameters[0];
        }
    }
}
