using System;

namespace ZallaFen
{
    /// <summary>A thread (the automation thread) stopped answering.</summary>
    public class ThreadHungException : Exception
    {
        public ThreadHungException(int managedThreadId, string message) : base(message)
        {
            ManagedThreadId = managedThreadId;
        }

        public int ManagedThreadId { get; }
    }

    /// <summary>The automation thread did not finish initializing in time.</summary>
    public class InitializationTimeoutException : TimeoutException
    {
        public InitializationTimeoutException(int managedThreadId)
            : base($"The automation thread ({managedThreadId}) did not initialize in time")
        {
            ManagedThreadId = managedThreadId;
        }

        public int ManagedThreadId { get; }
    }
}
