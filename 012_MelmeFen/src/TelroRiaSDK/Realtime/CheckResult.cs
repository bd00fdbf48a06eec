/*
 * Pairs the tags found by a check with the text statistics for that check.
 */
using MelmeFen.Realtime.Scores;

namespace MelmeFen.Realtime;

public class CheckResult
{
    public IExtendedDocTag[] Tags { get; set; }
    public ApiTextStats Stats { get; set; }
}
