namespace BrideDor
{
    /// <summary>
    /// The settings that the editors watch for changes; <see cref="PritenoSettings"/> implements it.
    /// </summary>
    public interface IPwaSettings
    {
        bool SparksOn { get; }
    }
}
