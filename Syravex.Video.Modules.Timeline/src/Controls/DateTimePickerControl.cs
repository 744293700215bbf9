/*
 * A WPF date-time picker whose template supplies a check box, a read-only text box and a text
 * block, with a calendar popup built in code. The nullable Value is a two-way dependency property;
 * clearing the check box makes Value read as null, and InternalValue turns that into
 * DateTime.MinValue. A BlockManager built from the current format string renders the text, and
 * key, wheel, focus and selection events on the text box are forwarded to it. OnApplyTemplate must
 * run before the handlers can work, since Initialize finds the parts, wires the events and does
 * the first render.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Syravex.Video.Modules.Timeline.Controls
{
  /// <summary>
  /// Names Value as the property that designers bind to by default.
  /// </summary>
  [System.ComponentModel.DefaultBindingProperty("Value")]
  public class DateTimePickerControl : Control
  {
    /// <summary>
    /// Nothing in this class reads this property, so it takes effect only through bindings in the
    /// control template.
    /// </summary>
    public static readonly DependencyProperty CheckBoxVisabilityProperty =
      DependencyProperty.Register(
       "CheckBoxVisability",
       typeof(Visibility),
       typeof(DateTimePickerControl),
       new PropertyMetadata(Visibility.Visible));

    public static readonly DependencyProperty DropDownVisabilityProperty =
      DependencyProperty.Register(
       "DropDownVisability",
       typeof(Visibility),
       typeof(DateTimePickerControl),
       new PropertyMetadata(Visibility.Visible));

    /// <summary>
    /// Defaults to true, so a new picker reports its stored Value; when false, the Value getter
    /// yields null and the text box is disabled.
    /// </summary>
    public static readonly DependencyProperty CheckedProperty =
       DependencyProperty.Register(
       "Checked",
       typeof(bool),
       typeof(DateTimePickerControl),
       new PropertyMetadata(true));

    /// <summary>
    /// A change rebuilds the BlockManager, but FormatString reads CustomFormat only when Format is
    /// Custom.
    /// </summary>
    public static readonly DependencyProperty CustomFormatProperty =
      DependencyProperty.Register(
      "CustomFormat",
      typeof(string),
      typeof(DateTimePickerControl),
      new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.None, OnCustomFormatPropertyChanged));

    /// <summary>
    /// The DateTime.Now default is evaluated once, when this static field is initialized, so every
    /// picker that never gets a value shares that moment. Bindings are two-way by default and push
    /// each change to the source at once; the trailing true prohibits animating the property.
    /// </summary>
    public static readonly DependencyProperty ValueProperty =
        DependencyProperty.Register(
        "Value",
        typeof(DateTime?),
        typeof(DateTimePickerControl),
        new FrameworkPropertyMetadata(
            DateTime.Now,
            FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
            new PropertyChangedCallback(OnValueChanged),
            new CoerceValueCallback(CoerceValue),
            true,
            System.Windows.Data.UpdateSourceTrigger.PropertyChanged));

    /// <summary>
    /// Set in the constructor to a command that calls OnStartEdit.
    /// </summary>
    public static readonly DependencyProperty StartEditCommandProperty =
      DependencyProperty.Register("StartEditCommand", typeof(System.Windows.Input.ICommand), typeof(DateTimePickerControl), null);


    private CheckBox _checkBox;
    internal TextBox _textBox;
    TextBlock _textBlock;
    Popup _popUp;
    Calendar _calendar;
    BlockManager _blockManager;
    string _customFormat;

    /// <summary>
    /// Fallback pattern for the Custom format with an empty or null CustomFormat and for any Format
    /// value not listed in FormatString.
    /// </summary>
    string _defaultFormat = "MM/dd/yyyy HH:mm:ss";
    DateTimePickerFormat _format;

    /// <summary>
    /// Re-entrancy flag for _textBox_SelectionChanged; it is true only while ReSelect runs.
    /// </summary>
    public bool in_textBox_SelectionChanged = false;

    public DateTimePickerControl()
    {
      StartEditCommand = new global::Infrastructure.UI.WPF.Common.ExtendedCommand<object>( OnStartEdit , true );
    }

    public override void OnApplyTemplate()
    {
      base.OnApplyTemplate();
      Initialize();
    }

    private void Initialize()
    {
      // The template must provide parts named "checkBox", "textBox" and "textBlock" of these
      // types; a missing part leaves a null field and the event wiring below throws.
      _checkBox = (CheckBox)Template.FindName("checkBox", this);
      _textBox = (TextBox)Template.FindName("textBox", this);
      _textBlock = (TextBlock)Template.FindName("textBlock", this);
      _calendar = new Calendar();
      _popUp = new Popup();

      // The calendar sits in a popup placed below the text box and is toggled by clicking the text
      // block.
      _popUp.PlacementTarget = _textBox;
      _popUp.Placement = PlacementMode.Bottom;
      _popUp.Child = _calendar;

      // Both events share one handler, which copies Checked into the text box's IsEnabled.
      _checkBox.Checked += new RoutedEventHandler(_checkBox_Checked);
      _checkBox.Unchecked += new RoutedEventHandler(_checkBox_Checked);

      MouseWheel += new MouseWheelEventHandler(DateTimePickerControl_MouseWheel);

      // The control itself takes no focus; keyboard input arrives through the inner text box.
      Focusable = false;

      // With the text box read-only and without drag-drop or a context menu, its text changes only
      // through the BlockManager calls in the handlers below.
      _textBox.AllowDrop = false;
      _textBox.GotFocus += new RoutedEventHandler(_textBox_GotFocus);
      _textBox.MouseDown += new MouseButtonEventHandler(_textBox_MouseDown);
      _textBox.PreviewKeyDown += new KeyEventHandler(_textBox_PreviewKeyDown);
      _textBox.ContextMenu = null;
      _textBox.IsEnabled = Checked;
      _textBox.IsReadOnly = true;
      _textBox.IsReadOnlyCaretVisible = false;
      _textBox.SelectionChanged += new RoutedEventHandler(_textBox_SelectionChanged);

      _textBlock.MouseLeftButtonDown += new MouseButtonEventHandler(_textBlock_MouseLeftButtonDown);

      _calendar.SelectedDatesChanged += new EventHandler<SelectionChangedEventArgs>(calendar_SelectedDatesChanged);

      // Built from the format string at template time and rendered at once, replacing any
      // BlockManager made earlier by Format or CustomFormat.
      _blockManager = new BlockManager(this, FormatString);
      _blockManager.Render();
    }

    public Visibility CheckBoxVisability
    {
      get { return (Visibility)GetValue(CheckBoxVisabilityProperty); }
      set { SetValue(CheckBoxVisabilityProperty, value); }
    }

    public Visibility DropDownVisability
    {
      get { return (Visibility)GetValue(DropDownVisabilityProperty); }
      set { SetValue(DropDownVisabilityProperty, value); }
    }

    public bool Checked
    {
      get { return (bool)GetValue(CheckedProperty); }
      set { SetValue(CheckedProperty, value); }
    }

    [System.ComponentModel.Category("DateTimePickerControl")]
    public string CustomFormat
    {
      get { return (string)GetValue(CustomFormatProperty); }
      set { SetValue(CustomFormatProperty, value); }
    }

    private static void OnCustomFormatPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      (d as DateTimePickerControl).OnCustomFormatPropertyhanged(e);
    }

    /// <summary>
    /// Swaps in a BlockManager for the new pattern; this method does not call Render itself.
    /// </summary>
    private void OnCustomFormatPropertyhanged(DependencyPropertyChangedEventArgs e)
    {
      _customFormat = (string)e.NewValue;
      _blockManager = new BlockManager(this, FormatString);
    }

    [System.ComponentModel.Category("DateTimePickerControl")]
    public DateTime? Value
    {
      // An unchecked picker reports null while a date stays stored in the property, and checking
      // it again brings that date back.
      get { return Checked ? (DateTime?)GetValue(ValueProperty) : null; }
      set { SetValue(ValueProperty, value); }
    }

    /// <summary>
    /// Re-renders on every change once the template is applied; before that _blockManager is null
    /// and Initialize does the first render.
    /// </summary>
    private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      DateTimePickerControl control = d as DateTimePickerControl;
      if (control._blockManager != null)
        control._blockManager.Render();
    }

    /// <summary>
    /// Returns the value unchanged, so no range is enforced.
    /// </summary>
    private static object CoerceValue(DependencyObject d, object value)
    {
      return value;
    }

    public System.Windows.Input.ICommand StartEditCommand
    {
      get { return (System.Windows.Input.ICommand)GetValue( StartEditCommandProperty ); }
      set { SetValue( StartEditCommandProperty , value ); }
    }

    [System.ComponentModel.Category("DateTimePickerControl")]
    private string FormatString
    {
      get
      {
        // Maps Format to a .NET pattern: Short yields "M/d/yyyy", and Custom with CustomFormat
        // empty yields _defaultFormat.
        switch (Format)
        {
          case DateTimePickerFormat.Long:
            return "dddd, MMMM dd, yyyy";
          case DateTimePickerFormat.Short:
            return "M/d/yyyy";
          case DateTimePickerFormat.Time:
            return "h:mm:ss tt";
          case DateTimePickerFormat.Custom:
            if (string.IsNullOrEmpty(CustomFormat))
              return _defaultFormat;
            return CustomFormat;
        }
        return _defaultFormat;
      }
    }

    [System.ComponentModel.Category("DateTimePickerControl")]
    public DateTimePickerFormat Format
    {
      get
      {
        return _format;
      }
      set
      {
        _format = value;
        // Runs even before the template is applied; Initialize then replaces this BlockManager.
        _blockManager = new BlockManager(this, FormatString);
      }
    }

    internal DateTime InternalValue
    {
      get
      {
        // Gives block editing a non-null date: a null or unchecked Value becomes
        // DateTime.MinValue.
        if (Value != null)
          return (DateTime)Value;

        return DateTime.MinValue;
      }
    }

    void _textBox_SelectionChanged(object sender, RoutedEventArgs e)
    {
      // A SelectionChanged raised while ReSelect runs returns here instead of calling ReSelect
      // again; finally clears the flag even if ReSelect throws.
      if ( in_textBox_SelectionChanged )
        return;

      in_textBox_SelectionChanged = true;

      try
      {
        if ( _blockManager != null )
          _blockManager.ReSelect();
      }
      finally
      {
        in_textBox_SelectionChanged = false;
      }
    }

    void _textBox_GotFocus(object sender, RoutedEventArgs e)
    {
      _blockManager.ReSelect();
    }

    void _textBox_MouseDown(object sender, MouseButtonEventArgs e)
    {
      _blockManager.ReSelect();
    }

    void _textBox_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
    {
      // In WPF's Key enum the top-row digits run from D0 = 34 to D9 = 43 and the keypad digits
      // from NumPad0 = 74 to NumPad9 = 83, so subtracting the first gives the digit: D7 is 41, and
      // 41 - 34 = 7.
      byte key = (byte)e.Key;

      // Up passes 1 and Down passes -1 to Change; Left and Right go to the BlockManager's Left and
      // Right.
      if (e.Key == Key.Left)
        _blockManager.Left();
      else if (e.Key == Key.Right)
        _blockManager.Right();
      else if (e.Key == Key.Up)
        _blockManager.Change(1, true);
      else if (e.Key == Key.Down)
        _blockManager.Change(-1, true);

      if (key >= 34 && key <= 43)
        _blockManager.ChangeValue(key - 34);

      if (key >= 74 && key <= 83)
        _blockManager.ChangeValue(key - 74);
    }

    private void SelectBlock(int idx)
    {
      _blockManager.Select(idx);
    }

    void _textBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      _popUp.IsOpen = !_popUp.IsOpen;
    }

    void _checkBox_Checked(object sender, RoutedEventArgs e)
    {
      _textBox.IsEnabled = Checked;
    }

    void DateTimePickerControl_MouseWheel(object sender, MouseWheelEventArgs e)
    {
      // A negative delta, a turn toward the user, steps down by one, and any other delta steps up;
      // Handled stops the event from bubbling, so ancestors such as a ScrollViewer do not also
      // scroll.
      _blockManager.Change(e.Delta < 0 ? -1 : 1, true);
      e.Handled = true;
    }

    void calendar_SelectedDatesChanged(object sender, SelectionChangedEventArgs e)
    {
      // Checked is set before InternalValue is read, so the time kept below comes from the stored
      // value rather than from DateTime.MinValue.
      Checked = true;
      (((sender as Calendar).Parent) as Popup).IsOpen = false;

      // Keeps the picked day and the existing time: if the stored time is 14:30:05, the new Value
      // is the picked date at 14:30:05.
      DateTime dt = (DateTime)e.AddedItems[0];

      Value = new DateTime(dt.Year, dt.Month, dt.Day, InternalValue.Hour, InternalValue.Minute, InternalValue.Second);
      _blockManager.Render();
    }

    public override string ToString()
    {
      // An unchecked or null picker prints DateTime.MinValue, not an empty string.
      return InternalValue.ToString();
    }

    public void OnStartEdit( object obj )
    {
      // Before the template is applied there is no text box and the command does nothing;
      // otherwise it focuses the text box and selects the first block.
      if( _textBox != null )
      {
        _textBox.Focus();
        SelectBlock(0);
      }      
    }
  }


}
