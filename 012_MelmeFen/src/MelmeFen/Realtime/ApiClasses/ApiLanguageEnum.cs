/*
 * Languages passed to realtime checks; EnUS, listed first, is the zero default.
 */
namespace MelmeFen.Realtime.ApiClasses
{
    public enum ApiLanguageEnum
    {
        //default is EnUS
        EnUS,
        EnUK,
        EnAU,
        EnCA,
        En,
        Es,
        Unknown
    }
}
