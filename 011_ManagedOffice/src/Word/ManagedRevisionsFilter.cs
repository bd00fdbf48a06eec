/*
 * Passes the View and Markup settings of a Word RevisionsFilter straight through for reading and
 * writing. Markup decides how much revision markup is shown, and View decides whether the final or
 * the original text is shown.
 */
using Microsoft.Office.Interop.Word;

namespace ManagedOffice
{
    public class ManagedRevisionsFilter : ManagedObject
    {
        public RevisionsFilter ManagedObject => InnerObject as RevisionsFilter;
        public WdRevisionsView View
        {
            get
            {
                return ManagedObject.View;
            }
            set
            {
                ManagedObject.View = value;
            }
        }

        public WdRevisionsMarkup Markup
        {
            get
            {
                return ManagedObject.Markup;
            }
            set
            {
                ManagedObject.Markup = value;
            }
        }

        public ManagedRevisionsFilter(RevisionsFilter comObject) : base(comObject) { }
    }
}
