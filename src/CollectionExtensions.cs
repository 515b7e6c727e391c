namespace MigemizeWindows
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// コレクションの拡張メソッド.
    /// </summary>
    internal static class CollectionExtensions
    {
        /// <summary>
        /// 各要素に処理を行う.
        /// </summary>
        /// <typeparam name="T">要素の型.</typeparam>
        /// <param name="source">要素の列.</param>
        /// <param name="action">各要素に行う処理.</param>
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
            {
                action(item);
            }
        }

        /// <summary>
        /// キューが空かどうか.
        /// </summary>
        /// <typeparam name="T">要素の型.</typeparam>
        /// <param name="queue">キュー.</param>
        /// <returns>空ならtrue.</returns>
        public static bool IsEmpty<T>(this Queue<T> queue)
        {
            return queue.Count == 0;
        }
    }
}
