/*
 * Creates numberToRun independent TimerJob instances with the same interval, token and callback,
 * and disposes them together. Each job has its own timer, so with three jobs the callback can be
 * running up to three times at once.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace MelmeFen.Utils;

internal class TimerJobs : IDisposable
{
    private TimerJob[] _jobs;

    public TimerJobs(string taskName, string documentName, int intervalMilliseconds, CancellationToken cancellationToken, Action<CancellationToken> callback, int numberToRun)
    {
        // A count of zero gives an empty array and no jobs; a negative count makes the array
        // creation throw.
        _jobs = new TimerJob[numberToRun];

        for (var a = 0; a < _jobs.Length; a++)
        {
            _jobs[a] = new TimerJob(taskName, documentName, intervalMilliseconds, cancellationToken, callback);
        }
    }

    public TimerJobs(string taskName, string documentName, int intervalMilliseconds, CancellationToken cancellationToken, Func<CancellationToken, Task> callback, int numberToRun)
    {
        _jobs = new TimerJob[numberToRun];

        for (var a = 0; a < _jobs.Length; a++)
        {
            _jobs[a] = new TimerJob(taskName, documentName, intervalMilliseconds, cancellationToken, callback);
        }
    }

    public void Dispose()
    {
        if (_jobs != null)
        {
            foreach (var job in _jobs)
            {
                job.Dispose();
            }

            // Clearing the array makes later Dispose calls do nothing.
            _jobs = null;
        }
    }
}
