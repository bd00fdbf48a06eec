namespace TelroRia.SDK.Model
{
    /// <summary>
    /// Whether a tag's suggestions need a premium account
    /// </summary>
    public enum PremiumDocTagState
    {
        NoPremium = 0
    }
}
