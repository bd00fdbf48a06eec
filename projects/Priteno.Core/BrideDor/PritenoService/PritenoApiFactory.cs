using System;
using TelroRia.SDK.Api;
using TelroRia.SDK.Model;

namespace BrideDor.PritenoService
{
    /// <summary>
    /// The API clients of the program (also called PwaApiFactory): made by WixCustomActions.PritenoApiFactory
    /// for the API base path of <see cref="PritenoSettings"/>, with the SDK timeout.
    /// </summary>
    public static class PritenoApiFactory
    {
        private static WixCustomActions.PritenoApiFactory Factory =>
            new WixCustomActions.PritenoApiFactory(PritenoSettings.Instance.ApiBasePath)
            {
                Timeout = TimeSpan.FromMilliseconds(PritenoSettings.SdkTimeout)
            };

        public static AuthApi AuthApi() => Factory.AuthApi();

        public static SessionInfo CreateSessionInfo(long? sessionId, string sessionName) => Factory.CreateSessionInfo(sessionId, sessionName);

        public static SummaryApi SummaryApi() => Factory.SummaryApi();

        public static CritiqueApi CritiqueApi() => Factory.CritiqueApi();

        public static TextApi TextApi() => Factory.TextApi();

        public static TokenizeApi TokenizeApi() => Factory.TokenizeApi();

        public static InAppApi InAppApi() => Factory.InAppApi();

        public static ReportHistoryApi ReportHistoryApi() => Factory.ReportHistoryApi();

        public static SnippetFolderApi SnippetFolderApi() => Factory.SnippetFolderApi();

        public static RephraseApi RephraseApi() => Factory.RephraseApi();

        public static SmartTemplateApi SmartTemplateApi() => Factory.SmartTemplateApi();

        public static ToneApi ToneApi() => Factory.ToneApi();
    }
}
