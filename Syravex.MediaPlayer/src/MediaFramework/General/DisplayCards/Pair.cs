/*
 * Immutable two-value struct whose hash XORs both members' hashes, with a null member counting as
 * 0.
 */
namespace Syravex.MediaPlayer.MediaFramework.General.DisplayCards
{
    public struct Pair<TF, TS>
    {
        public Pair(TF first, TS second)
        {
            First = first;
            Second = second;
        }

        public TF First { get; }

        public TS Second { get; }

        public override int GetHashCode()
        {
            return (First != null ? First.GetHashCode() : 0) ^ (Second != null ? Second.GetHashCode() : 0);
        }
    }
}
