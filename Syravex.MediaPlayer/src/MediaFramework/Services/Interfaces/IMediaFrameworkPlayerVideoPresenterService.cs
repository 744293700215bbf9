/*
 * Gives access to a player's video presenter and frame timing, and relinks or unlinks named links;
 * Relink takes a property table and returns a bool.
 */
using System;
using System.Collections;

using Syravex.MediaPlayer;
using Syravex.DirectShow;

namespace Syravex.MediaPlayer.MediaFramework.Services.Interfaces
{
    public interface IMediaFrameworkPlayerVideoPresenterService
    {
        IVideoPresenter VideoPresenter { get; }
        TimeSpan AvgTimePerFrame { get; }
        TimeSpan FirstFramePresentedTime { get; }
        void Unload();
        bool Relink(string name, Hashtable properties);
        void Unlink(string name);
        void UpdateAvgTimePerFrame();
    }
}
