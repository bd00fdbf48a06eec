namespace MelmeFen.ViewModels
{
    public enum LanguageFilter
    {
        None = 0,
        English = 1,
        German = 2,
        All = 3 // no filter: every language
    }
}
