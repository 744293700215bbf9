/*
 * Adds more tests to the same partial class, reusing its per-test server and login. They cover
 * digital PTZ on the control's overlay, title-bar drawing checked pixel by pixel, and sync groups
 * of two controls over recorded media. Contents fetches the media content manager again on every
 * read. Checks that depend on timing poll with Thread.Sleep up to a fixed bound. The
 * continuous-playback test pumps the Windows Forms message queue so the controls' frame timer
 * ticks.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Threading;
using Syravex.MediaPlayer;
using Syravex.VideoSolutions.Business.Client;
using Syravex.VideoSolutions.Business.Common;
using Xunit;

namespace Syravex.Tests.BusinessClient
{
    /// <summary>
    /// The video control's digital PTZ and title bar, and the site stand-in recorder's running
    /// recording, through the SDK.
    /// </summary>
    public partial class VideoControlAndExportTests
    {
        /// <summary>
        /// Fetched from the site on each read, so it needs the login made in the constructor.
        /// </summary>
        private IMediaContentManager Contents
        {
            get { return (IMediaContentManager)m_Site.GetObject(MediaContentManagerID); }
        }

        [Fact]
        public void DigitalPtzZoomsAndPansThePartTheRendererShowsAndStopRestoresTheWholePicture()
        {
            using (NextivaVideoControl control = new NextivaVideoControl())
            {
                control.Open(Contents.GetLive(m_Cameras.GetCameraByResourceID("101")));
                // No PTZ manager exists until digital PTZ is enabled, and disabling it removes the
                // manager again.
                Assert.Null(control.PtzOverlay.PtzManager);
                control.PtzOverlay.EnableDigitalPtz = true;
                IPtzCommandManager commands = control.PtzOverlay.PtzManager.Commands;
                // The sleeps give the control time to move its zoom rectangle before StopAll
                // freezes it.
                commands.Zoom(100);
                Thread.Sleep(500);
                commands.PanTiltZoom(100, 0, 0);
                Thread.Sleep(200);
                commands.StopAll();
                RectangleF shown = control.ZoomRectangle;
                // Coordinates are normalised, with the whole picture at 0,0,1,1. A centred
                // rectangle of width 0.6 has X 0.2, so an X above half the leftover width shows
                // the pan moved it right.
                Assert.InRange(shown.Width, 0.5f, 0.9f);
                Assert.True(shown.X > (1 - shown.Width) / 2);
                // The control's rectangle must be the one its single video stream's presenter
                // actually draws.
                Assert.Equal(shown, control.Source.Streams.OfType<IVideoStream>().Single().VideoPresenter.ZoomRect);

                control.PtzOverlay.EnableDigitalPtz = false;
                Assert.Null(control.PtzOverlay.PtzManager);
                Assert.Equal(new RectangleF(0, 0, 1, 1), control.Source.Streams.OfType<IVideoStream>().Single().VideoPresenter.ZoomRect);
            }
        }

        [Fact]
        public void TitleBarShowsWhatPlaysAndThePositionAsTheyAreSet()
        {
            // A fixed size gives RedIn a known bitmap; the bottom band of a 240-high control is
            // rows 224 to 239.
            using (NextivaVideoControl control = new NextivaVideoControl { Size = new Size(320, 240) })
            {
                control.Open(Contents.GetLive(m_Cameras.GetCameraByResourceID("101")));
                // A red name colour makes the drawn title and time detectable by pixel colour.
                control.PlaybarOverlay.Skin.CameraNameColor = Color.Red;
                control.PlaybarOverlay.PlaybarMode = PlaybarModes.Always;
                // With the playbar always shown, red appears in both the top and bottom bands.
                Assert.Equal(new[] { true, true }, RedIn(control));
                control.PlaybarOverlay.DisplayTitleBar = false;
                control.PlaybarOverlay.PlaybarMode = PlaybarModes.Autohide;
                // With the title bar off and the playbar autohidden, neither band holds red.
                Assert.Equal(new[] { false, false }, RedIn(control));
                control.PlaybarOverlay.AlwaysDisplayDateTime = true;
                // AlwaysDisplayDateTime brings back only the bottom band.
                Assert.Equal(new[] { false, true }, RedIn(control));
            }
        }

        [Fact]
        public void RecorderServesTheLastMinuteOfARecordingCameraAndItsPlayersSync()
        {
            ICamera entrance = m_Cameras.GetCameraByResourceID("101");
            // The range is the minute up to now, which only the recorder's running recording can
            // serve.
            DateTime now = DateTime.Now;
            using (NextivaVideoControl first = new NextivaVideoControl())
            using (NextivaVideoControl second = new NextivaVideoControl())
            using (NextivaVideoControlSyncGroup group = new NextivaVideoControlSyncGroup())
            {
                first.Open(Contents.GetRecorded(entrance, now.AddMinutes(-1), now));
                second.Open(Contents.GetRecorded(entrance, now.AddMinutes(-1), now));
                Assert.Equal(PlayerMode.PlaybackMode, first.PlayerMode);
                group.Add(first);
                group.Add(second);
                Assert.Equal(2, group.Count);
            }
        }

        [Fact]
        public void PlayingControlsJoinedToASyncGroupPlayOnTogether()
        {
            DateTime start = new DateTime(2024, 3, 1, 8, 0, 0);
            using (NextivaVideoControl first = new NextivaVideoControl())
            using (NextivaVideoControl second = new NextivaVideoControl())
            using (NextivaVideoControlSyncGroup group = new NextivaVideoControlSyncGroup())
            {
                first.Open(Contents.GetRecorded(m_Cameras.GetCameraByResourceID("101"), start, start.AddHours(1)));
                second.Open(Contents.GetRecorded(m_Cameras.GetCameraByResourceID("102"), start, start.AddHours(1)));
                first.Play();
                second.Play();
                group.Add(first);
                group.Add(second);

                // The position right after joining; the loop waits up to 50 × 100 ms for second to
                // advance a full second.
                DateTime joined = second.AbsolutePosition;
                for (int i = 0; i < 50 && second.AbsolutePosition < joined.AddSeconds(1); i++)
                    Thread.Sleep(100);
                // Joining the group must not stop the first control.
                Assert.Equal(EPlaybackState.Play, first.PlaybackState);
                Assert.True(second.AbsolutePosition >= joined.AddSeconds(1));
            }
        }

        [Fact]
        public void ContinuousControlsOfASyncGroupPlayOnPastTheirRangeWithoutOpeningAgain()
        {
            // Mono ticks a Windows Forms timer (the controls' frame timer) only when it is started on
            // a thread that has its message queue; one started before is never attached to it. This
            // thread makes its queue first, as the program's UI thread has.
            System.Windows.Forms.Application.DoEvents();
            // Both ranges are one second long and end at the current time.
            DateTime end = DateTime.Now;
            using (NextivaVideoControl first = new NextivaVideoControl())
            using (NextivaVideoControl second = new NextivaVideoControl())
            using (NextivaVideoControlSyncGroup group = new NextivaVideoControlSyncGroup())
            {
                first.Open(Contents.GetRecorded(m_Cameras.GetCameraByResourceID("101"), end.AddSeconds(-1), end));
                second.Open(Contents.GetRecorded(m_Cameras.GetCameraByResourceID("102"), end.AddSeconds(-1), end));
                // Subscribed after the initial Open calls, so the count covers only reopens made
                // while playing past the range.
                int opened = 0;
                first.Opened += (s, e) => opened++;
                second.Opened += (s, e) => opened++;
                first.ContinuousPlayback = second.ContinuousPlayback = true;
                // Only first is played; second must pick up play from the group, as asserted
                // below.
                first.Play();
                group.Add(first);
                group.Add(second);

                // Up to 100 passes of 50 ms, pumping messages each time, until first's position
                // and second's End are 3 seconds past the original end.
                for (int i = 0; i < 100 && (first.AbsolutePosition < end.AddSeconds(3) || second.End < end.AddSeconds(3)); i++)
                {
                    System.Windows.Forms.Application.DoEvents();
                    Thread.Sleep(50);
                }
                Assert.True(first.AbsolutePosition >= end.AddSeconds(3));
                Assert.True(second.End >= end.AddSeconds(3));
                Assert.Equal(EPlaybackState.Play, second.PlaybackState);
                // Zero reopens shows the ranges were extended in place.
                Assert.Equal(0, opened);
            }
        }

        /// <summary>Whether the title bar (top rows) and the time (bottom rows) hold the name colour.</summary>
        private static bool[] RedIn(NextivaVideoControl _control)
        {
            // Renders the control into a bitmap of its own size and scans two 16-row bands, the
            // top rows and the last rows. ARGB values are compared because a named Color.Red and a
            // pixel read back are not equal as Color values.
            using (Bitmap picture = new Bitmap(_control.Width, _control.Height))
            {
                _control.DrawToBitmap(picture, new Rectangle(0, 0, picture.Width, picture.Height));
                return new[] { 0, picture.Height - 16 }.Select(top => Enumerable.Range(top, 16).Any(
                    y => Enumerable.Range(0, picture.Width).Any(x => picture.GetPixel(x, y).ToArgb() == Color.Red.ToArgb()))).ToArray();
            }
        }
    }
}
