/*
 * Splits a sequence into runs of consecutive items that share a key, unlike Enumerable.GroupBy,
 * which gathers equal keys from the whole sequence into one group. WithAdjacentGrouping wraps any
 * sequence as an IAdjacentGrouping, so a GroupBy call on the result binds to the extension below,
 * which walks the source once and yields a Grouping each time the key changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelreRen.Helper
{ 
    internal class WrappedAdjacentGrouping<T> : IAdjacentGrouping<T>
    {
        public IEnumerable<T> Wrapped { get; set; }
        public IEnumerator<T> GetEnumerator()
        {
            return Wrapped.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    internal class Grouping<K, T> : IGrouping<K, T>
    {
        /// <summary>
        /// Gets the key for this Grouping
        /// </summary>
        public K Key { get; set; }

        /// <summary>
        /// The collection of elements within this group
        /// </summary>
        public IEnumerable<T> Elements;

        public IEnumerator<T> GetEnumerator()
        {
            return Elements.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    internal static class MovingExtensions
    {
        public static IAdjacentGrouping<T> WithAdjacentGrouping<T>(this IEnumerable<T> e)
        {
            return new WrappedAdjacentGrouping<T> { Wrapped = e };
        }

        /// <summary>
        /// This runs lazily, only when the result is enumerated, and keys count as equal when
        /// CompareTo returns 0. For example, keys A, A, B, A give the groups A(2), B(1), A(1), and
        /// an empty source yields no groups.
        /// </summary>
        public static IEnumerable<IGrouping<K, T>> GroupBy<T, K>(this IAdjacentGrouping<T> source, Func<T, K> keySelector) where K : IComparable
        {
            IGrouping<K, T> result;
            List<T> itemBuffer = new List<T>();
            var sourceEnumerator = source.GetEnumerator();
            if (sourceEnumerator.MoveNext())
            {
                // last starts as the first key, so the first item joins the buffer instead of
                // closing an empty group.
                var last = keySelector(sourceEnumerator.Current);
                K current;
                do
                {
                    current = keySelector(sourceEnumerator.Current);
                    if (current.CompareTo(last) != 0)
                    {
                        result = new Grouping<K, T> { Elements = itemBuffer, Key = last };
                        yield return result;
                        last = current;
                        // A new list is needed because the group just yielded still holds the old
                        // buffer.
                        itemBuffer = new List<T>();
                    }
                    itemBuffer.Add(sourceEnumerator.Current);
                } while (sourceEnumerator.MoveNext());

                // The last run is never closed inside the loop, so it is emitted here.
                result = new Grouping<K, T> { Elements = itemBuffer, Key = last };
                yield return result;
            }
        }
    }
}
