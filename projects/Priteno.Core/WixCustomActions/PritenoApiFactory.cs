using TelroRia.SDK.Api;

namespace WixCustomActions
{
    /// <summary>
    /// The API classes the program calls beside AuthApi, on this factory's base path and timeout.
    /// Only AuthApi's requests are signed: HmacAuthenticator signs a request body, and the polls of a task have none.
    /// </summary>
    public partial class PritenoApiFactory
    {
        public SummaryApi SummaryApi()
        {
            return new SummaryApi(Config());
        }

        public CritiqueApi CritiqueApi()
        {
            return new CritiqueApi(Config());
        }

        public TextApi TextApi()
        {
            return new TextApi(Config());
        }

        public TokenizeApi TokenizeApi()
        {
            return new TokenizeApi(Config());
        }

        public InAppApi InAppApi()
        {
            return new InAppApi(Config());
        }

        public ReportHistoryApi ReportHistoryApi()
        {
            return new ReportHistoryApi(Config());
        }

        public SnippetFolderApi SnippetFolderApi()
        {
            return new SnippetFolderApi(Config());
        }

        public RephraseApi RephraseApi()
        {
            return new RephraseApi(Config());
        }

        public SmartTemplateApi SmartTemplateApi()
        {
            return new SmartTemplateApi(Config());
        }

        public ToneApi ToneApi()
        {
            return new ToneApi(Config());
        }
    }
}
