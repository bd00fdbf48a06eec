/*
 * Reports whether a given Office range is dirty.
 */
using MelmeFen.Office;

namespace MelmeFen.Realtime
{
    public interface IEditorDirtyChecker
    {
        bool IsDirty(IOfficeRange current);
    }
}
