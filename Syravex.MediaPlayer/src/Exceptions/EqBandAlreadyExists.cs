/*
 * Exception type with no message, data or inner exception of its own, built directly on
 * ExceptionBase.
 */
namespace Syravex.MediaPlayer.Exceptions
{
    public class EqBandAlreadyExists : ExceptionBase
    {
        public EqBandAlreadyExists()
        {
        }
    }
}
