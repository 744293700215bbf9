using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Syravex.Tests.Common
{
    /// <summary>
    /// Runs a program's own entry point on an STA thread, waits for the message box it shows,
    /// reads the box's caption and text and closes it, as a person would.
    /// </summary>
    public static class MessageBoxWatcher
    {
        public class Box
        {
            public string Caption;
            public string Text;
            public object Result;
        }

        /// <summary>Calls the static entry point <paramref name="main"/> of <paramref name="program"/>.</summary>
        public static Box Run(Type program, string main, params object[] args)
        {
            MethodInfo entry = program.GetMethod(main, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            var box = new Box();
            Exception failure = null;
            var thread = new Thread(() =>
            {
                try { box.Result = entry.Invoke(null, args); }
                catch (Exception ex) { failure = ex; }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            DateTime until = DateTime.Now.AddSeconds(30);
            while (box.Caption == null && thread.IsAlive && DateTime.Now < until)
            {
                Thread.Sleep(100);
                // A form is visible before its window is made, and Invoke runs on this thread until then.
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.InvokeRequired);
                if (form == null)
                    continue;
                form.Invoke((MethodInvoker)delegate
                {
                    box.Caption = form.Text;
                    box.Text = TextOf(form);
                    form.Close();
                });
            }
            Assert.True(thread.Join(30000), "the program did not end after its box was closed");
            if (failure != null)
                throw failure;
            return box;
        }

        static string TextOf(Control control)
        {
            // Mono's message box paints its text itself and keeps it in a private field.
            FieldInfo field = control.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            if (field != null)
                return (string)field.GetValue(control);
            return string.Join("\n", control.Controls.Cast<Control>().Select(c => c.Text));
        }
    }
}
