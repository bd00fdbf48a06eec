using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Priority_Queue;

namespace MelmeFen.Utils
{
    /* Memoization concept

    You can use this extension method to convert a pure function that returns TReturn to a memoized version that caches the
    function's result and returns it for the same arguments.

     */

    public static class ExtensionUtils
    {
        /// <summary>
        /// Calculates the standard deviation for a collection/array of numbers.
        /// </summary>
        /// <param name="values">Collection of numbers.</param>
        /// <param name="average">Average for the collection of numbers.</param>
        public static double StdDev(this IEnumerable<double> values, out double average)
        {
            var ret = 0d;
            average = 0d;
            var doubles = values as double[] ?? values.ToArray();
            if (doubles.Any())
            {
                var avg = doubles.Average();
                average = avg;
                ret = Math.Sqrt(doubles.Sum(d => Math.Pow(d - avg, 2)) / (doubles.Count() - 1));
            }

            return ret;
        }

        /// <summary>
        /// Returns the index of the first element of the list that satisfies the condition specified by predicate, or -1 if there was no such element.
        /// </summary>
        /// <typeparam name="T">Sequence element type.</typeparam>
        public static int FindIndex<T>(this IReadOnlyList<T> self, Func<T, bool> where)
        {
            for (var i = 0; i < self.Count; ++i)
            {
                if (where(self[i])) return i;
            }
            return -1;
        }

        /// <summary>
        /// Searches for an element that matches the conditions defined by the specified predicate,
        /// and returns the last occurrence within the entire list.
        /// </summary>
        /// <param name="match">The predicate that defines the conditions of the element to search for.</param>
        public static T FindLast<T>(this IReadOnlyList<T> self, Func<T, bool> match)
        {
            if (self == null)
            {
                throw new ArgumentNullException("self");
            }

            if (match == null)
            {
                throw new ArgumentNullException(nameof(match));
            }

            for (var i = self.Count - 1; i >= 0; --i)
            {
                var item = self[i];
                if (match(item))
                {
                    return item;
                }
            }

            return default(T);
        }

        #region PointF extensions

        /// <summary>
        /// Inverts the value of the structure where 1.0 / X and 1.0 / Y.
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public static PointF Invert(this PointF point)
        {
            return new PointF(1 / point.X, 1 / point.Y);
        }
        #endregion

        #region Memoize

        // ReSharper disable AssignNullToNotNullAttribute

        /// <summary>
        /// Converts a function to a memoized version that caches the function's result and returns it for the same
        /// arguments.
        /// </summary>
        public static Func<T[]> Memoize<T>(
            this Func<T[]>                           function)
        {
            var map = new Dictionary<string, T[]>();
            return () =>
            {
                string key = typeof(T).FullName;
                if (map.TryGetValue(key, out var value))
                {
                    return value;
                }

                value = function();
                map.Add(key, value);
                return value;
            };
        }

        /// <summary>
        /// Converts a function to a memoized version that caches the function's result and returns it for the same
        /// arguments.
        /// </summary>
        internal static Func<T1, TReturn> Memoize<T1, TReturn>(
            this Func<T1, TReturn>                           function)
        {
            var map = new Dictionary<T1, TReturn>();
            return x =>
            {
                if (map.TryGetValue(x, out var value))
                {
                    return value;
                }

                value = function(x);
                map.Add(x, value);
                return value;
            };
        }

        // ReSharper restore AssignNullToNotNullAttribute

        #endregion

        #region Task extensions

        /// <summary>
        /// Detects whether the specified task is already completed and makes sure it
        /// throws a <see cref="TimeoutException"/> if it has not completed after the
        /// specified <see cref="TimeSpan">timeout</see>.
        /// </summary>
        public static async Task TimeoutAfter(
            this Task task,
            TimeSpan  timeout)
        {
            if (task.IsCompleted || (timeout == Timeout.InfiniteTimeSpan))
            {
                // Either task is completed or timeout is set on infinite.
                // In either case, we should simply await the task it self.
                await task;
                return;
            }

            var cts = new CancellationTokenSource();
            if (task == await Task.WhenAny(task, Task.Delay(timeout, cts.Token)))
            {
                // Task completed within the timeout.
                // Cancel the timeout task so we can stop the timer.
                cts.Cancel();
                await task; // Very important in order to propagate exceptions.
            }
            else
            {
                // Timeout has been reached.
                throw new TimeoutException();
            }
        }

        /// <summary>
        /// Detects whether the specified task is already completed and makes sure it
        /// throws a <see cref="TimeoutException"/> if it has not completed after the
        /// specified <see cref="TimeSpan">timeout</see>.
        /// </summary>
        public static async Task<TResult> TimeoutAfter<TResult>(
            this Task<TResult> task,
            TimeSpan           timeout)
        {
            if (task.IsCompleted || (timeout == Timeout.InfiniteTimeSpan))
            {
                // Either task is completed or timeout is set on infinite.
                // In either case, we should simply await the task it self.
                return await task;
            }

            var cts = new CancellationTokenSource();
            if (task == await Task.WhenAny(task, Task.Delay(timeout, cts.Token)))
            {
                // Task completed within the timeout.
                // Cancel the timeout task so we can stop the timer.
                cts.Cancel();

                // Return the result.
                return await task; // Very important in order to propagate exceptions.
            }

            throw new TimeoutException();
        }
        #endregion

        public static async Task WithCancellation(this Task task, CancellationToken cancellationToken)
        {
            var tcs = new TaskCompletionSource<bool>();
            using (cancellationToken.Register(static s => ((TaskCompletionSource<bool>) s).TrySetResult(true), tcs))
            {
                if (task != await Task.WhenAny(task, tcs.Task))
                    throw new OperationCanceledException(cancellationToken);
            }

            await task;
        }

        public static async Task<TResult> WithCancellation<TResult>(this Task<TResult> task, CancellationToken cancellationToken)
        {
            var tcs = new TaskCompletionSource<bool>();
            using (cancellationToken.Register(static s => ((TaskCompletionSource<bool>) s).TrySetResult(true), tcs))
            {
                if (task != await Task.WhenAny(task, tcs.Task))
                    throw new OperationCanceledException(cancellationToken);
            }

            return await task;
        }

        #region TaskFactory extensions

        /// <summary>
        /// A convenient wrapper over the StartNew() method that accepts a System.Func function
        /// instead of a System.Action to specifically run async functions because the
        /// StartNew() method does not support this out of the box. Unfortunately Task.Run()
        /// doesn't propagate thread-local variables like Thread.CurrentCulture, so that required
        /// the manual implementation.
        /// </summary>
        public static Task<TResult> StartNewWithPersistedCulture<TResult>(
            this TaskFactory taskFactory,
            Func<TResult> function,
            CancellationToken cancellationToken = default,
            TaskCreationOptions creationOptions = TaskCreationOptions.None)
        {
            if (taskFactory == null)
            {
                throw new ArgumentNullException(nameof(taskFactory));
            }

            if (function == null)
            {
                throw new ArgumentNullException(nameof(function));
            }

            var currentCulture = Thread.CurrentThread.CurrentCulture;
            var currentUiCulture = Thread.CurrentThread.CurrentUICulture;

            return taskFactory.StartNew(() =>
                {
                    Thread.CurrentThread.CurrentCulture = currentCulture;
                    Thread.CurrentThread.CurrentUICulture = currentUiCulture;
                    return function();
                },
                cancellationToken,
                creationOptions,
                TaskScheduler.Default);
        }

        /// <summary>
        /// A convenient wrapper over the StartNew() method that runs an action while
        /// propagating the current culture. Unfortunately Task.Run()
        /// doesn't propagate thread-local variables like Thread.CurrentCulture, so that
        /// required the manual implementation.
        /// </summary>
        public static Task StartNewWithPersistedCulture(
            this TaskFactory taskFactory,
            Action action,
            CancellationToken cancellationToken = default,
            TaskCreationOptions creationOptions = TaskCreationOptions.None)
        {
            if (taskFactory == null)
            {
                throw new ArgumentNullException(nameof(taskFactory));
            }

            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }

            var currentCulture = Thread.CurrentThread.CurrentCulture;
            var currentUiCulture = Thread.CurrentThread.CurrentUICulture;

            return taskFactory.StartNew(() =>
                {
                    Thread.CurrentThread.CurrentCulture = currentCulture;
                    Thread.CurrentThread.CurrentUICulture = currentUiCulture;
                    action();
                },
                cancellationToken,
                creationOptions,
                TaskScheduler.Default);
        }
        #endregion

        #region Collections

        /// <summary>
        /// Performs the specified action for each element in the sequence.
        /// </summary>
        /// <param name="action">The System.Action delegate to perform on each element of the sequence.</param>
        /// <typeparam name="T">Sequence element type.</typeparam>
        public static void ForEach<T>(this IEnumerable<T> enumerable, Action<T> action)
        {
            if (enumerable == null)
            {
                throw new ArgumentNullException(nameof(enumerable));
            }

            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }

            foreach (var item in enumerable)
            {
                action(item);
            }
        }

        /// <summary>
        /// Converts a List to an observable collection.
        /// </summary>
        /// <typeparam name="T">Sequence element type.</typeparam>
        public static ObservableCollection<T> ToObservableCollection<T>(this List<T> list)
        {
            return new ObservableCollection<T>(list);
        }

        /// <summary>
        /// Converts a collection of objects implementing IEnumerable to an observable collection.
        /// </summary>
        /// <typeparam name="T">Sequence element type.</typeparam>
        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> collection)
        {
            return new ObservableCollection<T>(collection);
        }
        #endregion System

        #region string length

        /// <summary>
        /// Gets the length of a string in actual text
        /// characters, that is, accounting for Unicode surrogate
        /// pairs, zero-width combining modifiers, etc.
        /// </summary>
        public static int GetLengthInTextElements(
            this string s)
        {
            if (s == null)
            {
                throw new ArgumentNullException("s");
            }

            if (s.Length == 0)
            {
                return 0;
            }

            return new StringInfo(s).LengthInTextElements;
        }

        /// <summary>
        /// Gets the length of a string builder in actual text
        /// characters, that is, accounting for Unicode surrogate
        /// pairs, zero-width combining modifiers, etc.
        /// </summary>
        public static int GetLengthInTextElements(
            this StringBuilder sb)
        {
            if (sb == null)
            {
                throw new ArgumentNullException("sb");
            }

            if (sb.Length == 0)
            {
                return 0;
            }

            return new StringInfo(sb.ToString()).LengthInTextElements;
        }

        /// <summary>
        /// Gets a substring of a string, beginning
        /// at a specified text element.
        /// </summary>
        public static string SubstringByTextElements(
            this string s,
            int startingTextElement)
        {
            if (s == null)
            {
                throw new ArgumentNullException("s");
            }

            return new StringInfo(s).SubstringByTextElements(startingTextElement);
        }

        /// <summary>
        /// Gets a substring of a string, beginning
        /// at the specified text element and which
        /// contains a specified number of text elements.
        /// </summary>
        public static string SubstringByTextElements(
            this string s,
            int startingTextElement,
            int lengthInTextElements)
        {
            if (s == null)
            {
                throw new ArgumentNullException("s");
            }

            return new StringInfo(s).SubstringByTextElements(startingTextElement, lengthInTextElements);
        }

        public static bool IsNullOrEmpty(this StringInfo info)
        {
            return info == null || info.String.Length == 0;
        }

        /// <summary>
        /// Checks if a given string is null or empty. If it is empty, it uses a default value else the original string.
        /// </summary>
        public static string DefaultIfNullOrEmpty(this string s, string defaultValue)
        {
            if (string.IsNullOrEmpty(s))
            {
                return defaultValue;
            }

            return s;
        }

        /// <summary>
        /// Sets all newlines to placeholder.
        /// </summary>
        public static string MergeNewlines(this string s, string newlineReplacement)
        {
            return Regex.Replace(s, "\\r\\n|\\r|\\n+", newlineReplacement);
        }

        /// <summary>
        /// Tries to split textual emoji out of string.
        /// </summary>
        /// <remarks>
        /// Text emoji could comprise of several code points, for example
        /// 🇬🇧 (flag emoji) consists of two Unicode characters U+1F1EC U+1F1E7.
        /// 👨‍👨‍👧‍👧 (family) consists of 7 code points: U+1F468 U+200D U+1F468 U+200D U+1F467 U+200D U+1F467
        /// 7️⃣ (keycap seven) consists of U+0037 U+FE0F U+20E3
        /// 👩‍🍳 (woman cook) consists of 3 code points: U+1F469 U+200D U+1F373
        ///
        /// These compounding can happen a number of ways with three main ones being
        /// zero-width combiner U+200D, variation selector FE0F and regional indicators 1F1E6..1F1FF
        /// </remarks>
        public static bool TrySplitLeadingEmoji(this string s, out string leadingEmoji, out string remainingText)
        {
            if (!string.IsNullOrEmpty(s))
            {
                var first = StringInfo.GetNextTextElement(s);
                if (first.IsEmoji())
                {
                    leadingEmoji = first;
                    remainingText = s.Substring(first.Length);
                    return true;
                }
            }

            leadingEmoji = string.Empty;
            remainingText = s;
            return false;
        }

        /// <summary>
        /// Quick check to see if input contains emoji
        /// </summary>
        public static bool IsEmoji(this string s)
        {
            return Regex.IsMatch(s, "[\\p{Cs}\\p{So}]");
        }

        /// <summary>
        /// Quickly get the word count using string.Split. 
        /// Does not consider contractions.
        /// Do not use if inaccurate word counts are not acceptable.
        /// </summary>
        public static int GetWordCount(this string input)
        {
            var result = 0;
            if (!string.IsNullOrWhiteSpace(input)){
                result = input.Split(new[] { ' ', '\n', '\r', '\t'}, StringSplitOptions.RemoveEmptyEntries).Length;
            }

            return result;
        }

        #endregion

        /// <summary>
        /// Convert a <see cref="Rectangle" /> to <see cref="Rect" />
        /// </summary>
        public static Rect ToRect(this Rectangle r)
        {
            return new Rect(r.X, r.Y, r.Width, r.Height);
        }

        public static bool TryPeek<TItem, TPriority>(this SimplePriorityQueue<TItem, TPriority> queue, out TItem item, out TPriority priority)
        {
            if (queue.TryFirst(out item))
            {
                return queue.TryGetPriority(item, out priority);
            }

            priority = default;
            return false;
        }
    }
}
