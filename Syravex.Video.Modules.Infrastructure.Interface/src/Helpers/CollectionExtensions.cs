/*
 * Static helpers that walk a sequence once with an explicit enumerator and return a copied list or
 * array, a single item, an index or a flag. Operations come in pairs: the IEnumerable overload
 * checks its arguments, gets an enumerator inside a using block so it is disposed, and forwards to
 * the IEnumerator overload. That overload does the work from the enumerator's current position and
 * leaves disposal to its caller. Results are built eagerly, so later changes to the source do not
 * show in them.
 */
using System;
using System.Collections.Generic;

namespace Syravex.Video.Modules.Infrastructure.Interface.Helpers
{
    public static class CollectionExtensions
    {
        /// <summary>
        /// Copies the elements into a new List&lt;T&gt;, a snapshot detached from the source; as an
        /// extension it is hidden by List&lt;T&gt;.AsReadOnly, which takes precedence for
        /// List&lt;T&gt; receivers.
        /// </summary>
        public static IList<T> AsReadOnly<T>(this IEnumerable<T> collection)
        {
            if( collection == null )
                throw new ArgumentNullException( "collection" );

            using(var iterator = collection.GetEnumerator())
                return AsReadOnly( iterator );
        }
        /// <summary>
        /// Reads from the enumerator's current position to its end; the enumerator is left
        /// exhausted and not disposed.
        /// </summary>
        public static IList<T> AsReadOnly<T>(IEnumerator<T> iterator)
        {
            if( iterator == null )
                throw new ArgumentNullException( "collection" );

            IList<T> result = new List<T>();
            while( iterator.MoveNext() )
                result.Add( iterator.Current );
            return result;
        }

        /// <summary>
        /// Applies the converter to every element in order and collects the outputs; an empty
        /// sequence gives an empty list.
        /// </summary>
        public static IList<U> Convert<T,U>( IEnumerable<T> collection, Converter<T,U> converter )
        {
            var result = new List<U>();

            if( collection == null )
                throw new ArgumentNullException( "collection" );
            if( converter == null )
                throw new ArgumentNullException( "converter" );

            using( var iterator = collection.GetEnumerator() )
                while( iterator.MoveNext() )
                    result.Add( converter( iterator.Current ) );

            return result;
        }

        /// <summary>
        /// The using block disposes the enumerator even if the converter throws partway through.
        /// </summary>
        public static U[] ConvertAll<T, U>(IEnumerable<T> collection, Converter<T, U> converter)
        {
            if (collection == null)
                throw new ArgumentNullException("collection");
            if (converter == null)
                throw new ArgumentNullException("converter");

            using (var iterator = collection.GetEnumerator())
                return ConvertAll(iterator, converter);
        }

        /// <summary>
        /// Converted items are collected in a List&lt;U&gt; first because the count is not known
        /// until the enumerator is exhausted, then copied to an array.
        /// </summary>
        public static U[] ConvertAll<T,U>( IEnumerator<T> iterator, Converter<T,U> converter )
        {
            if( iterator == null )
                throw new ArgumentNullException( "iterator" );
            if( converter == null )
                throw new ArgumentNullException( "converter" );

            var result = new List<U>();
            while( iterator.MoveNext() )
                result.Add( converter( iterator.Current ) );

            return result.ToArray();
        }

        /// <summary>
        /// The using block disposes the enumerator even when the search returns early on a match.
        /// </summary>
        public static bool Contains<T>(IEnumerable<T> collection, T item)
            where T : System.IComparable<T>
        {
            if( collection == null )
                throw new ArgumentNullException( "collection" );

            using (var iterator = collection.GetEnumerator())
                return Contains(iterator, item);
        }

        public static bool Contains<T>(IEnumerator<T> iterator, T item)
            where T : System.IComparable<T>
        {
            if( iterator == null )
                throw new ArgumentNullException( "iterator" );

            // Stops at the first element whose Equals returns true for item; CompareTo from the
            // IComparable<T> constraint is not used, and Equals is called on the element, not on
            // item.
            while (iterator.MoveNext())
                if (iterator.Current.Equals(item))
                    return true;

            return false;
        }

		// The Exists method differs from Contains in that it uses a search predicate instead of an object to match.
        public static bool Exists<T>( IEnumerable<T> collection, Predicate<T> match)
        {
            if( collection == null )
                throw new ArgumentNullException( "collection" );
            if( match == null )
                throw new ArgumentNullException( "match" );

            using( var iterator = collection.GetEnumerator() )
                return Exists( iterator, match );
        }

        public static bool Exists<T>( IEnumerator<T> iterator, Predicate<T> match)
        {
            if( iterator == null )
                throw new ArgumentNullException( "iterator" );
            if( match == null )
                throw new ArgumentNullException( "match" );

            // Short-circuits: elements after the first match are not read and the predicate is not
            // run on them.
            while( iterator.MoveNext() )
                if (match( iterator.Current ))
                    return true;

            return false;
        }

		// The Find method returns the first item in the collection that satisfies a specified search predicate.
        public static T Find<T>(this IEnumerable<T> collection, Predicate <T> match)
        {
            // As an extension this binds as collection.Find(match) on any IEnumerable<T>, but for
            // List<T> receivers the instance List<T>.Find method takes precedence.
            if( collection == null )
                throw new ArgumentNullException( "collection" );
            if( match == null )
                throw new ArgumentNullException( "match" );

            using( var iterator = collection.GetEnumerator() )
                return Find( iterator, match);
        }

        public static T Find<T>( IEnumerator <T> iterator, Predicate <T> match)
        {
            if( iterator == null )
                throw new ArgumentNullException( "iterator" );
            if( match == null )
                throw new ArgumentNullException( "match" );

            // Returns the first match, or default(T) when none match, so for value types a result
            // of 0 or false cannot be told apart from a real match of that value.
            while( iterator.MoveNext() )
                if (match( iterator.Current ))
                    return iterator.Current;

            return default( T );
        }

        public static T[] FindAll<T>( IEnumerable<T> collection, Predicate <T> match)
        {
            if( collection == null )
                throw new ArgumentNullException( "collection" );
            if( match == null )
                throw new ArgumentNullException( "match" );

            using( var iterator = collection.GetEnumerator() )
                return FindAll( iterator, match);
        }

        /// <summary>
        /// Keeps matches in source order; with no match the result is an empty array, never null.
        /// </summary>
        public static T[] FindAll<T>( IEnumerator <T> iterator, Predicate <T> match)
        {
            if( iterator == null )
                throw new ArgumentNullException( "iterator" );
            if( match == null )
                throw new ArgumentNullException( "match" );

            var result = new List<T>();
            while( iterator.MoveNext() )
                if( match( iterator.Current ) )
                    result.Add( iterator.Current );

            return result.ToArray();
        }

		// The FindIndex method returns the index of the first item in the collection that contains the supplied value.
        public static int FindIndex<T>( IEnumerable<T> collection, T value)
            where T : System.IComparable<T>
        {
            if( collection == null )
                throw new ArgumentNullException( "collection" );

            // The enumerator overload counts from zero at the enumerator's current position; here
            // the enumerator is fresh, so the index is relative to the start of the collection.
            using( var iterator = collection.GetEnumerator() )
                return FindIndex( iterator, value);
        }

        public static int FindIndex<T>( IEnumerator<T> iterator, T value)
            where T : System.IComparable<T>
        {
            if( iterator == null )
                throw new ArgumentNullException( "iterator" );

            // The counter rises once per non-matching element and is returned at the first equal
            // one: for [5, 7, 9] and 9 it returns 2, and for a value not present it returns -1.
            int result = 0;
            while( iterator.MoveNext() )
                if( !iterator.Current.Equals( value ) )
                    result++;
                else
                    return result;

            return -1;
        }

		// The FindLast method returns the last item in the collection that satisfies a specified search predicate.
        public static T FindLast<T>( IEnumerable<T> collection, Predicate <T> match)
        {
            if( collection == null )
                throw new ArgumentNullException( "collection" );
            if( match == null )
                throw new ArgumentNullException( "match" );

            using( var iterator = collection.GetEnumerator() )
                return FindLast(iterator, match);
        }

        public static T FindLast<T>( IEnumerator <T> iterator, Predicate <T> match)
        {
            if( iterator == null )
                throw new ArgumentNullException( "iterator" );
            if( match == null )
                throw new ArgumentNullException( "match" );

            // Reads the whole sequence and overwrites the result on every match, so the last match
            // wins; with no match it returns default(T).
            T result = default(T);
            while( iterator.MoveNext() )
                if( match( iterator.Current ) )
                    result = iterator.Current;

            return result;
        }

		// The FindLastIndex method returns the last occurrence of an item with a specific value.
        public static int FindLastIndex<T>( IEnumerable<T> collection, T value)
            where T : System.IComparable<T>
        {
            if( collection == null )
                throw new ArgumentNullException( "collection" );

            using( var iterator = collection.GetEnumerator() )
                return FindLastIndex( iterator, value);
        }
        public static int FindLastIndex<T>( IEnumerator<T> iterator, T value)
            where T : System.IComparable<T>
        {
            if( iterator == null )
                throw new ArgumentNullException( "iterator" );

            int result = -1;
            // Unlike FindIndex this never stops early: index counts every element read, and result
            // moves on each match, so for [3, 1, 3] and 3 the result is 2.
            int index = 0;
            while( iterator.MoveNext() )
            {
                if( iterator.Current.Equals( value ) )
                    result = index;
                index++;
            }

            return result >= 0 ? result : -1;
        }

        public static void ForEach<T>( IEnumerable<T> collection, Action <T> action)
        {
            if( collection == null )
                throw new ArgumentNullException( "collection" );
            if( action == null )
                throw new ArgumentNullException( "action" );

            using( var iterator = collection.GetEnumerator() )
                ForEach( iterator, action );
        }

        /// <summary>
        /// Runs the action on each element in order; an exception from the action stops the walk
        /// and propagates.
        /// </summary>
        public static void ForEach<T>( IEnumerator <T> iterator, Action <T> action)
        {
            if( iterator == null )
                throw new ArgumentNullException( "iterator" );
            if( action == null )
                throw new ArgumentNullException( "action" );

            while( iterator.MoveNext() )
                action( iterator.Current );
        }

        public static T[] Reverse<T>( IEnumerable<T> collection )
        {
            if( collection == null )
                throw new ArgumentNullException( "collection" );

            using( var iterator = collection.GetEnumerator() )
                return Reverse( iterator );
        }

        public static T[] Reverse<T>( IEnumerator <T> iterator)
        {
            if( iterator == null )
                throw new ArgumentNullException( "iterator" );

            // Materializes the remaining elements with ToArray and reverses that array in place,
            // so the source is untouched.
            T[] result = ToArray( iterator );
            Array.Reverse( result );

            return result;
        }

        public static T[] Sort<T>( IEnumerable<T> collection )
        {
            if( collection == null )
                throw new ArgumentNullException( "collection" );

            using( var iterator = collection.GetEnumerator() )
                return Sort( iterator );
        }

        public static T[] Sort<T>( IEnumerator <T> iterator)
        {
            if( iterator == null )
                throw new ArgumentNullException( "iterator" );

            T[] result = ToArray( iterator );
            // Array.Sort uses the default comparer, so it throws InvalidOperationException when
            // the elements do not implement IComparable; the sort is not stable.
            Array.Sort( result );

            return result;
        }

        public static T[] ToArray<T>( IEnumerable <T> collection)
        {
            if( collection == null )
                throw new ArgumentNullException( "collection" );

            using( var iterator = collection.GetEnumerator() )
                return ToArray( iterator );
        }

        public static T[] ToArray<T>( IEnumerator <T> iterator)
        {
            if( iterator == null )
                throw new ArgumentNullException( "iterator" );

            // Buffers into a List<T> because the count is not known in advance, then copies to a
            // right-sized array.
            var result = new List<T>();
            while( iterator.MoveNext() )
                result.Add( iterator.Current );

            return result.ToArray();
        }

        /// <summary>
        /// Returns a new List&lt;T&gt; on each call, so callers may change it without affecting the
        /// source.
        /// </summary>
        public static List<T> ToList<T>( IEnumerable <T> collection)
        {
            if( collection == null )
                throw new ArgumentNullException( "collection" );

            using( var iterator = collection.GetEnumerator() )
                return ToList( iterator );
        }

        public static List<T> ToList<T>( IEnumerator <T> iterator)
        {
            if( iterator == null )
                throw new ArgumentNullException( "iterator" );

            List<T> result = new List<T>();
            while( iterator.MoveNext() )
                result.Add( iterator.Current );

            return result;
        }

        public static bool TrueForAll<T>( IEnumerable<T> collection, Predicate <T> match )
        {
            if( collection == null )
                throw new ArgumentNullException( "collection" );
            if( match == null )
                throw new ArgumentNullException( "match" );

            using( var iterator = collection.GetEnumerator() )
                return TrueForAll(iterator, match);
        }

        public static bool TrueForAll<T>( IEnumerator <T> iterator, Predicate <T> match)
        {
            if( iterator == null )
                throw new ArgumentNullException( "iterator" );
            if( match == null )
                throw new ArgumentNullException( "match" );
                
            // Returns false at the first failing element; an empty sequence gives true.
            while( iterator.MoveNext() )
                if( !match( iterator.Current ) )
                    return false;

            return true;
        }

		// The Where function enumerates a collection and returns an IEnumerable for all of the items in the
		// collection that pass a supplied predicate.
        public static IEnumerable<T> Where<T>( IEnumerable<T> collection, Predicate<T> predicate)
        {
            if( collection == null )
                throw new ArgumentNullException( "collection" );
            if( predicate == null )
                throw new ArgumentNullException( "predicate" );

            // The items are copied into a list before the using block disposes the enumerator, so
            // the returned sequence does not depend on it.
            using( var iterator = collection.GetEnumerator() )
                return Where( iterator, predicate );
        }

        public static IEnumerable<T> Where<T>( IEnumerator<T> iterator, Predicate <T> predicate)
        {
            // The result is a List<T> built eagerly in source order, not a deferred sequence.
            IList<T> list = new List<T>();

            while( iterator.MoveNext() )
                if( predicate( iterator.Current ) )
                    list.Add( iterator.Current );

            return list;
        }
    }
}
