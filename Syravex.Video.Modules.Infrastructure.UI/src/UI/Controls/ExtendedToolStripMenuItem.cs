/*
 * A tool strip menu item that also implements IEventMenuItem and carries an extra EventName
 * string; each constructor only forwards its arguments to the matching ToolStripMenuItem
 * constructor.
 */
using System;
using System.Windows.Forms;
using Syravex.Video.Modules.Infrastructure.Interface;
using System.Drawing;

namespace Syravex.Video.Modules.Infrastructure.UI.Controls
{
	public class ExtendedToolStripMenuItem : ToolStripMenuItem, IEventMenuItem
	{
		/// <summary>
		/// Starts empty rather than null, so an item never given a name reports an empty string.
		/// </summary>
		private string m_EventName = string.Empty;

		public ExtendedToolStripMenuItem()
			: base()
		{

		}

		public ExtendedToolStripMenuItem(Image image)
			: base(image)
		{

		}

		public ExtendedToolStripMenuItem(string text)
			: base(text)
		{

		}

		public ExtendedToolStripMenuItem(string text, Image image)
			: base(text, image)
		{

		}

		public ExtendedToolStripMenuItem(string text, Image image, params ToolStripItem[] dropDownItems)
			: base(text, image, dropDownItems)
		{

		}

		public ExtendedToolStripMenuItem(string text, Image image, EventHandler onClick, Keys shortcutKeys) :
			base (text, image, onClick, shortcutKeys)
		{

		}

		public ExtendedToolStripMenuItem(string text, Image image, EventHandler onClick, string name)
			: base(text, image, onClick, name)
		{

		}

		/// <summary>
		/// Stores any value as given, null included.
		/// </summary>
		public string EventName
		{
			get { return m_EventName; }
			set { m_EventName = value; }
		}
	}
}
