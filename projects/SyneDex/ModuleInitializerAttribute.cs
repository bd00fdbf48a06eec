// The C# 9 module initializer attribute, which net48 lacks: it marks the add-in's ModuleInitializer.Initialize to run when the
// add-in's assembly loads, as ModuleInit.Fody did with no weaver here.
namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}
