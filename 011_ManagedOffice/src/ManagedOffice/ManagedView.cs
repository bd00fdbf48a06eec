/*
 * Wraps a Word View, passing revision display settings and ShowInsertionsAndDeletions through to
 * Word in both directions and returning the owning application, revisions filter and zoom as
 * wrappers built through Wrap.
 */
namespace ManagedOffice
{
    public class ManagedView : ManagedObject
    {
        public Microsoft.Office.Interop.Word.View ManagedObject => InnerObject as Microsoft.Office.Interop.Word.View;

        public ManagedApplication Application => this.Wrap(this.ManagedObject.Application, x => new ManagedApplication(x));

        /// <summary>
        /// Returns null when the Office major version is below 15 and only then skips the COM call;
        /// the check reads OfficeVersion, which throws InvalidOperationException if
        /// OfficeVersion.Initialize has not run.
        /// </summary>
        public ManagedRevisionsFilter RevisionsFilter => OfficeVersion.Is2013OrNewer ? this.Wrap(this.ManagedObject.RevisionsFilter, x => new ManagedRevisionsFilter(x)) : null;

        public Microsoft.Office.Interop.Word.WdRevisionsView RevisionsView
        {
            get { return this.ManagedObject.RevisionsView; }
            set { this.ManagedObject.RevisionsView = value; }
        }

        public Microsoft.Office.Interop.Word.WdRevisionsMode RevisionsMode
        {
            get { return this.ManagedObject.RevisionsMode; }
            set { this.ManagedObject.RevisionsMode = value; }
        }

        public ManagedZoom Zoom => this.Wrap(this.ManagedObject.Zoom, x => new ManagedZoom(x));

        public bool ShowInsertionsAndDeletions
        {
            get => this.ManagedObject.ShowInsertionsAndDeletions;
            set => this.ManagedObject.ShowInsertionsAndDeletions = value;
        }

        public ManagedView(Microsoft.Office.Interop.Word.View comObject)
            : base(comObject)
        {
        }
    }
}
