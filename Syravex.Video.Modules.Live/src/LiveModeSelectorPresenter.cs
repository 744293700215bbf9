/*
 * Presenter for the mode selector: once the view is ready it turns a click on the left side into
 * the "ShowLivePane" command and a click on the right side into "ShowSearchPane".
 */
using System;

using Syravex.Video.Modules.Infrastructure.Interface;

namespace Syravex.Video.Modules.Live
{
    public class LiveModeSelectorPresenter : Presenter<ILiveModeSelector>
    {

        public override void OnViewReady()
        {
            base.OnViewReady();
            this.View.LeftClicked += new EventHandler(View_ViewClicked);
            this.View.RightClicked += new EventHandler(View_SearchClicked);
        }

        private void View_ViewClicked(object sender, EventArgs e)
        {
            // Commands are looked up by name in the WorkItem on each click.
            WorkItem.Commands["ShowLivePane"].Execute();
        }

        void View_SearchClicked(object sender, EventArgs e)
        {
            WorkItem.Commands["ShowSearchPane"].Execute();
        }

    }
}
