/*
 * Splits a Chrome-hosted editor's accessibility tree into paragraphs, one per text node that
 * qualifies. A textarea editor yields its whole document accessible as a single paragraph. Other
 * editors are walked depth-first from the document's children, and GetParagraphInfo decides
 * whether each text node is a paragraph and whether to skip its subtree. Slite and Quill get their
 * own rules for skipped blocks and list items. Paragraphs are produced lazily, so the tree is only
 * walked as far as the caller enumerates.
 */
using System.Collections.Generic;
using System.Linq;
using A2 = ManagedIAccessible2.Accessible2;
using A = ManagedIAccessible2.Accessible;
using Text = ManagedIAccessible2.AccessibleText;
using Hypertext = ManagedIAccessible2.AccessibleHypertext;
using PRITENOTextObjectModel;
using AutomationCommon;
using ManagedIAccessible2;

namespace IA2Text
{
    internal partial class ChromeParagraphExtractor : IParagraphExtractor
    {
        public ChromeParagraphExtractor(ChromeDocument document)
        {
            _document = document;
        }

        public IEnumerable<IA2Paragraph> GetParagraphs()
        {
            if (_document.HtmlEditorType == HtmlEditorType.Textarea)
            {
                return GetParagraphsTextarea();
            }
            return GetParagraphsDefault();
        }

        private IEnumerable<IA2Paragraph> GetParagraphsTextarea()
        {
            // The single paragraph covers the whole document accessible and is never marked as a
            // list item.
            yield return new IA2Paragraph(_document.Accessible, false, _document);
        }

        private IEnumerable<IA2Paragraph> GetParagraphsDefault()
        {
            return GetDescendantParagraphs(_document.Accessible, true);
        }

        /// <summary>
        /// Only the document's direct children are called with topLevel true, and recursive calls
        /// always pass false.
        /// </summary>
        private IEnumerable<IA2Paragraph> GetDescendantParagraphs(ManagedIAccessible2.Accessible ancestor, bool topLevel)
        {
            foreach (var child in ancestor.GetChildren())
            {
                // The child is disposed when this iteration ends, which is after any of its
                // descendants have been yielded.
                using (child)
                {
                    var childText = child.AsAccessibleText();
                    // Nodes without a text interface are dropped together with their whole
                    // subtree.
                    if (childText == null)
                    {
                        continue;
                    }

                    bool paraCreated = false;
                    bool skipDescendants;
                    var paraInfo = GetParagraphInfo(new AccessibleTextInfo(childText), topLevel, out skipDescendants);
                    if (paraInfo != null)
                    {
                        yield return new(childText, paraInfo.IsListItem, _document);
                        paraCreated = true;
                    }

                    // A node that became a paragraph is not searched further, so nested blocks are
                    // not emitted twice. A non-paragraph node is searched unless the editor rules
                    // set skipDescendants.
                    if (!paraCreated && !skipDescendants)
                    {
                        foreach (var paragraph in GetDescendantParagraphs(child, false))
                        {
                            yield return paragraph;
                        }
                    }
                }
            }
        }

        private partial class ParagraphInfo
        {
            /// <summary>
            /// Compared against the node's role to mark a paragraph as a list item.
            /// </summary>
            private const int ROLE_SYSTEM_LISTITEM = 0x22;

            public ParagraphInfo(AccessibleTextInfo accInfo)
            {
                AccInfo = accInfo;
            }            

            public virtual bool IsListItem => AccInfo.Role == ROLE_SYSTEM_LISTITEM;
        }

        private class SliteParagraphInfo : ParagraphInfo
        {
            public SliteParagraphInfo(AccessibleTextInfo accInfo) : base(accInfo)
            {
            }

            public override bool IsListItem
            {
                get
                {
                    // Slite list items also count when they carry this class, even if their role
                    // is not the list-item role.
                    return base.IsListItem || AccInfo.HasClass("slite-editor-list-item");
                }
            }
        }

        private ParagraphInfo GetParagraphInfo(AccessibleTextInfo accInfo, bool topLevel, out bool skipDescendants)
        {
            skipDescendants = false;

            var display = accInfo.GetAttribute("display");
            if (display == "block" || display == "list-item")
            {
                if (accInfo.HasState(IAccessible2Lib.IA2States.IA2_STATE_EDITABLE) && accInfo.NCharacters > 0)
                {
                    if (_document.Application.EditorInfo.App == EditorApp.Slite)
                    {
                        return GetParagraphInfoSlite(accInfo, topLevel, out skipDescendants);
                    }
                    else if (!accInfo.Text.All(c => c == '\uFFFC'))
                    {
                        return _document.HtmlEditorType switch
                        {
                            HtmlEditorType.Quill => GetParagraphInfoQuill(accInfo, topLevel, out skipDescendants),
                            _ => new ParagraphInfo(accInfo),
                        };
                    }
                }
            }

            return null;
        }

        private ParagraphInfo GetParagraphInfoSlite(AccessibleTextInfo accInfo, bool topLevel, out bool skipDescendants)
        {
            skipDescendants = false;

            // Top-level Slite nodes without an id are skipped along with everything beneath them.
            if (topLevel && string.IsNullOrEmpty(accInfo.GetAttribute("id")))
            {
                skipDescendants = true;
                return null;
            }

            // Code containers and the fixed placeholder text are excluded, including their
            // subtree.
            if (accInfo.HasClass("note-editor-code-container") || accInfo.Text == "\u200B\nClick here to start writing")
            {
                skipDescendants = true;
                return null;
            }

            if (accInfo.HasClass("slite-editor-block"))
            {
                return new SliteParagraphInfo(accInfo);
            }
            else if (accInfo.Text.All(c => c == '\uFFFC'))
            {
                return null;
            }
            else
            {
                return new SliteParagraphInfo(accInfo);
            }
        }

        private ParagraphInfo GetParagraphInfoQuill(AccessibleTextInfo accInfo, bool topLevel, out bool skipDescendants)
        {
            skipDescendants = false;

            // Quill code blocks are left out entirely, contents included.
            if (accInfo.HasClass("ql-code-block"))
            {
                skipDescendants = true;
                return null;
            }
            return new ParagraphInfo(accInfo);
        }
    }
}
