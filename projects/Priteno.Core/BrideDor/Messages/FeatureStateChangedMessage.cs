namespace BrideDor.Messages
{
    /// <summary>
    /// Sent by <see cref="FeatureToggleManager"/> when a feature toggle was switched on or off.
    /// </summary>
    public class FeatureStateChangedMessage
    {
        public FeatureStateChangedMessage(string featureName)
        {
            FeatureName = featureName;
        }

        public string FeatureName { get; }
    }
}
