/*
 * Strategy contract that maps a decoding activity description to a decoding output through
 * Execute, with a read-write Id on each strategy.
 */
using System.Windows.Forms;

using Syravex.MediaCore.FiltersLib;
using Syravex.MediaPlayer.MediaFramework.General;
using Syravex.MediaPlayer.MediaFramework.Services.Interfaces;
using Syravex.Logging;

using Syravex.MediaPlayer.MediaFramework.General.DisplayCards;
using Syravex.MediaPlayer.MediaFramework.Services;
using Syravex.MediaPlayer.MediaFramework.HardwareDecoding.MediaFoundation.Manager;

namespace Syravex.MediaPlayer.MediaFramework.HardwareDecoding.MediaFoundation.Strategy.Decoders
{
    public interface IDecoderStrategy
    {
        int Id { get; set; }
        DecodingOutputInfo Execute(DecodingActivityInfo info);
    }
}
