/*
 * Walks an exception and then its InnerException chain, returning the first one of type T or null;
 * Found reports whether any such exception exists.
 */
using System;

namespace Syravex.MediaPlayer
{
    public class ExceptWalker<T> where T : Exception
    {
        public static T Lookup(Exception e)
        {
            while (e != null && !(e is T))
                e = e.InnerException;
            return e as T;
        }

        public static bool Found(Exception e)
        {
            return Lookup(e) != null;
        }
    }
}
