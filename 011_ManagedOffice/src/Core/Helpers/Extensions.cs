using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Word;
using PRITENOTextObjectModel;

namespace ManagedOffice
{
    /// <summary>
    /// Defines supporting methods for the object model.
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// Finds one element of the collection that satisfies a condition, disposing all other instances that don't
        /// satisfy it. This helps to prevent memory leaks on collections that "own" the returned objects.
        /// </summary>
        public static T FindAndDisposeNonMatches<T>(this IEnumerable<T> collection, Func<T, bool> match)
            where T : ManagedObject
        {
            if (collection == null) {
                throw new ArgumentNullException(nameof(collection));
            }
            if (match == null) {
                throw new ArgumentNullException(nameof(match));
            }

            foreach (var element in collection) {
                var dispose = true;
                try {
                    if (match(element)) {
                        dispose = false;
                        return element;
                    }
                } finally {
                    if (dispose) {
                        element.Dispose();
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the total word count for a document. This value is based on stored properties and will not be
        /// exact for a modified document.
        /// </summary>
        public static int GetWordCount(this ManagedDocument doc)
        {
            if (doc == null) {
                throw new ArgumentNullException(nameof(doc));
            }

            try {
                using (var docProperties = doc.BuiltInDocumentProperties) {
                    if (docProperties != null) {
                        using (var documentProperty = docProperties[WdBuiltInProperty.wdPropertyWords]) {
                            if (documentProperty != null) {
                                return (int)documentProperty.Value;
                            }
                        }
                    }
                }
            } catch {
                // Ignore errors here.
            }

            // Fall back to reading property directly from the document.
            using (var words = doc.Words) {
                return words.Count;
            }
        }
    }
}
