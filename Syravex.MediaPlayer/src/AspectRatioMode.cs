/*
 * Declares the two aspect-ratio modes, stretched and letterbox, as a public enum.
 */
namespace Syravex.MediaPlayer
{
    public enum AspectRatioMode
    {
        Stretched,
        LetterBox
    }
}
