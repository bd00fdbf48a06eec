/*
 * Turns an HTML editor's accessible tree into a sequence of IA2Paragraph objects. Input and
 * textarea editors yield the whole document as a single paragraph. Other editors are walked
 * depth-first, and GetParagraphInfo decides for each text-bearing child whether it becomes a
 * paragraph, whether its descendants are skipped, and whether the remaining siblings are skipped.
 * Per-app rules for Notion, Quip, Slite, Thunderbird and Teams, plus a Quill rule, filter out code
 * blocks, placeholders, menus and elements whose text holds only U+FFFC object replacement
 * characters. A ParagraphInfo subclass records whether each paragraph is a list item.
 */
using System.Collections.Generic;
using System.Linq;
using AutomationCommon;
using IAccessible2Lib;
using ManagedIAccessible2;

namespace IA2Text;

internal partial class HtmlParagraphExtractor : IParagraphExtractor
{
    private readonly HtmlDocument _document;

    /// <summary>
    /// The MSAA list item role value, compared with the cached Role to mark list-item paragraphs.
    /// </summary>
    private const int RoleSystemListItem = 34;

    private readonly Accessible2Info _documentAccessibleInfo;

    public HtmlParagraphExtractor(HtmlDocument document)
    {
        _document = document;
        _documentAccessibleInfo = document.Application.AccessibleInfo;
    }

    public IEnumerable<IA2Paragraph> GetParagraphs()
    {
        // The editor type chosen on the document decides between a single-paragraph result and the
        // tree walk.
        return _document.HtmlEditorType switch
        {
            HtmlEditorType.Input => GetParagraphsForInput(),
            HtmlEditorType.Textarea => GetParagraphsForTextarea(),
            _ => GetParagraphsDefault(),
        };
    }

    private IEnumerable<IA2Paragraph> GetParagraphsForInput()
    {
        yield return new IA2Paragraph(_document.Accessible, isListItem: false, _document);
    }

    private IEnumerable<IA2Paragraph> GetParagraphsForTextarea()
    {
        yield return new IA2Paragraph(_document.Accessible, isListItem: false, _document);
    }

    private IEnumerable<IA2Paragraph> GetParagraphsDefault()
    {
        return GetDescendantParagraphs(_document.Accessible, topLevel: true);
    }

    /// <summary>
    /// Result of classifying one element; its IsListItem value is handed to the IA2Paragraph being
    /// created.
    /// </summary>
    private class ParagraphInfo
    {
        public ParagraphInfo(AccessibleTextInfo accInfo)
        {
            AccInfo = accInfo;
        }

        public AccessibleTextInfo AccInfo { get; }

        public virtual bool IsListItem => AccInfo.Role == RoleSystemListItem;
    }

    private class SliteParagraphInfo : ParagraphInfo
    {
        public SliteParagraphInfo(AccessibleTextInfo accInfo) : base(accInfo) { }

        /// <summary>
        /// Slite list items can also be recognised by CSS class when their role is not the list
        /// item role.
        /// </summary>
        public override bool IsListItem => base.IsListItem || AccInfo.HasClass("slite-editor-list-item");
    }

    /// <summary>
    /// Yields paragraphs in document order. Each child is disposed once its paragraph or subtree
    /// has been handled. Children without a text interface are skipped together with their whole
    /// subtree.
    /// </summary>
    private IEnumerable<IA2Paragraph> GetDescendantParagraphs(Accessible ancestor, bool topLevel)
    {
        foreach (Accessible child in ancestor.GetChildren())
        {
            using (child)
            {
                AccessibleText accessibleText = child.AsAccessibleText();
                if (accessibleText != null)
                {
                    bool paraCreated = false;
                    bool skipDescendants = false;
                    bool skipRest = false;

                    // The wrapper is new for each child, so cached values such as Text and
                    // attributes are read fresh for each element.
                    ParagraphInfo info = GetParagraphInfo(new AccessibleTextInfo(accessibleText), topLevel, out skipDescendants, out skipRest);
                    if (info != null)
                    {
                        yield return new IA2Paragraph(accessibleText, info.IsListItem, _document);
                        paraCreated = true;
                    }

                    // Stops only the sibling loop at this level; the caller's loop over the
                    // parent's siblings continues.
                    if (skipRest)
                    {
                        break;
                    }

                    // An element that became a paragraph is not searched further, so text nested
                    // inside it is not emitted again.
                    if (!paraCreated && !skipDescendants)
                    {
                        foreach (IA2Paragraph para in GetDescendantParagraphs(child, topLevel: false))
                        {
                            yield return para;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Candidates must have display block or list-item, be editable and contain at least one
    /// character. The named apps go to their own rules. For other apps, text made only of U+FFFC
    /// gives null; otherwise Quill editors use the Quill rule and the rest become plain paragraphs.
    /// A null result with both flags false still lets the caller descend into the element.
    /// </summary>
    private ParagraphInfo GetParagraphInfo(AccessibleTextInfo accInfo, bool topLevel, out bool skipDescendants, out bool skipRest)
    {
        skipDescendants = false;
        skipRest = false;

        if (accInfo.GetAttribute("display") is "block" or "list-item")
        {
            if (accInfo.HasState(IA2States.IA2_STATE_EDITABLE) && accInfo.NCharacters > 0)
            {
                return _document.Application.EditorInfo.App switch
                {
                    EditorApp.Notion => GetParagraphInfoNotion(accInfo, topLevel, out skipDescendants),
                    EditorApp.Quip => GetParagraphInfoQuip(accInfo, topLevel, out skipDescendants),
                    EditorApp.Slite => GetParagraphInfoSlite(accInfo, topLevel, out skipDescendants),
                    EditorApp.Thunderbird => GetParagraphInfoThunderbird(accInfo, topLevel, out skipDescendants, out skipRest),
                    EditorApp.Teams => GetParagraphInfoTeams(accInfo, topLevel, out skipDescendants),
                    _ when !accInfo.Text.All(c => c == '\ufffc') => _document.HtmlEditorType switch
                    {
                        HtmlEditorType.Quill => GetParagraphInfoQuill(accInfo, topLevel, out skipDescendants),
                        _ => new ParagraphInfo(accInfo)
                    },
                    _ => null,
                };
            }
        }
        return null;
    }

    private ParagraphInfo GetParagraphInfoNotion(AccessibleTextInfo accInfo, bool topLevel, out bool skipDescendants)
    {
        skipDescendants = false;

        // Code blocks and menus are dropped together with their descendants.
        if (accInfo.HasClass("notion-code-block") || accInfo.GetAttribute("xml-roles") == "menu")
        {
            skipDescendants = true;
            return null;
        }

        if (accInfo.Text.All(c => c == '\ufffc'))
        {
            return null;
        }

        // Only elements with this class become paragraphs; other Notion blocks return null, so the
        // walk descends into them.
        if (accInfo.HasClass("notranslate"))
        {
            return new ParagraphInfo(accInfo);
        }

        return null;
    }

    private ParagraphInfo GetParagraphInfoQuip(AccessibleTextInfo accInfo, bool topLevel, out bool skipDescendants)
    {
        skipDescendants = false;

        // Code blocks are dropped together with their descendants; any other block with real text
        // becomes a paragraph.
        if (accInfo.GetAttribute("roledescription") == "Code Block")
        {
            skipDescendants = true;
            return null;
        }

        if (accInfo.Text.All(c => c == '\ufffc'))
        {
            return null;
        }

        return new ParagraphInfo(accInfo);
    }

    private ParagraphInfo GetParagraphInfoSlite(AccessibleTextInfo accInfo, bool topLevel, out bool skipDescendants)
    {
        skipDescendants = false;

        // Code containers and these exact placeholder texts, each ending in U+FEFF and a newline,
        // are dropped along with their descendants.
        if (accInfo.HasClass("note-editor-code-container") || accInfo.Text switch
        {
            "Click here to start writing\ufeff\n" or
            "Add a comment...\ufeff\n" or
            "Reply...\ufeff\n"
                => true,
            _ => false,
        })
        {
            skipDescendants = true;
            return null;
        }

        // A block with this class is accepted even when its text is only U+FFFC, which the check
        // below would otherwise reject.
        if (accInfo.HasClass("slite-editor-block"))
        {
            return new SliteParagraphInfo(accInfo);
        }

        if (accInfo.Text.All(c => c == '\ufffc'))
        {
            return null;
        }
        return new SliteParagraphInfo(accInfo);
    }

    private ParagraphInfo GetParagraphInfoQuill(AccessibleTextInfo accInfo, bool topLevel, out bool skipDescendants)
    {
        skipDescendants = false;

        // Code blocks are dropped together with their descendants; every other candidate becomes a
        // paragraph, including text made only of U+FFFC, because the caller has already filtered
        // that out.
        if (accInfo.HasClass("ql-code-block"))
        {
            skipDescendants = true;
            return null;
        }

        return new ParagraphInfo(accInfo);
    }

    private ParagraphInfo GetParagraphInfoThunderbird(AccessibleTextInfo accInfo, bool topLevel, out bool skipDescendants, out bool skipRest)
    {
        skipDescendants = false;
        skipRest = false;

        // This element and all later siblings at its level are skipped, including their
        // descendants.
        if (accInfo.HasClass("moz-cite-prefix"))
        {
            skipDescendants = true;
            skipRest = true;
            return null;
        }

        if (accInfo.Text.All(c => c == '\ufffc'))
        {
            return null;
        }

        return new ParagraphInfo(accInfo);
    }

    private ParagraphInfo GetParagraphInfoTeams(AccessibleTextInfo accInfo, bool topLevel, out bool skipDescendants)
    {
        skipDescendants = false;

        // Placeholder elements are dropped together with their descendants.
        if (accInfo.HasClass("ck-placeholder"))
        {
            skipDescendants = true;
            return null;
        }

        if (accInfo.Text.All(c => c == '\ufffc'))
        {
            return null;
        }

        return new ParagraphInfo(accInfo);
    }
}
