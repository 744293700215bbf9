/*
 * Declares position calls keyed by monitor and keyboard: absolute positions as DateTime, relative
 * ones as long.
 */
using System;


namespace Syravex.VideoSolutions.Adaptors.Services.VMD.Common
{
    public interface IVmdTranslation
    {
        DateTime GetAbsolutePosition(int monitor, int kbdId);

        void SetVideoPosition(int monitor, long position, int kbdId);

        void SetAbsolutePosition(int monitor, DateTime position, int kbdId);                  
    }
}
