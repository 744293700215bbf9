/*
 * Same shape as the decoder strategy contract, next to an enum that names CPU, GPU or either as
 * the decoding target.
 */
using System.Windows.Forms;

using Syravex.MediaCore.FiltersLib;
using Syravex.MediaPlayer.MediaFramework.General;
using Syravex.MediaPlayer.MediaFramework.Services.Interfaces;
using Syravex.Logging;

using Syravex.MediaPlayer.MediaFramework.General.DisplayCards;
using Syravex.MediaPlayer.MediaFramework.Services;
using Syravex.MediaPlayer.MediaFramework.HardwareDecoding.MediaFoundation.Manager;

namespace Syravex.MediaPlayer.MediaFramework.HardwareDecoding.MediaFoundation.Strategy.Decoding
{
    public enum DecodingType
    {
        Cpu,
        Gpu,
        /// <summary>
        /// Any leaves the choice between CPU and GPU open.
        /// </summary>
        Any
    }

    public interface IDecodingStrategy
    {
        int Id { get; set; }
        DecodingOutputInfo Execute(DecodingActivityInfo info);
    }
}
