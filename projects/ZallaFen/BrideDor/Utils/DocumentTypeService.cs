namespace BrideDor.Utils
{
    /// <summary>
    /// The document-type service BrideDor.Configuration registers. Nothing resolves it yet, so it has no members;
    /// the desktop's AnalysisViewModel keeps no per-document type data (its Load/SaveDocumentTypeData do nothing).
    /// </summary>
    public interface IDocumentTypeService
    {
    }

    /// <inheritdoc cref="IDocumentTypeService"/>
    public class DocumentTypeService : IDocumentTypeService
    {
    }
}
