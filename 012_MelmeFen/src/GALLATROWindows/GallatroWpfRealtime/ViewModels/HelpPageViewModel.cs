/*
 * Describes a help page for an issue: article title, HTML body, article URL and an optional video
 * URL, from which it derives a thumbnail address and a small embeddable HTML page. The constructor
 * fills in fixed spelling-error text, and callers can overwrite the settable properties.
 * VideoThumbnail and VideoHtml both extract the video id through GetVideoId on every read, so they
 * follow later changes to VideoUrl.
 */
using GalaSoft.MvvmLight;
using System;
using System.Globalization;
using System.Linq;
using System.Web;

namespace MelmeFen.ViewModels
{
    public class HelpPageViewModel : ViewModelBase
    {
        public long ArticleId { get; }

        public string Html { get; set; } = "";

        public string Title { get; set; } = "";

        public string Url { get; set; } = "";

        public string VideoUrl { get; set; } = "";

        /// <summary>
        /// Returns null rather than an empty string when no video id can be extracted.
        /// </summary>
        public string VideoThumbnail
        {
            get
            {
                var vid = GetVideoId();
                if (!string.IsNullOrEmpty(vid))
                {
                    return string.Format(CultureInfo.InvariantCulture, VideoThumbnailFormat, vid);
                }

                return null;
            }
        }

        public string VideoHtml
        {
            get
            {
                var vid = GetVideoId();
                if (!string.IsNullOrEmpty(vid))
                {
                    return string.Format(CultureInfo.InvariantCulture, VideoHtmlTemplate, vid);
                }

                return string.Empty;
            }
        }

        public bool HasVideo => !string.IsNullOrEmpty(VideoUrl);

        public bool HasArticle => !string.IsNullOrEmpty(Url) && !Url.EndsWith("telroria.com") && !Url.EndsWith("telroria.com/");

        private const string VideoThumbnailFormat = "https://img.youtube.com/vi/{0}/hqdefault.jpg";

        /// <summary>
        /// {0} receives the video id; the iframe autoplays and passes fs=0 in its query.
        /// </summary>
        private const string VideoHtmlTemplate =
@"<!DOCTYPE html>
<html>
    <head>
        <meta charset='utf-8'/>
        <meta http-equiv='X-UA-Compatible' content='IE=edge'/>
        <title>TelroRia</title>
    </head>
    <body style='margin: 0; overflow:hidden;'>
        <iframe width='300' height='190' src='https://www.youtube.com/embed/{0}?autoplay=1&fs=0' frameborder='0' allow='accelerometer; autoplay; encrypted-media; gyroscope; picture-in-picture' allowfullscreen></iframe>
    </body>
</html>";

        public HelpPageViewModel(long articleId)
        {
            ArticleId = articleId;
            Title = "What is the spelling error?";
            Url = "https://google.com";
            Html = "<p>Words that are not found in our " +
                "dictionary are flagged as <strong>spelling mistakes</strong>. " +
                "We automatically generate a set of suggestions for each spelling error based on words that are similar to the word you typed. </p>" +
                "<p>If you believe the word is correct, choose 'Add to Dictionary' and it will be added to your own personal dictionary. Words in your dictionary will not be shown as spelling mistakes in the future.</p>";
        }

        private string GetVideoId()
        {
            var res = string.Empty;
            if (!string.IsNullOrEmpty(VideoUrl))
            {
                try
                {
                    var uri = new Uri(VideoUrl);
                    res = HttpUtility.ParseQueryString(uri.Query)["v"] ?? uri.Segments.Last();
                }
                catch (Exception)
                {
                }
            }

            return res;
        }
    }
}
