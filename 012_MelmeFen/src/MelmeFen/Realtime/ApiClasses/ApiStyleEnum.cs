/*
 * Writing styles passed to realtime checks; NotSet is the zero default.
 */
namespace MelmeFen.Realtime.ApiClasses
{
    public enum ApiStyleEnum
    {
        NotSet,
        General,
        Academic,
        Business,
        Technical,
        Creative,
        Casual,
        Web,
        Script
    }
}
