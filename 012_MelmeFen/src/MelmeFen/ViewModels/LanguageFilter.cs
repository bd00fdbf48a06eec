namespace MelmeFen.ViewModels
{
    public enum LanguageFilter
    {
        None = 0,
        English = 1,
        German = 2
    }
}
