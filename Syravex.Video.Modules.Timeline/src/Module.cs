using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Utility;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using System.Windows;
using Microsoft.Practices.CompositeUI.SmartParts;
using Syravex.Video.Modules.Timeline.ViewModel;
using Syravex.Video.Modules.Infrastructure.Interface;
using Microsoft.Practices.ObjectBuilder;
using System.Windows.Forms;
using System.Reflection;
using System.Diagnostics;
using System;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;

namespace Syravex.Video.Modules.Timeline
{
    public class Module : ModuleInit
    {
        private WorkItem _rootWorkItem = null;

        [InjectionConstructorAttribute]
        public Module([ServiceDependency] WorkItem rootWorkItem)
        {
            _rootWorkItem = rootWorkItem;
        }

        public override void Load()
        {
            try
            {
                LoadTimeline();
            }
            catch (Exception ex)
            {
                // The timeline's views are WPF: where WPF is missing (Mono) the controller's types do
                // not load. The failure is logged and the shell goes on without the timeline.
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Failed to load module: Timeline " + ex);
            }
        }

        private void LoadTimeline()
        {
            global::System.Windows.Forms.Application.EnableVisualStyles();

            // backup the listeners, in case the hosting process, reset all listeners including the automatic listeners, like
            // the WPF trace listener, and Microsoft.VisualBasic.Logging listener

            var listeners = new TraceListener[Trace.Listeners.Count];
            Trace.Listeners.CopyTo(listeners, 0);
            // PresentationTraceSources.Refresh can reset the listener list, so the list is
            // restored afterwards. The first listener is also attached to every WPF trace source
            // so their output is not lost.
            if (Trace.Listeners.Count > 0)
            {
                var listener = Trace.Listeners[0];
                PresentationTraceSources.Refresh();
                // after we refresh, we need to re-add all the listeners back to the list
                Trace.Listeners.Clear();
                Trace.Listeners.AddRange(listeners);

                foreach (var pi in typeof(PresentationTraceSources).GetProperties())
                {
                    if (pi.PropertyType == typeof(TraceSource))
                    {
                        var src = pi.GetValue(null, null) as TraceSource;
                        src.Listeners.Add(listener);
                    }
                }
            }

            base.Load();
            // The timeline controller runs in its own child work item of the root work item, and
            // only after the base module has loaded.
            var ci =_rootWorkItem.WorkItems.AddNew<ControlledWorkItem<TimelineController>>();
            ci.Controller.Run();
        }
    }
}
