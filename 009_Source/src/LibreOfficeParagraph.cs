/*
 * A LibreOffice paragraph counts as alive only when the base check passes and its text object
 * still answers a character-count query. A COMException from that probe marks it dead.
 */
using ManagedIAccessible2;
using System.Runtime.InteropServices;

#nullable enable

namespace IA2Text
{
    internal class LibreOfficeParagraph : IA2Paragraph
    {
        internal LibreOfficeParagraph(AccessibleText? accText, bool isListItem, IA2Document document)
            : base(accText, isListItem, document)
        {
        }

        protected override bool IsAliveCore()
        {
            bool al;
            if ((al = base.IsAliveCore()))
            {
                try
                {
                    _ = Accessible.NCharacters;
                }
                catch (COMException)
                {
                    al = false;
                }
            }
            return al;
        }
    }
}
