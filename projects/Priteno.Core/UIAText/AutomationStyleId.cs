namespace UIAText
{
    /// <summary>
    /// The style of a text range, as UI Automation's StyleId text attribute (40034) gives it (the StyleId_* values).
    /// </summary>
    public enum AutomationStyleId
    {
        Heading1 = 70001,
        Heading2 = 70002,
        Heading3 = 70003,
        Heading4 = 70004,
        Heading5 = 70005,
        Heading6 = 70006,
        Heading7 = 70007,
        Heading8 = 70008,
        Heading9 = 70009,
        Title = 70010,
        Subtitle = 70011,
        Normal = 70012,
        BulletedList = 70015,
        NumberedList = 70016,
    }
}
