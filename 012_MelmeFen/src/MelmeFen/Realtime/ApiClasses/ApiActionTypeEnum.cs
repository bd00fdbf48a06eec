/*
 * Kinds of user action passed to IRealtimeApi.SendUserAction, such as ignoring or accepting a
 * suggestion.
 */
namespace MelmeFen.Realtime.ApiClasses
{
    public enum ApiActionTypeEnum
    {
        Ignore,
        Accept,
        AddToDictionary,
        AcceptThesaurus,
        OpenPopup,
        OpenHelp,
        AcceptAllInstancesStyleGuide,
        AcceptAllStyleGuide,
        StartSession
    }
}
