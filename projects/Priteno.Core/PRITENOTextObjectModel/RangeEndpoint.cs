namespace PRITENOTextObjectModel
{
    /// <summary>
    /// One of the two endpoints of an <see cref="IRange"/>. The values are those of UI Automation's
    /// TextPatternRangeEndpoint (Start = 0, End = 1), so a cast converts between the two.
    /// </summary>
    public enum RangeEndpoint
    {
        Start = 0,
        End = 1,
    }
}
