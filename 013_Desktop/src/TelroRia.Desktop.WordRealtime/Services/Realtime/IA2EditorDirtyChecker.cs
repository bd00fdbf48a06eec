/*
 * Reports every range as not dirty, whatever range is passed in.
 */
using AutomationCommon;
using MelmeFen.Office;
using PRITENOTextObjectModel;
using UIAText;

namespace MelmeFen.Realtime {
    public class IA2EditorDirtyChecker : IEditorDirtyChecker {
        public bool IsDirty(IOfficeRange current) {
            return false;
        }
    }
}
