/*
 * Declares a WCF contract for controlling the player in one workspace tile: reading its current
 * image as bytes, playing, pausing, changing the playback rate, and seeking to a time.
 */
using System;

using System.ServiceModel;
using Syravex.Video.Modules.Services.Interface.Data;

namespace Syravex.Video.Modules.Services.Interface.Services
{
    [ServiceContract(Namespace = "http://schemas.syravex.com/ReviewApplication/")]
    public interface IPlayerServiceContract
    {
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        Byte[] GetImage(WorkspaceTileID tile);    

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        void Play(WorkspaceTileID tile);

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        void Pause(WorkspaceTileID tile);    

        /// <summary>
        /// The rate is a Double, so fractional values can be sent.
        /// </summary>
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        void SetRate(WorkspaceTileID tile, Double rate);      

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        void SeekTo(WorkspaceTileID tile, DateTime time);     
    }
}
