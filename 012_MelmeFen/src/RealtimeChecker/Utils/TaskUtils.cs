/*
 * TaskEx.CompletedTask returns Task.Delay(0) on each read; a zero delay gives a task that has
 * already completed.
 */
using System.Collections.Concurrent;
using System.Dynamic;
using System.Media;
using System.Threading.Tasks;
using System.Windows;
using MelmeFen.Utils;
using log4net;

namespace MelmeFen.Utils
{
    public static class TaskEx
    {
        /// <summary>
        /// A completed Task object.
        /// </summary>
        public static Task CompletedTask => Task.Delay(0);
    }
}
