/*
 * Declares two enumerations, framework kinds with Unknown as the zero default, and text change
 * actions.
 */
namespace IA2Text;

public enum IA2Framework
{
    Unknown,
    Chrome,
    Gecko,
    LibreOffice
}

public enum TextChangeAction
{
    Inserted,
    Removed,
    Updated
}
