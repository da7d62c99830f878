// Stand-in for UniLinq (LINQ for Unity): the query methods the game calls, handed on to System.Linq.
using System;
using System.Collections.Generic;
using System.Linq;
using L = System.Linq.Enumerable;

namespace UniLinq
{
    public static class Enumerable
    {
        public static IEnumerable<int> Range(int start, int count) => L.Range(start, count);

        public static IEnumerable<T> Where<T>(this IEnumerable<T> source, Func<T, bool> predicate) => L.Where(source, predicate);
        public static IEnumerable<R> Select<T, R>(this IEnumerable<T> source, Func<T, R> selector) => L.Select(source, selector);
        public static IEnumerable<R> SelectMany<T, R>(this IEnumerable<T> source, Func<T, IEnumerable<R>> selector) => L.SelectMany(source, selector);
        public static IEnumerable<R> SelectMany<T, C, R>(this IEnumerable<T> source, Func<T, IEnumerable<C>> collectionSelector, Func<T, C, R> resultSelector) => L.SelectMany(source, collectionSelector, resultSelector);
        public static IEnumerable<R> GroupJoin<T, I, K, R>(this IEnumerable<T> outer, IEnumerable<I> inner, Func<T, K> outerKey, Func<I, K> innerKey, Func<T, IEnumerable<I>, R> resultSelector) => L.GroupJoin(outer, inner, outerKey, innerKey, resultSelector);
        public static IEnumerable<R> Join<T, I, K, R>(this IEnumerable<T> outer, IEnumerable<I> inner, Func<T, K> outerKey, Func<I, K> innerKey, Func<T, I, R> resultSelector) => L.Join(outer, inner, outerKey, innerKey, resultSelector);
        public static IEnumerable<T> DefaultIfEmpty<T>(this IEnumerable<T> source) => L.DefaultIfEmpty(source);

        public static IOrderedEnumerable<T> OrderBy<T, K>(this IEnumerable<T> source, Func<T, K> keySelector) => L.OrderBy(source, keySelector);
        public static IOrderedEnumerable<T> OrderByDescending<T, K>(this IEnumerable<T> source, Func<T, K> keySelector) => L.OrderByDescending(source, keySelector);
        public static IOrderedEnumerable<T> ThenBy<T, K>(this IOrderedEnumerable<T> source, Func<T, K> keySelector) => L.ThenBy(source, keySelector);
        public static IOrderedEnumerable<T> ThenByDescending<T, K>(this IOrderedEnumerable<T> source, Func<T, K> keySelector) => L.ThenByDescending(source, keySelector);

        public static IEnumerable<T> Distinct<T>(this IEnumerable<T> source) => L.Distinct(source);
        public static IEnumerable<T> Union<T>(this IEnumerable<T> first, IEnumerable<T> second) => L.Union(first, second);
        public static bool SequenceEqual<T>(this IEnumerable<T> first, IEnumerable<T> second) => L.SequenceEqual(first, second);
        public static bool Contains<T>(this IEnumerable<T> source, T value) => L.Contains(source, value);

        public static T First<T>(this IEnumerable<T> source) => L.First(source);
        public static T First<T>(this IEnumerable<T> source, Func<T, bool> predicate) => L.First(source, predicate);
        public static T FirstOrDefault<T>(this IEnumerable<T> source) => L.FirstOrDefault(source);
        public static T FirstOrDefault<T>(this IEnumerable<T> source, Func<T, bool> predicate) => L.FirstOrDefault(source, predicate);
        public static T ElementAt<T>(this IEnumerable<T> source, int index) => L.ElementAt(source, index);
        public static T Max<T>(this IEnumerable<T> source) => L.Max(source);

        public static int Count<T>(this IEnumerable<T> source) => L.Count(source);
        public static int Count<T>(this IEnumerable<T> source, Func<T, bool> predicate) => L.Count(source, predicate);
        public static bool Any<T>(this IEnumerable<T> source) => L.Any(source);
        public static bool Any<T>(this IEnumerable<T> source, Func<T, bool> predicate) => L.Any(source, predicate);
        public static bool All<T>(this IEnumerable<T> source, Func<T, bool> predicate) => L.All(source, predicate);

        public static T[] ToArray<T>(this IEnumerable<T> source) => L.ToArray(source);
        public static List<T> ToList<T>(this IEnumerable<T> source) => L.ToList(source);
        public static Dictionary<K, V> ToDictionary<T, K, V>(this IEnumerable<T> source, Func<T, K> keySelector, Func<T, V> elementSelector) => L.ToDictionary(source, keySelector, elementSelector);
    }
}
