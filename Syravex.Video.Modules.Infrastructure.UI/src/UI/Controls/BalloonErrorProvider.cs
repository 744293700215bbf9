using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Security.Permissions;

#pragma warning disable 1590

namespace Syravex.Video.Modules.Infrastructure.UI.Controls
{
	[
		ProvideProperty("ExcludedCharacters", typeof (Control)),
		ProvideProperty("Error", typeof(Control))
	]
	public class BalloonErrorProvider : Component, IExtenderProvider
	{
		private IContainer components;
		private Dictionary<Control, BalloonErrorInfo> m_ControlsInfo;
		private ToolTip m_BalloonToolTip;
		private Control m_ActiveControl;

		#region Constructor

		public BalloonErrorProvider()
		{
			m_ControlsInfo = new Dictionary<Control, BalloonErrorInfo>();
			InitializeComponent();
		}

		#endregion

		#region IExtenderProvider Members

		public void ClearError(Control control)
		{
			HideBalloon(control);
		}

		/// <summary>
		/// Extender property used for removing invalid characters from captured data.
		/// </summary>
		/// <param name="control"></param>
		/// <returns></returns>
		[Browsable(true)]
		[DefaultValue("")]
		[Description("Gets the excluded characters")]
		public string GetExcludedCharacters(Control control)
		{
			BalloonErrorInfo info = GetInfo(control);
			return info.ExcludedCharacters;
		}

		/// <summary>
		/// Extender property used for removing invalid characters from captured data.
		/// </summary>
		/// <param name="control"></param>
		/// <param name="excludedCharacters"></param>
		[Browsable(true)]
		[Description("The Error that will appear.")]
		public void SetExcludedCharacters(Control control, string excludedCharacters)
		{
			// An empty value is ignored; it neither clears earlier characters nor unhooks the
			// control.
			if (!string.IsNullOrEmpty(excludedCharacters))
			{
				// Will only add an information record about the control
				BalloonErrorInfo info = GetInfo(control);
				info.ExcludedCharacters = excludedCharacters;
			}
		}

		/// <summary>
		/// Extender: Retrieves the balloon error message.
		/// </summary>
		/// <param name="control"></param>
		/// <returns></returns>
		[Browsable(true)]
		[DefaultValue("")]
		[Description("The Error that will appear.")]
		public string GetError(Control control)
		{
			BalloonErrorInfo info = GetInfo(control);
			return info.Error;
		}

		/// <summary>
		/// Extender: Sets the balloon error message.
		/// </summary>
		/// <param name="control"></param>
		/// <param name="error"></param>
		[Browsable(true)]
		[Description("The Error that will appear.")]
		public void SetError(Control control, string error)
		{
			// An empty error drops the whole record, so any ExcludedCharacters set on the control
			// are lost and its handlers are unhooked.
			if (string.IsNullOrEmpty(error))
			{
				// Removes everything
				if (m_ControlsInfo.ContainsKey(control))
				{
					m_ControlsInfo.Remove(control);
					control.TextChanged -= OnTextChanged;
					control.LostFocus -= OnLostFocus;
				}
			}
			else
			{
				// Will only add an information record about the control
				BalloonErrorInfo info = GetInfo(control);
				info.Error = error;
			}
		}

		/// <summary>
		/// This is the only place that hooks TextChanged and LostFocus. A control gets one record
		/// and one pair of handlers, however many extender properties are set on it.
		/// </summary>
		private BalloonErrorInfo GetInfo(Control key)
		{
			if (m_ControlsInfo.ContainsKey(key))
			{
				return m_ControlsInfo[key];
			}
			else
			{
				BalloonErrorInfo info = new BalloonErrorInfo();
				m_ControlsInfo.Add(key, info);
				key.TextChanged += OnTextChanged;
				key.LostFocus += OnLostFocus;
				return info;
			}
		}

		private void OnLostFocus(object sender, EventArgs e)
		{
			Control _Control = sender as Control;
			if (_Control != null)
			{
				HideBalloon(_Control);
			}
		}

		private void OnTextChanged(object sender, EventArgs e)
		{
			TextBox _TextBox = sender as TextBox;
			if (_TextBox == null)
			{
				return;
			}
			// The handler is only attached through GetInfo, so this returns the existing record.
			BalloonErrorInfo info = GetInfo(_TextBox);
			string regexPattern = info.ExcludedCharacters;
			// ExcludedCharacters is used as a regex pattern for both the check and the removal.
			// With "[<>]", a match removes '<' and '>'.
			if (regexPattern != null && Regex.IsMatch(_TextBox.Text, regexPattern))
			{
				// Assigning Text raises TextChanged again, and that nested call may hide the
				// balloon. ShowBalloon therefore runs after the removal, so the balloon stays
				// visible.
				_TextBox.Text = Regex.Replace(_TextBox.Text, regexPattern, "");
				// move the caret to the end of the textbox.
				_TextBox.SelectionStart = _TextBox.Text.Length;
				// ensure the caret is visible
				_TextBox.ScrollToCaret();

				// The balloon closes on its own after 4000 ms.
				ShowBalloon(_TextBox, info.Error);
			}
			else
			{
				HideBalloon(_TextBox);
			}
		}

		private void HideBalloon(Control control)
		{
			m_BalloonToolTip.Hide(control);
		}

		private void ShowBalloon(Control control, string error)
		{
			// Hiding first repositions an open balloon instead of leaving the old one in place.
			HideBalloon(control);
			Point position = Point.Empty;

			if (control is TextBox)
			{
				TextBox _TextBox = (control as TextBox);
				// The x offset is the text length, capped at twenty less than the box width; with
				// width 120, a length of 50 gives 50 and a length of 200 gives 100.
				int x = _TextBox.TextLength > _TextBox.Width ? _TextBox.Width - 20 : _TextBox.TextLength;
				// This places the balloon above the box; a height of 20 gives y = -40.
				int y = -2 * _TextBox.Height;
				position = new Point(x, y);
			}
			m_BalloonToolTip.Show(error, control, position, 4000);
		}

		/// <summary>
		/// Any Control can be extended, but characters are only removed from TextBox instances.
		/// </summary>
		public bool CanExtend(object extendee)
		{
			if (extendee is TextBox)
			{
				return true;
			}
			else if (extendee is Control)
			{
				return true;
			}
			return false;
		}

		#endregion

		#region Properties

		internal Control ActiveControl
		{
			get { return m_ActiveControl; }
			set { m_ActiveControl = value; }
		}
		#endregion

		#region Components

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			m_BalloonToolTip = new ToolTip(components);
			// Needs to be a balloon
			m_BalloonToolTip.IsBalloon = true;
		}

		#endregion

		#region IDisposable Support
		protected override void Dispose(bool disposing)
		{
			if(m_ControlsInfo != null)
			{
				// The handlers are unhooked so the controls no longer hold references to this
				// provider.
				foreach (Control item in m_ControlsInfo.Keys)
				{
					item.TextChanged -= OnTextChanged;
					item.LostFocus -= OnLostFocus;
				}
				m_ControlsInfo.Clear();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Inner classes

		internal class BalloonErrorInfo
		{
			internal BalloonErrorInfo()
			{
			}

			internal string Error
			{
				get { return m_Error; }
				set { m_Error = value; }
			}

			internal string ExcludedCharacters
			{
				get { return m_ExcludedCharacters; }
				set { m_ExcludedCharacters = value; }
			}
			private string m_Error;
			private string m_ExcludedCharacters;

		}
		#endregion
	}
}
#pragma warning restore 1590
