/*
 * Lets the user pick an attached DirectInput game-control device, watch its axes and buttons live,
 * and save a per-device XML file of axis calibration, dead zone and button-to-KeyTypes mappings.
 * Selecting a device node acquires it, loads any saved file for it and starts a single background
 * thread that polls the device every 50 ms. That thread hands axis changes, button-count changes
 * and pressed buttons to the UI thread through the Dispatcher, where UpdatePTZPosition moves and
 * resizes a circle on a canvas. m_deviceLock guards the device between the UI and the thread, and
 * m_positionLock guards the raw positions and the zero, min and max calibration.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.Serialization;
using Microsoft.DirectX.DirectInput;

namespace HID_USB_Keyboard
{
    /// <summary>
    /// Interaction logic for keyboardconfigurator.xaml
    /// </summary>
    public partial class KeyboardConfigurator
    {
        /// <summary>
        /// Lets the capture thread marshal UpdatePTZPosition to the UI thread through
        /// Dispatcher.Invoke.
        /// </summary>
        private delegate void NoParamDelegate();
        private readonly KeyboardConfiguratorDataHandler m_keyboardConfiguratorDataHandler;
        /// <summary>
        /// Held whenever m_keyboardDevice is read or replaced, so the capture thread never polls a
        /// device that the selection handler is unacquiring or swapping, and a save reads the
        /// product name of a single device.
        /// </summary>
        private readonly object m_deviceLock = new object();
        private Thread m_thread;
        /// <summary>
        /// Set only by Close; the capture loop checks it once per 50 ms pass, so stopping takes up
        /// to one poll interval.
        /// </summary>
        private bool m_stopThread;
        /// <summary>
        /// Window handle passed to SetCooperativeLevel each time a device is acquired.
        /// </summary>
        private readonly IntPtr m_parent;

        private Device m_keyboardDevice;

        /// <summary>
        /// The value -1 marks that the canvas layout has not been captured yet; the first device
        /// selection replaces these three with the circle's resting left, top and width.
        /// </summary>
        private double m_circleXCenter = -1;
        private double m_circleYCenter = -1;
        private double m_circleSizeCenter = -1;
        private double m_canvasXMax;
        private double m_canvasYMax;
        /// <summary>
        /// Largest circle diameter, fixed at the resting width plus 50 when the layout is captured.
        /// </summary>
        private double m_circleSizeMax;
        /// <summary>
        /// Center button's original background, restored once the device is zeroed, since an
        /// unzeroed device turns it yellow.
        /// </summary>
        private Brush m_defaultButtonColor;

        /// <summary>
        /// Latest raw axis readings, written by the capture thread and read by UpdatePTZPosition
        /// and CenterButton_Click.
        /// </summary>
        private int m_currentX;
        private int m_currentY;
        private int m_currentZ;
        /// <summary>
        /// False until CenterButton_Click runs or a saved file is loaded; while false,
        /// UpdatePTZPosition only shows the raw numbers and marks the center button yellow.
        /// </summary>
        private bool m_zeroed;
        private readonly object m_positionLock = new object();
        /// <summary>
        /// Calibration per axis: the rest position plus the lowest and highest readings seen; min
        /// and max widen as the stick travels outside the dead zone and scale the circle's movement
        /// on each side of zero.
        /// </summary>
        private int m_xZero;
        private int m_yZero;
        private int m_zZero;
        private int m_xMax;
        private int m_yMax;
        private int m_zMax;

        private int m_xMin;
        private int m_yMin;
        private int m_zMin;

        /// <summary>
        /// Create instance of KeyboardConfigurator.
        /// </summary>
        /// <param name="parent">Handle of Window</param>
        public KeyboardConfigurator(IntPtr parent)
        {
            // The mapping list binds to the data handler, so rows that any method here adds to
            // KeyMappings show up without further calls.
            InitializeComponent();
            m_parent = parent;

            m_keyboardConfiguratorDataHandler = new KeyboardConfiguratorDataHandler();
            ui_keyMappingList.DataContext = m_keyboardConfiguratorDataHandler;

            // Fills the device tree with the devices attached at this moment; devices attached
            // later do not appear unless the tree is rebuilt.
            LoadUSBKeyboards();
        }

        /// <summary>
        /// Close the KeyboardConfigurator, stopping the capturing thread and
        /// if acquired, the keyboard device.
        /// </summary>
        public void Close()
        {
            // The thread is asked to stop through m_stopThread and given two seconds, about 40
            // poll passes, to leave its loop before it is aborted; the outer catch in
            // CaptureThread absorbs that abort.
            if (m_thread != null)
            {
                m_stopThread = true;
                if (!m_thread.Join(2000))
                {
                    m_thread.Abort();
                }
                m_thread = null;
            }
            // Unacquire releases the device, but the field keeps the instance.
            if (m_keyboardDevice != null)
            {
                m_keyboardDevice.Unacquire();
            }
        }

        /// <summary>
        /// Builds a tree with one root for all attached game-control devices. Each device node
        /// carries its DeviceInstance in Tag, which is how the selection handler tells device nodes
        /// apart from the root and the descriptive child rows.
        /// </summary>
        private void LoadUSBKeyboards()
        {
            ui_usbKeyboardList.Items.Clear();

            TreeViewItem keyboardDevices = new TreeViewItem();
            keyboardDevices.Header = "HID GameControl devices";
            ui_usbKeyboardList.Items.Add(keyboardDevices);

            foreach (DeviceInstance device in Manager.GetDevices(DeviceClass.GameControl, EnumDevicesFlags.AttachedOnly))
            {
                TreeViewItem item = new TreeViewItem();
                item.Header = device.InstanceName;
                item.Tag = device;

                item.Items.Add(new TreeViewItem
                {
                    Header =
                        "Type = " + device.DeviceType
                });
                item.Items.Add(new TreeViewItem
                {
                    Header =
                        "SubType = " + device.DeviceSubType
                });
                item.Items.Add(new TreeViewItem
                {
                    Header =
                        "Product name = " + device.ProductName
                });

                keyboardDevices.Items.Add(item);
            }
            ((TreeViewItem)ui_usbKeyboardList.Items[0]).IsExpanded = true;
        }

        /// <summary>
        /// Saves under m_deviceLock so the device cannot be swapped mid-save. The file name comes
        /// from the product name and subtype in the same way the selection handler looks it up, so
        /// a saved file is reloaded the next time that device is picked.
        /// </summary>
        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            lock (m_deviceLock)
            {
                KeyboardMappingData keyboardMappings = new KeyboardMappingData
                {
                    ButtonMappings = new List<KeyValuePairSerializable<int, KeyTypes>>(),
                    ProductName = m_keyboardDevice.DeviceInformation.ProductName,
                    AxisXZeroValue = m_xZero,
                    AxisXMinValue = m_xMin,
                    AxisXMaxValue = m_xMax,
                    AxisYZeroValue = m_yZero,
                    AxisYMinValue = m_yMin,
                    AxisYMaxValue = m_yMax,
                    AxisZZeroValue = m_zZero,
                    AxisZMinValue = m_zMin,
                    AxisZMaxValue = m_zMax
                };
                // Text that is not an integer saves a dead zone of 0, and one value is stored for
                // all three axes.
                int deadzone;
                if (!int.TryParse(ui_deadzone.Text, out deadzone))
                {
                    keyboardMappings.DeadzoneX = 0;
                }
                else
                {
                    keyboardMappings.DeadzoneX = deadzone;
                }
                keyboardMappings.DeadzoneY = keyboardMappings.DeadzoneZ = keyboardMappings.DeadzoneX;
                // Only rows with an action are written; on load every key absent from the file
                // becomes KeyTypes.None again, so the list round-trips.
                foreach (KeyTypeMapping keyMap in m_keyboardConfiguratorDataHandler.KeyMappings)
                {
                    if (keyMap.MappingType != KeyTypes.None)
                    {
                        keyboardMappings.ButtonMappings.Add(new KeyValuePairSerializable<int, KeyTypes>
                        {
                            Key = keyMap.MappingKey,
                            Value = keyMap.MappingType
                        });
                    }
                }

                // Files sit beside the running assembly; a null directory becomes an empty string,
                // which makes Path.Combine yield a bare relative file name.
                string filedir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) ?? "";
                string filename = Path.Combine(filedir, m_keyboardDevice.DeviceInformation.ProductName + "_Type" + m_keyboardDevice.DeviceInformation.DeviceSubType + ".xml");
                // The XML is written to a temporary file first and moved into place only once
                // serialization has finished, so a failed serialize leaves the previous file
                // untouched.
                string tempname = Path.GetTempFileName();
                using (var fs = File.Open(tempname, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    var keySerializer = new XmlSerializer(typeof(KeyboardMappingData));
                    TextWriter ws = new StreamWriter(fs);
                    keySerializer.Serialize(ws, keyboardMappings);
                    ws.Close();
                }
                // The saved file is marked read-only below, so a file from a previous save must be
                // made writable before File.Delete can remove it.
                if (File.Exists(filename))
                {
                    File.SetAttributes(filename, FileAttributes.Normal);
                    File.Delete(filename);
                }
                File.Move(tempname, filename);
                File.SetAttributes(filename, FileAttributes.ReadOnly);
                File.Delete(tempname);

                MessageBox.Show("Configuration saved as " + filename, "Save done.", MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }

        /// <summary>
        /// Ignores the root and info rows, which have no DeviceInstance in Tag, and any device
        /// whose type is not Joystick. For a joystick it replaces the acquired device, resets
        /// calibration, loads the saved file if one exists and starts the capture thread if none
        /// runs yet.
        /// </summary>
        private void ui_usbKeyboardList_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (ui_usbKeyboardList.SelectedItem != null)
            {
                TreeViewItem item = ((TreeViewItem)ui_usbKeyboardList.SelectedItem);
                if (!(item.Tag is DeviceInstance))
                {
                    return;
                }
                DeviceInstance device = (DeviceInstance)item.Tag;

                if (device.DeviceType != DeviceType.Joystick)
                {
                    return;
                }

                lock (m_deviceLock)
                {
                    if (m_keyboardDevice != null)
                    {
                        m_keyboardDevice.Unacquire();
                    }
                    // Absolute axis mode makes X, Y and Z report positions rather than movement
                    // since the last poll, which the zero, min and max calibration relies on;
                    // non-exclusive background access keeps reading while the window lacks focus.
                    m_keyboardDevice = new Device(device.InstanceGuid);
                    m_keyboardDevice.Properties.AxisModeAbsolute = true;
                    m_keyboardDevice.SetCooperativeLevel(m_parent, CooperativeLevelFlags.NonExclusive | CooperativeLevelFlags.Background);
                    m_keyboardDevice.Acquire();
                    // Canvas geometry is read on the first selection, when layout has run and
                    // ActualWidth is set; later selections only move the circle back to that
                    // resting spot.
                    if (m_circleXCenter == -1)
                    {
                        m_canvasXMax = ui_canvas.ActualWidth;
                        m_canvasYMax = ui_canvas.ActualHeight;
                        m_circleXCenter = Canvas.GetLeft(ui_circle);
                        m_circleYCenter = Canvas.GetTop(ui_circle);
                        m_circleSizeCenter = ui_circle.Width;
                        m_circleSizeMax = m_circleSizeCenter + 50;
                        m_defaultButtonColor = ui_centerButton.Background;
                    }
                    else
                    {
                        Canvas.SetLeft(ui_circle, m_circleXCenter);
                        Canvas.SetTop(ui_circle, m_circleYCenter);
                    }

                    // Clearing positions and zeros with m_zeroed false makes the new device show
                    // as uncentered until a file or the center button sets the calibration.
                    m_currentX = 0;
                    m_currentY = 0;
                    m_currentZ = 0;
                    m_xZero = 0;
                    m_yZero = 0;
                    m_zZero = 0;
                    m_zeroed = false;

                    // With no saved file the list stays empty here, and the capture thread sizes
                    // it to the device's button count on its next poll.
                    m_keyboardConfiguratorDataHandler.KeyMappings.Clear();

                    try
                    {

                        string filedir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) ?? "";
                        string filename = Path.Combine(filedir, m_keyboardDevice.DeviceInformation.ProductName + "_Type" + m_keyboardDevice.DeviceInformation.DeviceSubType + ".xml");
                        if (File.Exists(filename))
                        {
                            var keySerializer = new XmlSerializer(typeof(KeyboardMappingData));
                            KeyboardMappingData keyboardMappings;
                            using (StreamReader ms = new StreamReader(filename))
                            {
                                keyboardMappings = (KeyboardMappingData)keySerializer.Deserialize(ms);
                            }
                            m_xZero = keyboardMappings.AxisXZeroValue;
                            m_yZero = keyboardMappings.AxisYZeroValue;
                            m_zZero = keyboardMappings.AxisZZeroValue;
                            m_xMin = keyboardMappings.AxisXMinValue;
                            m_yMin = keyboardMappings.AxisYMinValue;
                            m_zMin = keyboardMappings.AxisZMinValue;
                            m_xMax = keyboardMappings.AxisXMaxValue;
                            m_yMax = keyboardMappings.AxisYMaxValue;
                            m_zMax = keyboardMappings.AxisZMaxValue;
                            ui_deadzone.Text = keyboardMappings.DeadzoneX.ToString();
                            ui_centerButton.Background = m_defaultButtonColor;
                            m_zeroed = true;

                            // Duplicate keys in the file collapse to the last entry, and keys
                            // outside 0 to 127 are dropped because only that range gets rows.
                            keyboardMappings.ButtonMappingsIndexed = new Dictionary<int, KeyTypes>(keyboardMappings.ButtonMappings.Count);
                            foreach (KeyValuePairSerializable<int, KeyTypes> kv in keyboardMappings.ButtonMappings)
                            {
                                keyboardMappings.ButtonMappingsIndexed[kv.Key] = kv.Value;
                            }
                            // Fills exactly 128 rows; the capture thread later trims or extends
                            // them if the device reports a different button count, so a 12-button
                            // device ends up with keys 0 to 11.
                            for (int i = 0; i < 128; i++)
                            {
                                if (keyboardMappings.ButtonMappingsIndexed.ContainsKey(i))
                                {
                                    m_keyboardConfiguratorDataHandler.KeyMappings.Add(new KeyTypeMapping { MappingKey = i, MappingType = keyboardMappings.ButtonMappingsIndexed[i] });
                                }
                                else
                                {
                                    m_keyboardConfiguratorDataHandler.KeyMappings.Add(new KeyTypeMapping { MappingKey = i, MappingType = KeyTypes.None });
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                        /* Ignored as it is not too bad if the keyboard is not configured. */
                    }
                    // OK is enabled whether or not a file was found or parsed.
                    ui_ok.IsEnabled = true;
                }

                // One thread serves every later selection, since it reads m_keyboardDevice under
                // the lock on each pass.
                if (m_thread == null)
                {
                    m_thread = new Thread(CaptureThread);
                    m_thread.Start();
                }
            }
        }

        /// <summary>
        /// Polls the current device every 50 ms until m_stopThread is set. Axis changes go to
        /// UpdatePTZPosition, a button count that differs from the row count goes to
        /// UpdateRowCount, and the lowest-numbered held button goes to UpdateSelectedRow, each
        /// through Dispatcher.Invoke, which blocks this thread until the UI thread has run it.
        /// </summary>
        void CaptureThread()
        {
            try
            {
                while (!m_stopThread)
                {
                    Thread.Sleep(50);
                    try
                    {
                        JoystickState curState;
                        lock (m_deviceLock)
                        {
                            // Only the snapshot read is locked, so the device can be swapped
                            // between polls but not during one.
                            curState = m_keyboardDevice.CurrentJoystickState;
                        }
                        bool changed = false;
                        lock (m_positionLock)
                        {
                            // Compares and stores all three axes together under m_positionLock, so
                            // any reader holding the lock sees X, Y and Z from the same poll.
                            if (curState.X != m_currentX || curState.Y != m_currentY || curState.Z != m_currentZ)
                            {
                                m_currentX = curState.X;
                                m_currentY = curState.Y;
                                m_currentZ = curState.Z;
                                changed = true;
                            }
                        }

                        // The UI is updated only when some axis moved, not on every 50 ms pass.
                        if (changed)
                        {
                            NoParamDelegate del = UpdatePTZPosition;
                            Dispatcher.Invoke(del);
                        }

                        // GetButtons returns one byte per button, nonzero while that button is
                        // held.
                        byte[] pressed = curState.GetButtons();

                        if (pressed.Length != m_keyboardConfiguratorDataHandler.KeyMappings.Count)
                        {
                            Dispatcher.Invoke(new Action<int>(UpdateRowCount), pressed.Length);
                        }

                        // Stops at the first held button, so with buttons 3 and 7 down only row 3
                        // is selected.
                        for (int i = 0; i < pressed.Length; i++)
                        {
                            if (pressed[i] != 0)
                            {
                                Dispatcher.Invoke(new Action<int>(UpdateSelectedRow), i);
                                break;
                            }
                        }
                    }
                    catch (ThreadAbortException)
                    {
                        // Rethrown so an abort from Close reaches the outer catch and ends the
                        // loop instead of being swallowed by the general catch below.
                        throw;
                    }
                    catch (Exception)
                    {
                        /* Ignore as we don't want to crash due to any mis-reads. UI Exceptions should also be handled correctly however */
                    }
                }
            }
            catch (ThreadAbortException)
            {
                /* Allowed as we've tried to nicely end but had no success, so we ended it forcefully. */
            }
        }

        /// <summary>
        /// Setting KeyPressedChanged raises PropertyChanged for it even when the index has not
        /// changed.
        /// </summary>
        private void UpdateSelectedRow(int i)
        {
            m_keyboardConfiguratorDataHandler.KeyPressedChanged = i;
        }

        private void UpdateRowCount(int i)
        {
            // Resizes the list to the device's button count, keeping the rows (and mappings) it
            // already has.
            while (m_keyboardConfiguratorDataHandler.KeyMappings.Count > i)
            {
                m_keyboardConfiguratorDataHandler.KeyMappings.RemoveAt(m_keyboardConfiguratorDataHandler.KeyMappings.Count - 1);
            }
            // New rows use their index as key code and have no action; growing from 12 to 16 rows
            // adds keys 12, 13, 14 and 15.
            for (int c = m_keyboardConfiguratorDataHandler.KeyMappings.Count; c < i; c++)
            {
                m_keyboardConfiguratorDataHandler.KeyMappings.Add(new KeyTypeMapping { MappingKey = c, MappingType = KeyTypes.None });
            }
        }

        /// <summary>
        /// Runs on the UI thread. Shows the raw readings, then, if the device is zeroed and the
        /// dead zone text parses, moves and sizes the circle: an axis inside its dead zone keeps
        /// the resting value, and otherwise its reading is scaled against the range between zero
        /// and the min or max on that side. Dead zone text that is not an integer leaves the circle
        /// where it is.
        /// </summary>
        private void UpdatePTZPosition()
        {
            ui_ptzPosition.Content = string.Format("X={0}; Y={1}; Z={2}", m_currentX, m_currentY, m_currentZ);
            if (!m_zeroed)
            {
                ui_centerButton.Background = Brushes.Yellow;
                return;
            }
            try
            {
                int deadzone;
                if (!int.TryParse(ui_deadzone.Text, out deadzone))
                {
                    return;
                }

                bool inDeadzoneX = false, inDeadzoneY = false, inDeadzoneZ = false;

                // The bounds are exclusive: with zero 100 and dead zone 5, readings 96 to 104
                // count as resting, while a dead zone of 0 or less never matches.
                if (m_xZero - deadzone < m_currentX && m_currentX < m_xZero + deadzone)
                {
                    inDeadzoneX = true;
                }
                if (m_yZero - deadzone < m_currentY && m_currentY < m_yZero + deadzone)
                {
                    inDeadzoneY = true;
                }
                if (m_zZero - deadzone < m_currentZ && m_currentZ < m_zZero + deadzone)
                {
                    inDeadzoneZ = true;
                }

                // Starts from the resting geometry, so axes inside the dead zone keep it.
                double circleXCenter = m_circleXCenter;
                double circleYCenter = m_circleYCenter;
                double circleSize = m_circleSizeCenter;
                lock (m_positionLock)
                {
                    // Min and max are widened before scaling, which keeps the reading between min
                    // and zero, or between zero and max, and keeps the divisor above zero in both
                    // branches.
                    if (!inDeadzoneZ)
                    {
                        /* Adjust Max & Min of control */
                        if (m_currentZ < m_zMin)
                        {
                            m_zMin = m_currentZ;
                        }
                        if (m_currentZ > m_zMax)
                        {
                            m_zMax = m_currentZ;
                        }
                        // Below zero the diameter shrinks linearly toward 0, so min 0, zero 50 and
                        // reading 25 give half the resting width; above zero it grows toward the
                        // maximum, so zero 50, max 100 and reading 75 give the resting width plus
                        // 25.
                        if (m_currentZ < m_zZero)
                        {
                            double zv = m_currentZ - m_zMin;
                            zv /= (m_zZero - m_zMin);
                            circleSize = (m_circleSizeCenter) * zv;
                        }
                        else if (m_currentZ > m_zZero)
                        {
                            double zv = m_currentZ - m_zZero;
                            zv /= (m_zMax - m_zZero);
                            circleSize = (m_circleSizeMax - m_circleSizeCenter) * zv;
                            circleSize += m_circleSizeCenter;
                        }

                        // A resized circle is re-centered on the canvas, so a canvas 300 wide and
                        // a size of 100 give a left of 100; the X and Y steps below may then
                        // override these positions.
                        if (circleSize != m_circleSizeCenter)
                        {
                            circleXCenter = (m_canvasXMax - circleSize) / 2;
                            circleYCenter = (m_canvasYMax - circleSize) / 2;
                        }
                    }
                    if (!inDeadzoneX)
                    {
                        /* Adjust Max & Min of control */
                        if (m_currentX < m_xMin)
                        {
                            m_xMin = m_currentX;
                        }
                        if (m_currentX > m_xMax)
                        {
                            m_xMax = m_currentX;
                        }
                        // Below zero the left edge moves linearly from the resting spot toward 0,
                        // so min 0, zero 100 and reading 50 put it at half the resting left. Above
                        // zero it moves toward the canvas width by the same fraction and is then
                        // shifted left by the current diameter.
                        if (m_currentX < m_xZero)
                        {
                            double xv = m_currentX - m_xMin;
                            xv /= (m_xZero - m_xMin);
                            circleXCenter = (m_circleXCenter) * xv;
                        }
                        else if (m_currentX > m_xZero)
                        {
                            double xv = m_currentX - m_xZero;
                            xv /= (m_xMax - m_xZero);
                            circleXCenter = (m_canvasXMax - m_circleXCenter) * xv;
                            circleXCenter += m_circleXCenter;
                            circleXCenter -= circleSize;
                        }
                    }
                    if (!inDeadzoneY)
                    {
                        /* Adjust Max & Min of control */
                        if (m_currentY < m_yMin)
                        {
                            m_yMin = m_currentY;
                        }
                        if (m_currentY > m_yMax)
                        {
                            m_yMax = m_currentY;
                        }
                        // Same scaling as X, on the vertical axis and against the canvas height.
                        if (m_currentY < m_yZero)
                        {
                            double xv = m_currentY - m_yMin;
                            xv /= (m_yZero - m_yMin);
                            circleYCenter = (m_circleYCenter) * xv;
                        }
                        else if (m_currentY > m_yZero)
                        {
                            double yv = m_currentY - m_yZero;
                            yv /= (m_yMax - m_yZero);
                            circleYCenter = (m_canvasYMax - m_circleYCenter) * yv;
                            circleYCenter += m_circleYCenter;
                            circleYCenter -= circleSize;
                        }
                    }

                }
                Canvas.SetLeft(ui_circle, circleXCenter);
                Canvas.SetTop(ui_circle, circleYCenter);
                // Width and height are set together, so the circle stays round while it is
                // resized.
                ui_circle.Width = ui_circle.Height = circleSize;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Brings the selected row into view, so a row far down the 128-row list becomes visible.
        /// </summary>
        private void ui_keyMappingList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (ui_keyMappingList.SelectedIndex >= 0)
            {
                ui_keyMappingList.ScrollIntoView(ui_keyMappingList.Items[ui_keyMappingList.SelectedIndex]);
            }
        }

        /// <summary>
        /// Takes the current reading as the rest point for all three axes and collapses min and max
        /// onto it, so the ranges grow again from there as the stick moves. It also resets the
        /// circle and marks the device zeroed, which lets UpdatePTZPosition start scaling.
        /// </summary>
        private void CenterButton_Click(object sender, RoutedEventArgs e)
        {
            lock (m_positionLock)
            {
                m_xZero = m_currentX;
                m_yZero = m_currentY;
                m_zZero = m_currentZ;
                m_xMax = m_currentX;
                m_yMax = m_currentY;
                m_zMax = m_currentZ;
                m_xMin = m_currentX;
                m_yMin = m_currentY;
                m_zMin = m_currentZ;
                Canvas.SetLeft(ui_circle, m_circleXCenter);
                Canvas.SetTop(ui_circle, m_circleYCenter);
                ui_circle.Width = ui_circle.Height = m_circleSizeCenter;
                ui_centerButton.Background = m_defaultButtonColor;
                m_zeroed = true;
            }
        }
    }
}
