/*
 * Drives one PTZ camera by turning every command into a call to the site's PTZ service. Commands,
 * menus, patterns, presets and auxiliaries all go through the private Invoke, which adds the
 * camera's numeric ID and calls the delegate in m_Invoke. The service's PtzResultDC is then read
 * for the field each command needs: Status, Position, Items, Item or Value. Presets and patterns
 * come back as PtzItem objects tied to this manager. Close swaps the delegate so that later
 * commands fail without reaching the site.
 */
using System;
using System.Globalization;
using System.Linq;
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.Business.Client.WCF;
using Syravex.VideoSolutions.Business.Client.WCF.DataObjectDCs;
using Syravex.VideoSolutions.Business.Client.WCF.Interfaces.Managers;

namespace Syravex.VideoSolutions.Business.Client.Managers
{
    /// <summary>
    /// Controls one PTZ camera: each command of its sub-managers is sent to the site's PTZ
    /// service through one <see cref="ServerInvokeDelegate"/>.
    /// </summary>
    internal class PtzManager : IPtzManager, IPtzCommandManager, IPtzExtendedCommandManager, IPtzMenuManager,
        IPtzPatternManager, IPtzPresetManager, IPtzAuxiliaryManager
    {
        /// <summary>
        /// The service name passed with every PTZ call that goes through the camera manager.
        /// </summary>
        internal const string ServiceName = "PtzManager";

        private readonly CameraManager m_CameraManager;
        private readonly ICamera m_Camera;
        /// <summary>
        /// This is not readonly because Close replaces it. Each command reads it at call time, so a
        /// swap takes effect on the next command.
        /// </summary>
        private ServerInvokeDelegate m_Invoke;

        public PtzManager(CameraManager _cameraManager, ICamera _camera)
        {
            m_CameraManager = _cameraManager;
            m_Camera = _camera;
            // The lambda copies the command and parameters into the service call and casts the
            // camera ID to int. The camera manager's Call reaches the site and is the source of
            // login and channel errors.
            m_Invoke = (id, command, parameters) => m_CameraManager.Call<IPtzManagerService, PtzResultDC>(
                ServiceName, s => s.Invoke((int)id, command, parameters));
        }

        public event PtzStatusChangedEventHandler PtzStatusChanged;

        /// <summary>
        /// All six sub-manager properties return this same object. Closing it, or any state it
        /// keeps, is therefore shared by every sub-manager.
        /// </summary>
        public IPtzCommandManager Commands { get { return this; } }
        public IPtzExtendedCommandManager ExtendedCommands { get { return this; } }
        public IPtzMenuManager Menus { get { return this; } }
        public IPtzPatternManager Patterns { get { return this; } }
        public IPtzPresetManager Presets { get { return this; } }
        public IPtzAuxiliaryManager Auxiliaries { get { return this; } }

        public IPtzStatus GetStatus()
        {
            // GetStatus makes one round trip and wraps the site's status together with this
            // camera.
            return new PtzStatus(m_Camera, Invoke(PtzCommands.GetStatus).Status);
        }

        public void LockPtz()
        {
            // After the site accepts the lock, RaiseStatusChanged asks the site again for the new
            // status. If that second call throws, LockPtz throws too, even though the lock was
            // already sent.
            Invoke(PtzCommands.Lock);
            RaiseStatusChanged();
        }

        public void UnlockPtz()
        {
            Invoke(PtzCommands.Unlock);
            RaiseStatusChanged();
        }

        /// <summary>
        /// Ends the control session: later commands throw the SDK's unused-controller error.
        /// </summary>
        public void Close()
        {
            // Only the delegate is replaced, and no status event is raised. Invoke still parses
            // the camera ID before calling the delegate, so a non-numeric ID throws
            // FormatException rather than this error.
            m_Invoke = delegate { throw new ClientSDKException(ClientSDKErrors.UnusedPTZController, "The PTZ controller was closed.", null); };
        }

        #region Commands

        public void AutoPan(bool active) { Invoke(PtzCommands.AutoPan, active); }
        public void Pan(int speed) { Invoke(PtzCommands.Pan, speed); }
        public void Tilt(int speed) { Invoke(PtzCommands.Tilt, speed); }
        public void Zoom(int speed) { Invoke(PtzCommands.Zoom, speed); }
        public void Focus(int speed) { Invoke(PtzCommands.Focus, speed); }
        public void Iris(int speed) { Invoke(PtzCommands.Iris, speed); }
        public void PanTiltZoom(int panSpeed, int tiltSpeed, int zoomSpeed) { Invoke(PtzCommands.PanTiltZoom, panSpeed, tiltSpeed, zoomSpeed); }
        public void StopPan() { Invoke(PtzCommands.StopPan); }
        public void StopTilt() { Invoke(PtzCommands.StopTilt); }
        public void StopZoom() { Invoke(PtzCommands.StopZoom); }
        public void StopFocus() { Invoke(PtzCommands.StopFocus); }
        public void StopIris() { Invoke(PtzCommands.StopIris); }
        public void StopAll() { Invoke(PtzCommands.StopAll); }
        /// <summary>
        /// The mode is sent as its integer value, the same as the speed arguments.
        /// </summary>
        public void SetFocusMode(PtzModes mode) { Invoke(PtzCommands.SetFocusMode, (int)mode); }
        public void SetIrisMode(PtzModes mode) { Invoke(PtzCommands.SetIrisMode, (int)mode); }

        public IPtzPosition NewPosition(double pan, double tilt, double zoom)
        {
            // This builds a position locally with no site call. Pass it to SetPosition to move the
            // camera.
            return new PtzPosition(new PtzPositionDC { Pan = pan, Tilt = tilt, Zoom = zoom });
        }

        public IPtzPosition GetPosition()
        {
            return new PtzPosition(Invoke(PtzCommands.GetPosition).Position);
        }

        public void SetPosition(IPtzPosition position)
        {
            // The three axes are sent as separate parameters in the order pan, tilt, zoom.
            Invoke(PtzCommands.SetPosition, position.Pan, position.Tilt, position.Zoom);
        }

        /// <summary>
        /// Each sub-manager interface declares a GetSupportedCapabilities with its own flag type,
        /// so each is implemented explicitly. The site's integer Value is cast to this interface's
        /// flag type.
        /// </summary>
        PtzCommandsCapabilities IPtzCommandManager.GetSupportedCapabilities()
        {
            return (PtzCommandsCapabilities)Invoke(PtzCommands.GetCommandCapabilities).Value;
        }

        bool IPtzCommandManager.IsCapabilitySupported(PtzCommandsCapabilities capability)
        {
            // This is true only when every bit of capability is set. With supported 0b0110, asking
            // for 0b0100 gives true and asking for 0b0101 gives false. Asking for zero is always
            // true. Each check makes a new round trip.
            return (Commands.GetSupportedCapabilities() & capability) == capability;
        }

        PtzExtendedCommandsCapabilities IPtzExtendedCommandManager.GetSupportedCapabilities()
        {
            return (PtzExtendedCommandsCapabilities)Invoke(PtzCommands.GetExtendedCommandCapabilities).Value;
        }

        bool IPtzExtendedCommandManager.IsCapabilitySupported(PtzExtendedCommandsCapabilities capability)
        {
            return (ExtendedCommands.GetSupportedCapabilities() & capability) == capability;
        }

        #endregion

        #region Menus

        public void Show() { Invoke(PtzCommands.MenuShow); }
        public void Hide() { Invoke(PtzCommands.MenuHide); }
        public void Enter() { Invoke(PtzCommands.MenuEnter); }
        public void MoveUp() { Invoke(PtzCommands.MenuUp); }
        public void MoveDown() { Invoke(PtzCommands.MenuDown); }
        public void MoveLeft() { Invoke(PtzCommands.MenuLeft); }
        public void MoveRight() { Invoke(PtzCommands.MenuRight); }
        public void Next() { Invoke(PtzCommands.MenuNext); }
        public void Previous() { Invoke(PtzCommands.MenuPrevious); }

        PtzMenuCapabilities IPtzMenuManager.GetSupportedCapabilities()
        {
            return (PtzMenuCapabilities)Invoke(PtzCommands.GetMenuCapabilities).Value;
        }

        bool IPtzMenuManager.IsCapabilitySupported(PtzMenuCapabilities capability)
        {
            return (Menus.GetSupportedCapabilities() & capability) == capability;
        }

        #endregion

        #region Patterns

        public DataObjectCollection GetAllPatterns()
        {
            // The pattern list is fetched from the site on every call; nothing is cached.
            return ToItems(Invoke(PtzCommands.GetPatterns).Items);
        }

        public int GetNumberOfSupportedPatterns()
        {
            return Invoke(PtzCommands.GetPatternCount).Value;
        }

        public IPattern GetPatternByName(string name)
        {
            // The name is matched with ordinal, case-sensitive string equality. The first match
            // wins, and null comes back when none matches. Each lookup refetches the full list.
            return GetAllPatterns().Cast<IPattern>().FirstOrDefault(p => p.Name == name);
        }

        public IPattern GetPatternByNumber(int number)
        {
            return GetAllPatterns().Cast<IPattern>().FirstOrDefault(p => p.Number == number);
        }

        public IPattern NewPattern(int number)
        {
            // This creates the pattern locally with only its number; its Name is whatever
            // PtzItemDC defaults to until it is set. Nothing reaches the site until Save.
            return new PtzItem(this, new PtzItemDC { Number = number });
        }

        public IPattern Save(IPattern pattern)
        {
            // Number and name are sent to the site. The returned object wraps the item the site
            // sent back, not the argument.
            return new PtzItem(this, Invoke(PtzCommands.SavePattern, pattern.Number, pattern.Name).Item);
        }

        public void UpdatePattern(IPattern pattern) { Invoke(PtzCommands.UpdatePattern, pattern.Number, pattern.Name); }
        public void DeletePattern(IPattern pattern) { Invoke(PtzCommands.DeletePattern, pattern.Number); }
        public void RunPattern(IPattern pattern) { Invoke(PtzCommands.RunPattern, pattern.Number); }
        /// <summary>
        /// This sends the same command as RunPattern, but with a bare number instead of an item.
        /// </summary>
        public void RunPatternByNumber(int number) { Invoke(PtzCommands.RunPattern, number); }
        public void StopPattern() { Invoke(PtzCommands.StopPattern); }
        public void StartRecordingPattern(IPattern pattern) { Invoke(PtzCommands.StartRecordingPattern, pattern.Number); }
        public void StopRecordingPattern(IPattern pattern) { Invoke(PtzCommands.StopRecordingPattern, pattern.Number); }

        PtzPatternsCapabilities IPtzPatternManager.GetSupportedCapabilities()
        {
            return (PtzPatternsCapabilities)Invoke(PtzCommands.GetPatternCapabilities).Value;
        }

        bool IPtzPatternManager.IsCapabilitySupported(PtzPatternsCapabilities capability)
        {
            return (Patterns.GetSupportedCapabilities() & capability) == capability;
        }

        #endregion

        #region Presets

        public DataObjectCollection GetAllPresets()
        {
            // Presets are refetched from the site on every call, like patterns.
            return ToItems(Invoke(PtzCommands.GetPresets).Items);
        }

        public int GetNumberOfSupportedPresets()
        {
            return Invoke(PtzCommands.GetPresetCount).Value;
        }

        public IPreset GetPresetByName(string name)
        {
            return GetAllPresets().Cast<IPreset>().FirstOrDefault(p => p.Name == name);
        }

        public IPreset GetPresetByNumber(int number)
        {
            return GetAllPresets().Cast<IPreset>().FirstOrDefault(p => p.Number == number);
        }

        public IPreset NewPreset(int number)
        {
            return new PtzItem(this, new PtzItemDC { Number = number });
        }

        public IPreset Save(IPreset preset)
        {
            return new PtzItem(this, Invoke(PtzCommands.SavePreset, preset.Number, preset.Name).Item);
        }

        /// <summary>
        /// Rename sends the preset's current Name, so set Name on the item first; the returned item
        /// is the site's copy.
        /// </summary>
        public IPreset Rename(IPreset preset)
        {
            return new PtzItem(this, Invoke(PtzCommands.RenamePreset, preset.Number, preset.Name).Item);
        }

        public void UpdatePreset(IPreset preset) { Invoke(PtzCommands.UpdatePreset, preset.Number); }
        public void DeletePreset(IPreset preset) { Invoke(PtzCommands.DeletePreset, preset.Number); }
        public void GoToPreset(IPreset preset) { Invoke(PtzCommands.GoToPreset, preset.Number); }
        /// <summary>
        /// This sends the same GoToPreset command as GoToPreset, using a bare number.
        /// </summary>
        public void GoToPresetNumber(int number) { Invoke(PtzCommands.GoToPreset, number); }

        PtzPresetsCapabilities IPtzPresetManager.GetSupportedCapabilities()
        {
            return (PtzPresetsCapabilities)Invoke(PtzCommands.GetPresetCapabilities).Value;
        }

        bool IPtzPresetManager.IsCapabilitySupported(PtzPresetsCapabilities capability)
        {
            return (Presets.GetSupportedCapabilities() & capability) == capability;
        }

        #endregion

        #region Auxiliaries

        public void Set(int number) { Invoke(PtzCommands.AuxiliarySet, number); }
        public void Clear(int number) { Invoke(PtzCommands.AuxiliaryClear, number); }

        public int GetSupportedCount()
        {
            return Invoke(PtzCommands.GetAuxiliaryCount).Value;
        }

        PtzAuxiliariesCapabilities IPtzAuxiliaryManager.GetSupportedCapabilities()
        {
            return (PtzAuxiliariesCapabilities)Invoke(PtzCommands.GetAuxiliaryCapabilities).Value;
        }

        bool IPtzAuxiliaryManager.IsCapabilitySupported(PtzAuxiliariesCapabilities capability)
        {
            return Auxiliaries.GetSupportedCapabilities() == capability;
        }

        #endregion

        /// <summary>
        /// PtzItem reads this to find the camera's site for its Identifier and NextivaSite.
        /// </summary>
        internal ICamera Camera
        {
            get { return m_Camera; }
        }

        /// <summary>
        /// The camera's ResourceID must be a decimal integer; int.Parse with the invariant culture
        /// throws otherwise. Extra arguments go through params, so a command without extra
        /// arguments sends an empty array.
        /// </summary>
        private PtzResultDC Invoke(PtzCommands _command, params object[] _parameters)
        {
            return (PtzResultDC)m_Invoke(int.Parse(m_Camera.ResourceID, CultureInfo.InvariantCulture), _command, _parameters);
        }

        private void RaiseStatusChanged()
        {
            IPtzStatus status = GetStatus();
            // Copying the event to a local keeps a handler that unsubscribes between the null
            // check and the call from causing a null dereference.
            PtzStatusChangedEventHandler handler = PtzStatusChanged;
            if (handler != null)
            {
                handler(this, new PtzStatusChangedEventArgs(status));
            }
            // The camera manager is told after this controller's own subscribers.
            m_CameraManager.OnPtzStatusChanged(status);
        }

        private DataObjectCollection ToItems(PtzItemDC[] _items)
        {
            DataObjectCollection result = new DataObjectCollection();
            // A null item array from the site is treated as empty, so callers always get a
            // collection.
            foreach (PtzItemDC item in _items ?? new PtzItemDC[0])
            {
                result.Add(new PtzItem(this, item));
            }
            return result;
        }
    }

    /// <summary>
    /// A preset or pattern of a PTZ camera.
    /// </summary>
    internal class PtzItem : IPreset, IPattern
    {
        /// <summary>
        /// This back-reference is used to reach the camera, and through it the site, for Identifier
        /// and NextivaSite.
        /// </summary>
        private readonly PtzManager m_Manager;
        private readonly PtzItemDC m_Data;

        public PtzItem(PtzManager _manager, PtzItemDC _data)
        {
            m_Manager = _manager;
            m_Data = _data;
        }

        public string Name
        {
            get { return m_Data.Name; }
            // The setter writes into the data object only. The site sees the new name only through
            // Save, UpdatePattern or Rename.
            set { m_Data.Name = value; }
        }

        public int Number
        {
            get { return m_Data.Number; }
        }

        public string ResourceID
        {
            // The item's number is its resource ID, so number 7 gives "7" in any culture.
            get { return m_Data.Number.ToString(CultureInfo.InvariantCulture); }
        }

        public DataObjectIdentifier Identifier
        {
            // The identifier pairs the camera's site ID with the item number, so items of
            // different sites with the same number are distinct.
            get { return new DataObjectIdentifier(m_Manager.Camera.NextivaSite.SiteID, ResourceID); }
        }

        public INextivaSite NextivaSite
        {
            get { return m_Manager.Camera.NextivaSite; }
        }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// A pan/tilt/zoom position.
    /// </summary>
    internal class PtzPosition : IPtzPosition
    {
        public PtzPosition(PtzPositionDC _data)
        {
            // The values are copied at construction, so later changes to the data object do not
            // move this position.
            Pan = _data.Pan;
            Tilt = _data.Tilt;
            Zoom = _data.Zoom;
        }

        public double Pan { get; private set; }
        public double Tilt { get; private set; }
        public double Zoom { get; private set; }
    }

    /// <summary>
    /// Who controls a PTZ camera, as the site told.
    /// </summary>
    internal class PtzStatus : IPtzStatus
    {
        private readonly PtzStatusDC m_Data;

        public PtzStatus(ICamera _camera, PtzStatusDC _data)
        {
            Camera = _camera;
            m_Data = _data;
        }

        public ICamera Camera { get; private set; }

        public bool IsLocked
        {
            get { return m_Data.IsLocked; }
        }

        public ISecurityMember CurrentMember
        {
            // A null login means no member holds the camera, so the result is null. Otherwise each
            // read builds a new SecurityMember.
            get { return m_Data.MemberLogin == null ? null : new SecurityMember(m_Data.MemberResourceID, m_Data.MemberLogin); }
        }

        public int CurrentUserPriority
        {
            get { return m_Data.Priority; }
        }

        public string ResourceID
        {
            // The status has no ID of its own; its resource ID, identifier and site are those of
            // the camera.
            get { return Camera.ResourceID; }
        }

        public DataObjectIdentifier Identifier
        {
            get { return Camera.Identifier; }
        }

        public INextivaSite NextivaSite
        {
            get { return Camera.NextivaSite; }
        }
    }
}
