/// <summary>
/// Holds two internal string constants named FodyVersion and ModuleInit.
/// </summary>
internal class ProcessedByFody
{
    internal const string FodyVersion = "2.0.0";
    internal const string ModuleInit = "1.6.0";
}
