using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Tools;
using Syravex.VideoSolutions.Collections;
using Syravex.VideoSolutions.ControlCenter.Workspaces;

namespace Syravex.VideoSolutions.ControlCenter.UI.Controls
{
    /// <summary>
    /// A value of a <see cref="PropertyBag"/> shown by a control: when the control has a bag and
    /// the name of one of its values, it shows that value and writes the user's value back.
    /// </summary>
    internal static class PropertyBinding
    {
        public static bool IsBound(PropertyBag bag, string name)
        {
            return bag != null && !string.IsNullOrEmpty(name);
        }

        public static object Read(PropertyBag bag, string name)
        {
            return IsBound(bag, name) ? bag[name] : null;
        }

        public static void Write(PropertyBag bag, string name, object value)
        {
            if (IsBound(bag, name) && !Equals(bag[name], value))
            {
                bag[name] = value;
            }
        }
    }

    /// <summary>
    /// A text box that checks what is typed: it may refuse an empty value, keep to digits, a
    /// decimal number, a date, an IP address, a DNS name or either, or a regular expression, and
    /// it marks itself in error when its text does not fit (<see cref="IsValid"/>).
    /// </summary>
    public class ControlCenterTextBox : TextBox, ISupportInitialize
    {
        private static readonly ErrorProvider s_errors = new ErrorProvider { BlinkStyle = ErrorBlinkStyle.NeverBlink };
        private static readonly Regex s_dns = new Regex(@"^(?=.{1,253}$)([A-Za-z0-9]([A-Za-z0-9-]{0,61}[A-Za-z0-9])?)(\.[A-Za-z0-9]([A-Za-z0-9-]{0,61}[A-Za-z0-9])?)*$");
        private PropertyBag m_bag;
        private string m_propertyName = string.Empty;

        /// <summary>An empty text box that allows any value.</summary>
        public ControlCenterTextBox()
        {
            AllowEmptyValue = true;
            ShowTipOnFailedValidation = true;
        }

        /// <summary>The help topic of the field.</summary>
        public string HelpID { get; set; }
        /// <summary>Whether an empty text is valid.</summary>
        [DefaultValue(true)]
        public bool AllowEmptyValue { get; set; }
        /// <summary>Digits only.</summary>
        public bool DigitOnly { get; set; }
        /// <summary>A decimal number only.</summary>
        public bool DecimalOnly { get; set; }
        /// <summary>A date only.</summary>
        public bool DateOnly { get; set; }
        /// <summary>An IPv4 address only.</summary>
        public bool IPAddrOnly { get; set; }
        /// <summary>A DNS name only.</summary>
        public bool DnsOnly { get; set; }
        /// <summary>An IPv4 address or a DNS name.</summary>
        public bool IpOrDns { get; set; }
        /// <summary>A regular expression the text must match (none when empty).</summary>
        public string RegularExpression { get; set; }
        /// <summary>The culture numbers and dates are read in (the current one when null).</summary>
        public CultureInfo Culture { get; set; }
        /// <summary>Read numbers and dates in the current culture whatever <see cref="Culture"/> is.</summary>
        public bool UseLocaleDefault { get; set; }
        /// <summary>Show why the text is not valid when the field is left.</summary>
        [DefaultValue(true)]
        public bool ShowTipOnFailedValidation { get; set; }
        /// <summary>The tool tip shown when the text is longer than the field.</summary>
        public string OverflowIndicatorToolTipText { get; set; }

        /// <summary>The bag whose value <see cref="PropertyName"/> the field shows.</summary>
        public PropertyBag PropertyBag
        {
            get { return m_bag; }
            set { m_bag = value; ShowBoundValue(); }
        }

        /// <summary>The name of the value of <see cref="PropertyBag"/> the field shows.</summary>
        public string PropertyName
        {
            get { return m_propertyName; }
            set { m_propertyName = value ?? string.Empty; ShowBoundValue(); }
        }

        private void ShowBoundValue()
        {
            object value = PropertyBinding.Read(m_bag, m_propertyName);
            if (value != null)
            {
                Text = Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }

        private CultureInfo ReadCulture
        {
            get { return UseLocaleDefault || Culture == null ? CultureInfo.CurrentCulture : Culture; }
        }

        /// <summary>Whether the text fits the field's rules.</summary>
        public bool IsValid
        {
            get { return Check(Text) == null; }
        }

        /// <summary>Why <paramref name="text"/> does not fit the rules; null when it does.</summary>
        private string Check(string text)
        {
            if (text.Length == 0)
            {
                return AllowEmptyValue ? null : AssemblyStrings.Warning.YouNeedToEnterAValue;
            }
            double number;
            DateTime date;
            IPAddress address;
            bool isAddress = Regex.IsMatch(text, @"^\d{1,3}(\.\d{1,3}){3}$") && IPAddress.TryParse(text, out address);
            if ((DigitOnly && !Regex.IsMatch(text, "^[0-9]+$"))
                || (DecimalOnly && !double.TryParse(text, NumberStyles.Float, ReadCulture, out number))
                || (DateOnly && !DateTime.TryParse(text, ReadCulture, DateTimeStyles.None, out date))
                || (IPAddrOnly && !isAddress)
                || (DnsOnly && !s_dns.IsMatch(text))
                || (IpOrDns && !isAddress && !s_dns.IsMatch(text))
                || (!string.IsNullOrEmpty(RegularExpression) && !Regex.IsMatch(text, RegularExpression)))
            {
                return AssemblyStrings.Error.InvalidValueInField.Format(Text);
            }
            return null;
        }

        /// <summary>Marks the field in error with <paramref name="message"/>.</summary>
        public void SetError(string message)
        {
            s_errors.SetError(this, message);
        }

        /// <summary>Clears the field's error mark.</summary>
        public void RemoveError()
        {
            s_errors.SetError(this, string.Empty);
        }

        /// <summary>Enables or disables the field; a disabled field has no error mark.</summary>
        public void DoSetEnable(bool enable)
        {
            Enabled = enable;
            if (!enable)
            {
                RemoveError();
            }
        }

        /// <summary>Keeps a digits-only field to digits.</summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (DigitOnly && !char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
            base.OnKeyPress(e);
        }

        /// <summary>Marks (or clears) the error when the field is left, and writes its value to the bag.</summary>
        protected override void OnValidating(CancelEventArgs e)
        {
            string error = Check(Text);
            if (error != null && ShowTipOnFailedValidation && Enabled)
            {
                SetError(error);
            }
            else
            {
                RemoveError();
                PropertyBinding.Write(m_bag, m_propertyName, Text);
            }
            base.OnValidating(e);
        }

        /// <summary>Shows the overflow tool tip when the text does not fit.</summary>
        protected override void OnTextChanged(EventArgs e)
        {
            if (!string.IsNullOrEmpty(OverflowIndicatorToolTipText) && TextRenderer.MeasureText(Text, Font).Width > ClientSize.Width)
            {
                s_errors.SetError(this, OverflowIndicatorToolTipText);
            }
            base.OnTextChanged(e);
        }

        void ISupportInitialize.BeginInit() { SuspendLayout(); }
        void ISupportInitialize.EndInit() { ResumeLayout(false); }
    }

    /// <summary>A check box whose state can be written to a <see cref="PropertyBag"/> as a number or a text.</summary>
    public class ControlCenterCheckBox : CheckBox, ISupportInitialize
    {
        private PropertyBag m_bag;
        private string m_propertyName = string.Empty;

        /// <summary>A check box with the usual values (1/0/-1, "true"/"false"/"").</summary>
        public ControlCenterCheckBox()
        {
            CheckedInt = 1;
            UncheckedInt = 0;
            IndeterminateInt = -1;
            CheckedString = bool.TrueString;
            UncheckedString = bool.FalseString;
            IndeterminateString = string.Empty;
        }

        /// <summary>The help topic of the field.</summary>
        public string HelpID { get; set; }
        /// <summary>Whether the box is checked.</summary>
        public bool BoolValue
        {
            get { return Checked; }
            set { Checked = value; }
        }
        /// <summary>The number written for the checked state.</summary>
        public int CheckedInt { get; set; }
        /// <summary>The number written for the unchecked state.</summary>
        public int UncheckedInt { get; set; }
        /// <summary>The number written for the indeterminate state.</summary>
        public int IndeterminateInt { get; set; }
        /// <summary>The text written for the checked state.</summary>
        public string CheckedString { get; set; }
        /// <summary>The text written for the unchecked state.</summary>
        public string UncheckedString { get; set; }
        /// <summary>The text written for the indeterminate state.</summary>
        public string IndeterminateString { get; set; }
        /// <summary>Size the height to the text.</summary>
        public bool AutoHeight { get { return AutoSize; } set { AutoSize = value; } }
        /// <summary>Wrap the text (kept).</summary>
        public bool WrapText { get; set; }
        /// <summary>Draw a focus frame (kept).</summary>
        public bool DrawFocusRectangle { get; set; }
        /// <summary>Draw with the system theme.</summary>
        public bool ThemesEnabled { get { return FlatStyle == FlatStyle.System; } set { FlatStyle = value ? FlatStyle.System : FlatStyle.Standard; } }
        /// <summary>Border colour of the box (kept).</summary>
        public Color BorderColor { get; set; }
        /// <summary>Border colour under the mouse (kept).</summary>
        public Color HotBorderColor { get; set; }
        /// <summary>Gradient of the box, start (kept).</summary>
        public Color GradientStart { get; set; }
        /// <summary>Gradient of the box, end (kept).</summary>
        public Color GradientEnd { get; set; }
        /// <summary>Shadow colour (kept).</summary>
        public Color ShadowColor { get; set; }
        /// <summary>Shadow offset (kept).</summary>
        public Point ShadowOffset { get; set; }
        /// <summary>Size of the check image (kept).</summary>
        public Size ImageCheckBoxSize { get; set; }
        /// <summary>Stretch the check image (kept).</summary>
        public bool StretchImage { get; set; }

        /// <summary>The bag whose value <see cref="PropertyName"/> the box shows.</summary>
        public PropertyBag PropertyBag
        {
            get { return m_bag; }
            set { m_bag = value; ShowBoundValue(); }
        }

        /// <summary>The name of the value of <see cref="PropertyBag"/> the box shows.</summary>
        public string PropertyName
        {
            get { return m_propertyName; }
            set { m_propertyName = value ?? string.Empty; ShowBoundValue(); }
        }

        private void ShowBoundValue()
        {
            object value = PropertyBinding.Read(m_bag, m_propertyName);
            if (value == null)
            {
                return;
            }
            string text = Convert.ToString(value, CultureInfo.InvariantCulture);
            if (value is bool)
            {
                CheckState = (bool)value ? CheckState.Checked : CheckState.Unchecked;
            }
            else if (text == CheckedString || text == CheckedInt.ToString(CultureInfo.InvariantCulture))
            {
                CheckState = CheckState.Checked;
            }
            else if (text == UncheckedString || text == UncheckedInt.ToString(CultureInfo.InvariantCulture))
            {
                CheckState = CheckState.Unchecked;
            }
            else
            {
                CheckState = CheckState.Indeterminate;
            }
        }

        /// <summary>Writes the state to the bag, as the kind of value it holds.</summary>
        protected override void OnCheckStateChanged(EventArgs e)
        {
            object current = PropertyBinding.Read(m_bag, m_propertyName);
            if (current is bool)
            {
                PropertyBinding.Write(m_bag, m_propertyName, Checked);
            }
            else if (current is string)
            {
                PropertyBinding.Write(m_bag, m_propertyName, CheckState == CheckState.Checked ? CheckedString : CheckState == CheckState.Unchecked ? UncheckedString : IndeterminateString);
            }
            else if (current != null)
            {
                PropertyBinding.Write(m_bag, m_propertyName, CheckState == CheckState.Checked ? CheckedInt : CheckState == CheckState.Unchecked ? UncheckedInt : IndeterminateInt);
            }
            base.OnCheckStateChanged(e);
        }

        void ISupportInitialize.BeginInit() { SuspendLayout(); }
        void ISupportInitialize.EndInit() { ResumeLayout(false); }
    }

    /// <summary>
    /// A combo box whose items can carry values (<see cref="Values"/>: text to value) and whose
    /// texts can be shown translated (<see cref="Translations"/>: text to what is shown).
    /// </summary>
    public class ControlCenterComboBox : ComboBox, ISupportInitialize
    {
        private readonly ValueCollection m_values;
        private PropertyBag m_bag;
        private string m_propertyName = string.Empty;

        /// <summary>An empty combo box.</summary>
        public ControlCenterComboBox()
        {
            m_values = new ValueCollection(this);
        }

        /// <summary>The help topic of the field.</summary>
        public string HelpID { get; set; }
        /// <summary>Draw without the theme's background (kept).</summary>
        public bool IgnoreThemeBackground { get; set; }
        /// <summary>When true, opening the list raises no DropDown event.</summary>
        public bool SuppressDropDownEvent { get; set; }
        /// <summary>Colour scheme (kept).</summary>
        public VisualStyle Style { get; set; }
        /// <summary>What is shown for a text of the list (none when null).</summary>
        public Dictionary<string, string> Translations { get; set; }
        /// <summary>The value of each text of the list.</summary>
        public ValueCollection Values
        {
            get { return m_values; }
        }

        /// <summary>Whether the user may type in the field (false: read only).</summary>
        public bool ReadOnly
        {
            get { return DropDownStyle == ComboBoxStyle.DropDownList; }
            set { DropDownStyle = value ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown; }
        }

        /// <summary>The bag whose value <see cref="PropertyName"/> the field shows.</summary>
        public PropertyBag PropertyBag
        {
            get { return m_bag; }
            set { m_bag = value; ShowBoundValue(); }
        }

        /// <summary>The name of the value of <see cref="PropertyBag"/> the field shows.</summary>
        public string PropertyName
        {
            get { return m_propertyName; }
            set { m_propertyName = value ?? string.Empty; ShowBoundValue(); }
        }

        private void ShowBoundValue()
        {
            object value = PropertyBinding.Read(m_bag, m_propertyName);
            if (value != null)
            {
                string text = m_values.TextOf(value) ?? Convert.ToString(value, CultureInfo.InvariantCulture);
                SelectedItem = Shown(text);
                if (SelectedIndex < 0 && DropDownStyle != ComboBoxStyle.DropDownList)
                {
                    Text = text;
                }
            }
        }

        /// <summary>What is shown for <paramref name="text"/>.</summary>
        internal string Shown(string text)
        {
            string shown;
            return Translations != null && text != null && Translations.TryGetValue(text, out shown) ? shown : text;
        }

        /// <summary>The text of the list that is shown as <paramref name="shown"/>.</summary>
        internal string Untranslated(string shown)
        {
            if (Translations != null)
            {
                foreach (KeyValuePair<string, string> pair in Translations)
                {
                    if (pair.Value == shown)
                    {
                        return pair.Key;
                    }
                }
            }
            return shown;
        }

        /// <summary>Raises DropDown unless suppressed.</summary>
        protected override void OnDropDown(EventArgs e)
        {
            if (!SuppressDropDownEvent)
            {
                base.OnDropDown(e);
            }
        }

        /// <summary>Writes the chosen value to the bag.</summary>
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            if (PropertyBinding.IsBound(m_bag, m_propertyName) && SelectedItem != null)
            {
                string text = Untranslated(SelectedItem.ToString());
                PropertyBinding.Write(m_bag, m_propertyName, m_values.Contains(text) ? m_values[text] : text);
            }
            base.OnSelectedIndexChanged(e);
        }

        void ISupportInitialize.BeginInit() { SuspendLayout(); }
        void ISupportInitialize.EndInit() { ResumeLayout(false); }

        /// <summary>The values of the texts of a <see cref="ControlCenterComboBox"/>.</summary>
        public class ValueCollection
        {
            private readonly ControlCenterComboBox m_owner;
            private readonly Dictionary<string, object> m_values = new Dictionary<string, object>();

            internal ValueCollection(ControlCenterComboBox owner)
            {
                m_owner = owner;
            }

            /// <summary>The number of texts with a value.</summary>
            public int Count
            {
                get { return m_values.Count; }
            }

            /// <summary>The value of <paramref name="text"/> (the text of the list or what is shown for it).</summary>
            public object this[string text]
            {
                get
                {
                    object value;
                    if (m_values.TryGetValue(text, out value) || m_values.TryGetValue(m_owner.Untranslated(text), out value))
                    {
                        return value;
                    }
                    throw new KeyNotFoundException("The list has no value for '" + text + "'.");
                }
            }

            /// <summary>Gives <paramref name="text"/> its value.</summary>
            public void Add(string text, object value)
            {
                m_values[text] = value;
            }

            /// <summary>True when <paramref name="text"/> has a value.</summary>
            public bool Contains(string text)
            {
                return m_values.ContainsKey(text) || m_values.ContainsKey(m_owner.Untranslated(text));
            }

            /// <summary>Forgets every value.</summary>
            public void Clear()
            {
                m_values.Clear();
            }

            internal string TextOf(object value)
            {
                foreach (KeyValuePair<string, object> pair in m_values)
                {
                    if (Equals(pair.Value, value))
                    {
                        return pair.Key;
                    }
                }
                return null;
            }
        }
    }

    /// <summary>
    /// A combo box whose items are ticked: choosing an item in the list adds it to the text, or
    /// takes it out when it is there; the text lists the ticked items joined by
    /// <see cref="ValueSeparator"/>.
    /// </summary>
    public class ControlCenterCheckedComboBox : ComboBox
    {
        /// <summary>A combo box with ", " between the ticked items.</summary>
        public ControlCenterCheckedComboBox()
        {
            ValueSeparator = ", ";
            CheckOnClick = true;
        }

        /// <summary>What joins the ticked items in the text.</summary>
        public string ValueSeparator { get; set; }
        /// <summary>Tick an item with one click (kept).</summary>
        public bool CheckOnClick { get; set; }
        /// <summary>Sort the items as numbers (kept).</summary>
        public bool NumericSorting { get; set; }

        /// <summary>The items ticked (their texts, in the text's order).</summary>
        public List<string> CheckedTexts
        {
            get
            {
                List<string> texts = new List<string>();
                foreach (string part in Text.Split(new[] { ValueSeparator.Trim().Length > 0 ? ValueSeparator.Trim() : ValueSeparator }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (part.Trim().Length > 0)
                    {
                        texts.Add(part.Trim());
                    }
                }
                return texts;
            }
        }

        /// <summary>Ticks or unticks the chosen item.</summary>
        protected override void OnSelectionChangeCommitted(EventArgs e)
        {
            if (SelectedItem != null)
            {
                string item = GetItemText(SelectedItem);
                List<string> texts = CheckedTexts;
                if (!texts.Remove(item))
                {
                    texts.Add(item);
                }
                string text = string.Join(ValueSeparator, texts.ToArray());
                BeginInvoke((MethodInvoker)delegate { SelectedIndex = -1; Text = text; });
            }
            base.OnSelectionChangeCommitted(e);
        }
    }

    /// <summary>A numeric field whose value can be shown from and written to a <see cref="PropertyBag"/>.</summary>
    public class ControlCenterNumericUpDown : NumericUpDown
    {
        private PropertyBag m_bag;
        private string m_propertyName = string.Empty;

        /// <summary>The help topic of the field.</summary>
        public string HelpID { get; set; }
        /// <summary>Border colour (kept).</summary>
        public Color BorderColor { get; set; }

        /// <summary>The bag whose value <see cref="PropertyName"/> the field shows.</summary>
        public PropertyBag PropertyBag
        {
            get { return m_bag; }
            set { m_bag = value; ShowBoundValue(); }
        }

        /// <summary>The name of the value of <see cref="PropertyBag"/> the field shows.</summary>
        public string PropertyName
        {
            get { return m_propertyName; }
            set { m_propertyName = value ?? string.Empty; ShowBoundValue(); }
        }

        private void ShowBoundValue()
        {
            object value = PropertyBinding.Read(m_bag, m_propertyName);
            if (value != null)
            {
                decimal number = Convert.ToDecimal(value, CultureInfo.InvariantCulture);
                Value = Math.Max(Minimum, Math.Min(Maximum, number));
            }
        }

        /// <summary>Writes the value to the bag, as the kind of number it holds.</summary>
        protected override void OnValueChanged(EventArgs e)
        {
            object current = PropertyBinding.Read(m_bag, m_propertyName);
            if (current != null)
            {
                PropertyBinding.Write(m_bag, m_propertyName, Convert.ChangeType(Value, current.GetType(), CultureInfo.InvariantCulture));
            }
            base.OnValueChanged(e);
        }
    }

    /// <summary>A radio button whose text colour and image follow its state.</summary>
    public class ControlCenterRadioButton : RadioButton
    {
        /// <summary>The help topic of the button.</summary>
        public string HelpID { get; set; }
        /// <summary>Text colour when checked (none: the fore colour).</summary>
        public Color CheckedForeColor { get; set; }
        /// <summary>Text colour when not checked (none: the fore colour).</summary>
        public Color UncheckedForeColor { get; set; }
        /// <summary>Image when checked.</summary>
        public Image CheckedImage { get; set; }
        /// <summary>Image when not checked.</summary>
        public Image UncheckedImage { get; set; }

        /// <summary>Applies the state's colour and image.</summary>
        protected override void OnCheckedChanged(EventArgs e)
        {
            Color color = Checked ? CheckedForeColor : UncheckedForeColor;
            if (!color.IsEmpty)
            {
                ForeColor = color;
            }
            Image image = Checked ? CheckedImage : UncheckedImage;
            if (image != null)
            {
                Image = image;
            }
            base.OnCheckedChanged(e);
        }
    }

    /// <summary>A button of the control center.</summary>
    public class ControlCenterButton : ButtonAdv
    {
        /// <summary>The help topic of the button.</summary>
        public string HelpID { get; set; }
    }

    /// <summary>A date and time picker of the control center.</summary>
    public class ControlCenterDateTimePicker : DateTimePickerAdv
    {
    }

    /// <summary>A label of the control center.</summary>
    public class ControlCenterLabel : Label
    {
        /// <summary>A transparent label.</summary>
        public ControlCenterLabel()
        {
            BackColor = Color.Transparent;
        }
    }

    /// <summary>A label that shows a message (the control center's message panels).</summary>
    public class ControlCenterGenericLabel : Label
    {
        /// <summary>A transparent label with wrapped text.</summary>
        public ControlCenterGenericLabel()
        {
            BackColor = Color.Transparent;
            AutoSize = false;
        }
    }

    /// <summary>
    /// An IPv4 address typed in four boxes; each box keeps to its range
    /// (<see cref="MinMaxValues"/>: X the least, Y the most) and reports its changes.
    /// </summary>
    public class IpAddressControl : UserControl
    {
        private readonly TextBox[] m_boxes = new TextBox[4];

        /// <summary>Handles a change of one box: its index and value (-1 when empty).</summary>
        public delegate void IpAddressChangedEventHandler(int textBoxId, int textBoxValue);

        /// <summary>Raised when a box changes.</summary>
        public event IpAddressChangedEventHandler IpAddressChangedEvent;

        /// <summary>Four empty boxes, each from 0 to 255.</summary>
        public IpAddressControl()
        {
            MinMaxValues = new Point[4];
            FlowLayoutPanel flow = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false, Margin = Padding.Empty };
            for (int i = 0; i < 4; i++)
            {
                MinMaxValues[i] = new Point(0, 255);
                int index = i;
                TextBox box = new TextBox { Width = 34, MaxLength = 3, TextAlign = HorizontalAlignment.Center, Margin = new Padding(0, 0, 2, 0) };
                box.KeyPress += (s, e) => { if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar)) e.Handled = true; };
                box.TextChanged += (s, e) => OnBoxChanged(index);
                m_boxes[i] = box;
                flow.Controls.Add(box);
                if (i < 3)
                {
                    flow.Controls.Add(new Label { Text = ".", AutoSize = true, Margin = new Padding(0, 4, 2, 0) });
                }
            }
            Controls.Add(flow);
            Height = 22;
            AllowEmpty = true;
        }

        /// <summary>The range of each box (X the least, Y the most).</summary>
        public Point[] MinMaxValues { get; private set; }
        /// <summary>Whether empty boxes are allowed.</summary>
        public bool AllowEmpty { get; set; }
        /// <summary>A regular expression the whole address must match (none when empty).</summary>
        public string RegularExpression { get; set; }

        private void OnBoxChanged(int index)
        {
            IpAddressChangedEventHandler handler = IpAddressChangedEvent;
            if (handler != null)
            {
                handler(index, GetTextBoxValue(index));
            }
        }

        /// <summary>The value of box <paramref name="index"/>; -1 when it is empty or out of its range.</summary>
        public int GetTextBoxValue(int index)
        {
            int value;
            if (!int.TryParse(m_boxes[index].Text, out value) || value < MinMaxValues[index].X || value > MinMaxValues[index].Y)
            {
                return -1;
            }
            return value;
        }

        /// <summary>Fills the boxes from an address ("a.b.c.d"); other text empties them.</summary>
        public void FillIpAddressTextBoxes(string address)
        {
            string[] parts = (address ?? string.Empty).Split('.');
            for (int i = 0; i < 4; i++)
            {
                m_boxes[i].Text = parts.Length == 4 ? parts[i].Trim() : string.Empty;
            }
        }

        /// <summary>Enables or disables the boxes.</summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
            foreach (TextBox box in m_boxes)
            {
                box.Enabled = Enabled;
            }
            base.OnEnabledChanged(e);
        }

        /// <summary>The address typed ("a.b.c.d").</summary>
        public override string ToString()
        {
            return string.Join(".", Array.ConvertAll(m_boxes, b => b.Text.Trim()));
        }
    }

    /// <summary>A latitude or a longitude typed in decimal degrees.</summary>
    public class GpsPositionTextBox : TextBox
    {
        /// <summary>Which coordinate the field holds.</summary>
        public enum PositionType
        {
            /// <summary>A latitude (-90 to 90).</summary>
            Latitude,
            /// <summary>A longitude (-180 to 180).</summary>
            Longitude,
        }

        /// <summary>The coordinate the field holds.</summary>
        public PositionType Type { get; set; }

        private double Read()
        {
            double value;
            double limit = Type == PositionType.Latitude ? 90 : 180;
            if (double.TryParse(Text.Trim(), NumberStyles.Float, CultureInfo.CurrentCulture, out value)
                || double.TryParse(Text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                return Math.Abs(value) <= limit ? value : double.NaN;
            }
            return double.NaN;
        }

        /// <summary>Whether the text is a coordinate in range.</summary>
        public bool Valid
        {
            get { return !double.IsNaN(Read()); }
        }

        /// <summary>The latitude typed (NaN when the field holds no valid latitude).</summary>
        public double Latitude
        {
            get { return Type == PositionType.Latitude ? Read() : double.NaN; }
            set { if (Type == PositionType.Latitude) Show(value); }
        }

        /// <summary>The longitude typed (NaN when the field holds no valid longitude).</summary>
        public double Longitude
        {
            get { return Type == PositionType.Longitude ? Read() : double.NaN; }
            set { if (Type == PositionType.Longitude) Show(value); }
        }

        private void Show(double value)
        {
            Text = double.IsNaN(value) ? string.Empty : value.ToString(CultureInfo.CurrentCulture);
        }
    }

    /// <summary>
    /// A drop-down list of names chosen from (<see cref="ListBox"/> is the list itself: its
    /// selected item is the name chosen).
    /// </summary>
    public abstract class NameListComboBox : ControlCenterComboBox
    {
        /// <summary>The list of names (this combo box: its SelectedItem is the name chosen).</summary>
        public ComboBox ListBox
        {
            get { return this; }
        }

        /// <summary>The names offered.</summary>
        protected abstract IEnumerable<string> Names();

        /// <summary>Fills the list with the names (once).</summary>
        public void Populate()
        {
            if (Items.Count > 0)
            {
                return;
            }
            BeginUpdate();
            foreach (string name in Names())
            {
                Items.Add(name);
            }
            EndUpdate();
        }

        /// <summary>Chooses <paramref name="name"/> (compared without case); an unknown name chooses none.</summary>
        protected void Choose(string name)
        {
            SelectedIndex = -1;
            if (string.IsNullOrEmpty(name))
            {
                return;
            }
            for (int i = 0; i < Items.Count; i++)
            {
                if (string.Equals((string)Items[i], name.Trim(), StringComparison.OrdinalIgnoreCase))
                {
                    SelectedIndex = i;
                    return;
                }
            }
        }
    }

    /// <summary>The countries (their English names, from the system's regions) to choose from.</summary>
    public class CountryComboBox : NameListComboBox
    {
        /// <summary>The countries known.</summary>
        protected override IEnumerable<string> Names()
        {
            SortedSet<string> names = new SortedSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (Syravex.VideoSolutions.ControlCenter.Shared.Country country in Syravex.VideoSolutions.ControlCenter.Shared.CountryEnumerator.GetCountries().Values)
            {
                names.Add(country.Name);
            }
            return names;
        }

        /// <summary>Chooses the country <paramref name="country"/>.</summary>
        public void SetSelectedCountry(string country)
        {
            Choose(country);
        }
    }

    /// <summary>The time zones of the system to choose from (by their identifiers).</summary>
    public class TimezoneComboBox : NameListComboBox
    {
        /// <summary>The time zones known.</summary>
        protected override IEnumerable<string> Names()
        {
            List<string> names = new List<string>();
            foreach (TimeZoneInfo zone in TimeZoneInfo.GetSystemTimeZones())
            {
                names.Add(zone.Id);
            }
            return names;
        }

        /// <summary>Chooses the time zone <paramref name="timezone"/>.</summary>
        public void SetSelectedTimezone(string timezone)
        {
            Choose(timezone);
        }
    }
}
