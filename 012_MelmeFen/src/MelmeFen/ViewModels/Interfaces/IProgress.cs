/*
 * Reports progress as status text, step and percentage, and runs an async function with a
 * cancellation source.
 */
using System;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace MelmeFen.ViewModels.Interfaces
{
    [Obfuscation(Exclude = true)]
    public interface IProgress
    {
        void UpdateStatus(string status, int step, double percentage);
        Task Execute(Func<Task> function, CancellationTokenSource cancel);
    }
}
