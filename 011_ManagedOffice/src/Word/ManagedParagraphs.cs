/*
 * Wraps a Word Paragraphs collection, giving its count, its first and last paragraphs, and an
 * enumeration that wraps each Paragraph as a ManagedParagraph.
 */
using System.Collections;
using System.Collections.Generic;
using Microsoft.Office.Interop.Word;

namespace ManagedOffice
{
    public class ManagedParagraphs : ManagedObject, IEnumerable<ManagedParagraph>
    {
        public Paragraphs ManagedObject => InnerObject as Paragraphs;

        public int Count => ManagedObject.Count;
        public ManagedParagraph First => Wrap(ManagedObject.First, x => new ManagedParagraph(x));
        public ManagedParagraph Last => Wrap(ManagedObject.Last, x => new ManagedParagraph(x));

        /// <summary>
        /// Unlike most wrappers here, the caller must supply an origin tag, which goes to the base
        /// constructor along with true.
        /// </summary>
        public ManagedParagraphs(Paragraphs comObject, string origin) : base(comObject, true, origin) { }

        public IEnumerator<ManagedParagraph> GetEnumerator()
        {
            // Each enumerated Paragraph becomes a new ManagedParagraph through the factory.
            return GetEnumerator<Paragraph, ManagedParagraph>(ManagedObject, x => new ManagedParagraph(x));
        }


        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
