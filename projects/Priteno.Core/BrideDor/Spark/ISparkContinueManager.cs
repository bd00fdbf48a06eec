using System;

namespace BrideDor.Spark
{
    /// <summary>The "Spark" (continue writing) button and hotkey of an editor.</summary>
    public interface ISparkContinueManager : IDisposable
    {
    }
}
