using System;
using System.Collections.Generic;
using RestSharp;

using TelroRia.SDK.Client;
using TelroRia.SDK.Model;

namespace TelroRia.SDK.Api
{
    
    /// <summary>
    /// Every document operation here comes in four forms that must stay in step: a plain call
    /// returning the model, a WithHttpInfo call returning the same value wrapped in ApiResponse,
    /// and an Async and AsyncWithHttpInfo pair returning Tasks of those two, so adding, renaming or
    /// changing the parameters of one form means changing all four and every implementer.
    /// Operations with no result (DeleteDocument, UpdateDocument) still return
    /// ApiResponse&lt;Object&gt; from their WithHttpInfo forms, so status and headers stay
    /// available. Ids are passed as long? everywhere except GetDocument, whose documentId is a
    /// string, so its callers cannot reuse a long id without converting it. Only chapterId and
    /// optionalFields default to null; UpdateDocument's document is documented as optional but has
    /// no default, so every call passes it explicitly. ExportDocument and ExportCurrentDocument
    /// return a raw Stream rather than a model. Failures surface as ApiException in all forms,
    /// including the Task-returning ones.
    /// </summary>
    public interface IDocumentsApi : TelroRia.SDK.Client.IApiAccessor
    {
        /// <summary>
        /// convert file to text
        /// </summary>
        /// <remarks>
        /// // Converts a file to plain text
        /// </remarks>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="extension">File extension</param>
        /// <param name="file"></param>
        /// <returns>ConversionResult</returns>
        ConversionResult ConvertFileToText (string extension, System.IO.Stream file);

        /// <summary>
        /// convert file to text
        /// </summary>
        /// <remarks>
        /// // Converts a file to plain text
        /// </remarks>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="extension">File extension</param>
        /// <param name="file"></param>
        /// <returns>ApiResponse of ConversionResult</returns>
        ApiResponse<ConversionResult> ConvertFileToTextWithHttpInfo (string extension, System.IO.Stream file);
        /// <summary>
        /// create document
        /// </summary>
        /// <remarks>
        /// // Create a document while specifying title and text
        /// </remarks>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="requestp"></param>
        /// <returns>UserDocument</returns>
        UserDocument CreateDocument (DocumentsRequest requestp);

        /// <summary>
        /// create document
        /// </summary>
        /// <remarks>
        /// // Create a document while specifying title and text
        /// </remarks>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="requestp"></param>
        /// <returns>ApiResponse of UserDocument</returns>
        ApiResponse<UserDocument> CreateDocumentWithHttpInfo (DocumentsRequest requestp);
        /// <summary>
        /// delete document
        /// </summary>
        /// <remarks>
        /// // Delete a specific document
        /// </remarks>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="id"></param>
        /// <returns></returns>
        void DeleteDocument (long? id);

        /// <summary>
        /// delete document
        /// </summary>
        /// <remarks>
        /// // Delete a specific document
        /// </remarks>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="id"></param>
        /// <returns>ApiResponse of Object(void)</returns>
        ApiResponse<Object> DeleteDocumentWithHttpInfo (long? id);
        /// <summary>
        /// export current document
        /// </summary>
        /// <remarks>
        /// // Export an external document.
        /// </remarks>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="requestp"></param>
        /// <returns>System.IO.Stream</returns>
        System.IO.Stream ExportCurrentDocument (DocumentsRequest requestp);

        /// <summary>
        /// export current document
        /// </summary>
        /// <remarks>
        /// // Export an external document.
        /// </remarks>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="requestp"></param>
        /// <returns>ApiResponse of System.IO.Stream</returns>
        ApiResponse<System.IO.Stream> ExportCurrentDocumentWithHttpInfo (DocumentsRequest requestp);
        /// <summary>
        /// export document
        /// </summary>
        /// <remarks>
        /// // Export a document and download as a new &#39;extension&#39;-type file.  Or re-export and download in the original document format.
        /// </remarks>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="docId">Document Id to export</param>
        /// <param name="extension">File extension</param>
        /// <param name="mergeOriginalDocument">Merge highlights and comments - Reinsert them into the original document</param>
        /// <param name="chapterId"> (optional)</param>
        /// <returns>System.IO.Stream</returns>
        System.IO.Stream ExportDocument (long? docId, string extension, bool? mergeOriginalDocument, long? chapterId = null);

        /// <summary>
        /// export document
        /// </summary>
        /// <remarks>
        /// // Export a document and download as a new &#39;extension&#39;-type file.  Or re-export and download in the original document format.
        /// </remarks>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="docId">Document Id to export</param>
        /// <param name="extension">File extension</param>
        /// <param name="mergeOriginalDocument">Merge highlights and comments - Reinsert them into the original document</param>
        /// <param name="chapterId"> (optional)</param>
        /// <returns>ApiResponse of System.IO.Stream</returns>
        ApiResponse<System.IO.Stream> ExportDocumentWithHttpInfo (long? docId, string extension, bool? mergeOriginalDocument, long? chapterId = null);
        /// <summary>
        /// get document
        /// </summary>
        /// <remarks>
        /// // Gets the details of a document.
        /// </remarks>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="documentId">Document Id to retrieve</param>
        /// <param name="chapterId">Chapter Id to retrieve (optional)</param>
        /// <param name="optionalFields">// Optional fields to provide when returning document info (optional)</param>
        /// <returns>UserDocument</returns>
        UserDocument GetDocument (string documentId, long? chapterId = null, string optionalFields = null);

        /// <summary>
        /// get document
        /// </summary>
        /// <remarks>
        /// // Gets the details of a document.
        /// </remarks>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="documentId">Document Id to retrieve</param>
        /// <param name="chapterId">Chapter Id to retrieve (optional)</param>
        /// <param name="optionalFields">// Optional fields to provide when returning document info (optional)</param>
        /// <returns>ApiResponse of UserDocument</returns>
        ApiResponse<UserDocument> GetDocumentWithHttpInfo (string documentId, long? chapterId = null, string optionalFields = null);
        /// <summary>
        /// get document list
        /// </summary>
        /// <remarks>
        /// // Gets a list of all documents.
        /// </remarks>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>List&lt;UserDocument&gt;</returns>
        List<UserDocument> GetDocumentList ();

        /// <summary>
        /// get document list
        /// </summary>
        /// <remarks>
        /// // Gets a list of all documents.
        /// </remarks>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of List&lt;UserDocument&gt;</returns>
        ApiResponse<List<UserDocument>> GetDocumentListWithHttpInfo ();
        /// <summary>
        /// recent documents
        /// </summary>
        /// <remarks>
        /// // Gets a list of recent documents if the user is an author.
        /// </remarks>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>RecentDocumentDto</returns>
        RecentDocumentDto RecentDocuments ();

        /// <summary>
        /// recent documents
        /// </summary>
        /// <remarks>
        /// // Gets a list of recent documents if the user is an author.
        /// </remarks>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of RecentDocumentDto</returns>
        ApiResponse<RecentDocumentDto> RecentDocumentsWithHttpInfo ();
        /// <summary>
        /// save document as
        /// </summary>
        /// <remarks>
        /// // Save document in a pre-specified Google Drive directory
        /// </remarks>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="document"></param>
        /// <returns>UserDocument</returns>
        UserDocument SaveDocumentAs (DocumentsRequest document);

        /// <summary>
        /// save document as
        /// </summary>
        /// <remarks>
        /// // Save document in a pre-specified Google Drive directory
        /// </remarks>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="document"></param>
        /// <returns>ApiResponse of UserDocument</returns>
        ApiResponse<UserDocument> SaveDocumentAsWithHttpInfo (DocumentsRequest document);
        /// <summary>
        /// split document
        /// </summary>
        /// <remarks>
        /// // Split a document into chapters.
        /// </remarks>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="documentId">Document Id to split</param>
        /// <returns>bool?</returns>
        bool? SplitDocument (long? documentId);

        /// <summary>
        /// split document
        /// </summary>
        /// <remarks>
        /// // Split a document into chapters.
        /// </remarks>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="documentId">Document Id to split</param>
        /// <returns>ApiResponse of bool?</returns>
        ApiResponse<bool?> SplitDocumentWithHttpInfo (long? documentId);
        /// <summary>
        /// update document
        /// </summary>
        /// <remarks>
        /// // Update a document with full specifications.
        /// </remarks>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="id"></param>
        /// <param name="document">Documents Request to Save (optional)</param>
        /// <returns></returns>
        void UpdateDocument (long? id, DocumentsRequest document);

        /// <summary>
        /// update document
        /// </summary>
        /// <remarks>
        /// // Update a document with full specifications.
        /// </remarks>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="id"></param>
        /// <param name="document">Documents Request to Save (optional)</param>
        /// <returns>ApiResponse of Object(void)</returns>
        ApiResponse<Object> UpdateDocumentWithHttpInfo (long? id, DocumentsRequest document);
        /// <summary>
        /// upload document
        /// </summary>
        /// <remarks>
        /// // Uploads a new document to the user&#39;s profile.
        /// </remarks>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="file">File data</param>
        /// <returns>UserDocument</returns>
        UserDocument UploadDocument (System.IO.Stream file);

        /// <summary>
        /// upload document
        /// </summary>
        /// <remarks>
        /// // Uploads a new document to the user&#39;s profile.
        /// </remarks>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="file">File data</param>
        /// <returns>ApiResponse of UserDocument</returns>
        ApiResponse<UserDocument> UploadDocumentWithHttpInfo (System.IO.Stream file);
        /// <summary>
        /// upload document with filename
        /// </summary>
        /// <remarks>
        /// // Uploads a document with filename.  Base64 encoded title in the file stream.  Account for decoding file name within Header.
        /// </remarks>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="fileName">File name</param>
        /// <param name="extension">File extension</param>
        /// <param name="file">File</param>
        /// <returns>UserDocument</returns>
        UserDocument UploadDocumentWithFilename (string fileName, string extension, System.IO.Stream file);

        /// <summary>
        /// upload document with filename
        /// </summary>
        /// <remarks>
        /// // Uploads a document with filename.  Base64 encoded title in the file stream.  Account for decoding file name within Header.
        /// </remarks>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="fileName">File name</param>
        /// <param name="extension">File extension</param>
        /// <param name="file">File</param>
        /// <returns>ApiResponse of UserDocument</returns>
        ApiResponse<UserDocument> UploadDocumentWithFilenameWithHttpInfo (string fileName, string extension, System.IO.Stream file);
        /// <summary>
        /// convert file to text
        /// </summary>
        /// <remarks>
        /// // Converts a file to plain text
        /// </remarks>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="extension">File extension</param>
        /// <param name="file"></param>
        /// <returns>Task of ConversionResult</returns>
        System.Threading.Tasks.Task<ConversionResult> ConvertFileToTextAsync (string extension, System.IO.Stream file);

        /// <summary>
        /// convert file to text
        /// </summary>
        /// <remarks>
        /// // Converts a file to plain text
        /// </remarks>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="extension">File extension</param>
        /// <param name="file"></param>
        /// <returns>Task of ApiResponse (ConversionResult)</returns>
        System.Threading.Tasks.Task<ApiResponse<ConversionResult>> ConvertFileToTextAsyncWithHttpInfo (string extension, System.IO.Stream file);
        /// <summary>
        /// create document
        /// </summary>
        /// <remarks>
        /// // Create a document while specifying title and text
        /// </remarks>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="requestp"></param>
        /// <returns>Task of UserDocument</returns>
        System.Threading.Tasks.Task<UserDocument> CreateDocumentAsync (DocumentsRequest requestp);

        /// <summary>
        /// create document
        /// </summary>
        /// <remarks>
        /// // Create a document while specifying title and text
        /// </remarks>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="requestp"></param>
        /// <returns>Task of ApiResponse (UserDocument)</returns>
        System.Threading.Tasks.Task<ApiResponse<UserDocument>> CreateDocumentAsyncWithHttpInfo (DocumentsRequest requestp);
        /// <summary>
        /// delete document
        /// </summary>
        /// <remarks>
        /// // Delete a specific document
        /// </remarks>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="id"></param>
        /// <returns>Task of void</returns>
        System.Threading.Tasks.Task DeleteDocumentAsync (long? id);

        /// <summary>
        /// delete document
        /// </summary>
        /// <remarks>
        /// // Delete a specific document
        /// </remarks>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="id"></param>
        /// <returns>Task of ApiResponse</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> DeleteDocumentAsyncWithHttpInfo (long? id);
        /// <summary>
        /// export current document
        /// </summary>
        /// <remarks>
        /// // Export an external document.
        /// </remarks>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="requestp"></param>
        /// <returns>Task of System.IO.Stream</returns>
        System.Threading.Tasks.Task<System.IO.Stream> ExportCurrentDocumentAsync (DocumentsRequest requestp);

        /// <summary>
        /// export current document
        /// </summary>
        /// <remarks>
        /// // Export an external document.
        /// </remarks>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="requestp"></param>
        /// <returns>Task of ApiResponse (System.IO.Stream)</returns>
        System.Threading.Tasks.Task<ApiResponse<System.IO.Stream>> ExportCurrentDocumentAsyncWithHttpInfo (DocumentsRequest requestp);
        /// <summary>
        /// export document
        /// </summary>
        /// <remarks>
        /// // Export a document and download as a new &#39;extension&#39;-type file.  Or re-export and download in the original document format.
        /// </remarks>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="docId">Document Id to export</param>
        /// <param name="extension">File extension</param>
        /// <param name="mergeOriginalDocument">Merge highlights and comments - Reinsert them into the original document</param>
        /// <param name="chapterId"> (optional)</param>
        /// <returns>Task of System.IO.Stream</returns>
        System.Threading.Tasks.Task<System.IO.Stream> ExportDocumentAsync (long? docId, string extension, bool? mergeOriginalDocument, long? chapterId = null);

        /// <summary>
        /// export document
        /// </summary>
        /// <remarks>
        /// // Export a document and download as a new &#39;extension&#39;-type file.  Or re-export and download in the original document format.
        /// </remarks>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="docId">Document Id to export</param>
        /// <param name="extension">File extension</param>
        /// <param name="mergeOriginalDocument">Merge highlights and comments - Reinsert them into the original document</param>
        /// <param name="chapterId"> (optional)</param>
        /// <returns>Task of ApiResponse (System.IO.Stream)</returns>
        System.Threading.Tasks.Task<ApiResponse<System.IO.Stream>> ExportDocumentAsyncWithHttpInfo (long? docId, string extension, bool? mergeOriginalDocument, long? chapterId = null);
        /// <summary>
        /// get document
        /// </summary>
        /// <remarks>
        /// // Gets the details of a document.
        /// </remarks>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="documentId">Document Id to retrieve</param>
        /// <param name="chapterId">Chapter Id to retrieve (optional)</param>
        /// <param name="optionalFields">// Optional fields to provide when returning document info (optional)</param>
        /// <returns>Task of UserDocument</returns>
        System.Threading.Tasks.Task<UserDocument> GetDocumentAsync (string documentId, long? chapterId = null, string optionalFields = null);

        /// <summary>
        /// get document
        /// </summary>
        /// <remarks>
        /// // Gets the details of a document.
        /// </remarks>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="documentId">Document Id to retrieve</param>
        /// <param name="chapterId">Chapter Id to retrieve (optional)</param>
        /// <param name="optionalFields">// Optional fields to provide when returning document info (optional)</param>
        /// <returns>Task of ApiResponse (UserDocument)</returns>
        System.Threading.Tasks.Task<ApiResponse<UserDocument>> GetDocumentAsyncWithHttpInfo (string documentId, long? chapterId = null, string optionalFields = null);
        /// <summary>
        /// get document list
        /// </summary>
        /// <remarks>
        /// // Gets a list of all documents.
        /// </remarks>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of List&lt;UserDocument&gt;</returns>
        System.Threading.Tasks.Task<List<UserDocument>> GetDocumentListAsync ();

        /// <summary>
        /// get document list
        /// </summary>
        /// <remarks>
        /// // Gets a list of all documents.
        /// </remarks>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (List&lt;UserDocument&gt;)</returns>
        System.Threading.Tasks.Task<ApiResponse<List<UserDocument>>> GetDocumentListAsyncWithHttpInfo ();
        /// <summary>
        /// recent documents
        /// </summary>
        /// <remarks>
        /// // Gets a list of recent documents if the user is an author.
        /// </remarks>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of RecentDocumentDto</returns>
        System.Threading.Tasks.Task<RecentDocumentDto> RecentDocumentsAsync ();

        /// <summary>
        /// recent documents
        /// </summary>
        /// <remarks>
        /// // Gets a list of recent documents if the user is an author.
        /// </remarks>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (RecentDocumentDto)</returns>
        System.Threading.Tasks.Task<ApiResponse<RecentDocumentDto>> RecentDocumentsAsyncWithHttpInfo ();
        /// <summary>
        /// save document as
        /// </summary>
        /// <remarks>
        /// // Save document in a pre-specified Google Drive directory
        /// </remarks>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="document"></param>
        /// <returns>Task of UserDocument</returns>
        System.Threading.Tasks.Task<UserDocument> SaveDocumentAsAsync (DocumentsRequest document);

        /// <summary>
        /// save document as
        /// </summary>
        /// <remarks>
        /// // Save document in a pre-specified Google Drive directory
        /// </remarks>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="document"></param>
        /// <returns>Task of ApiResponse (UserDocument)</returns>
        System.Threading.Tasks.Task<ApiResponse<UserDocument>> SaveDocumentAsAsyncWithHttpInfo (DocumentsRequest document);
        /// <summary>
        /// split document
        /// </summary>
        /// <remarks>
        /// // Split a document into chapters.
        /// </remarks>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="documentId">Document Id to split</param>
        /// <returns>Task of bool?</returns>
        System.Threading.Tasks.Task<bool?> SplitDocumentAsync (long? documentId);

        /// <summary>
        /// split document
        /// </summary>
        /// <remarks>
        /// // Split a document into chapters.
        /// </remarks>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="documentId">Document Id to split</param>
        /// <returns>Task of ApiResponse (bool?)</returns>
        System.Threading.Tasks.Task<ApiResponse<bool?>> SplitDocumentAsyncWithHttpInfo (long? documentId);
        /// <summary>
        /// update document
        /// </summary>
        /// <remarks>
        /// // Update a document with full specifications.
        /// </remarks>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="id"></param>
        /// <param name="document">Documents Request to Save (optional)</param>
        /// <returns>Task of void</returns>
        System.Threading.Tasks.Task UpdateDocumentAsync (long? id, DocumentsRequest document);

        /// <summary>
        /// update document
        /// </summary>
        /// <remarks>
        /// // Update a document with full specifications.
        /// </remarks>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="id"></param>
        /// <param name="document">Documents Request to Save (optional)</param>
        /// <returns>Task of ApiResponse</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> UpdateDocumentAsyncWithHttpInfo (long? id, DocumentsRequest document);
        /// <summary>
        /// upload document
        /// </summary>
        /// <remarks>
        /// // Uploads a new document to the user&#39;s profile.
        /// </remarks>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="file">File data</param>
        /// <returns>Task of UserDocument</returns>
        System.Threading.Tasks.Task<UserDocument> UploadDocumentAsync (System.IO.Stream file);

        /// <summary>
        /// upload document
        /// </summary>
        /// <remarks>
        /// // Uploads a new document to the user&#39;s profile.
        /// </remarks>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="file">File data</param>
        /// <returns>Task of ApiResponse (UserDocument)</returns>
        System.Threading.Tasks.Task<ApiResponse<UserDocument>> UploadDocumentAsyncWithHttpInfo (System.IO.Stream file);
        /// <summary>
        /// upload document with filename
        /// </summary>
        /// <remarks>
        /// // Uploads a document with filename.  Base64 encoded title in the file stream.  Account for decoding file name within Header.
        /// </remarks>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="fileName">File name</param>
        /// <param name="extension">File extension</param>
        /// <param name="file">File</param>
        /// <returns>Task of UserDocument</returns>
        System.Threading.Tasks.Task<UserDocument> UploadDocumentWithFilenameAsync (string fileName, string extension, System.IO.Stream file);

        /// <summary>
        /// upload document with filename
        /// </summary>
        /// <remarks>
        /// // Uploads a document with filename.  Base64 encoded title in the file stream.  Account for decoding file name within Header.
        /// </remarks>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="fileName">File name</param>
        /// <param name="extension">File extension</param>
        /// <param name="file">File</param>
        /// <returns>Task of ApiResponse (UserDocument)</returns>
        System.Threading.Tasks.Task<ApiResponse<UserDocument>> UploadDocumentWithFilenameAsyncWithHttpInfo (string fileName, string extension, System.IO.Stream file);
    }
}
