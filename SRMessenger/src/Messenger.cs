/*
 * Shows a message box built from the command-line arguments: the first names the sender, and the
 * rest are joined with spaces into the body.
 */
using System;
using System.Windows.Forms;
namespace SRMessenger
{
	internal class Messenger
	{
		[STAThread]
		private static void Main(string[] args)
		{
			var text = string.Empty;
			var caption = "Server Readiness Message";
			var sender = string.Empty;
			for (int i = 0; i < args.Length; i++)
			{
				if (i == 0)
				{
					sender = args[i];
					continue;
				}
				text = text + args[i] + " ";
			}
			// With a single argument, the sender is dropped and the box is empty.
			if (args.Length > 1)
			{
				text = $"Message From: {sender}\n{text}";
			}
			MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
		}
	}
}
