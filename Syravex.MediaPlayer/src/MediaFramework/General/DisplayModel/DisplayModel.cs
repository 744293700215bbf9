/*
 * Declares a display model's name, size class and unit limit; DisplayModelType values rise from 0
 * to 3, Small to Huge.
 */
using System;



namespace Syravex.MediaPlayer.MediaFramework.General.DisplayModel
{
    public enum DisplayModelType
    {
        Small,
        Medium,
        Large,
        Huge
    }
    public interface IDisplayModel
    {
        string Name { get; }
        DisplayModelType Type { get; }
        long MaxUnits { get; }
    }
}
