namespace MelmeFen.Realtime.Scores
{
    public static class ApiTextStatType
    {
        /// <summary>
        /// No known stat.
        /// </summary>
        public const string None = "None";

        /// <summary>
        /// Word count.
        /// </summary>
        public const string WordCount = "WordCount";

        /// <summary>
        /// Syllable count.
        /// </summary>
        public const string SyllableCount = "SyllableCount";

        /// <summary>
        /// Sentence count.
        /// </summary>
        public const string SentenceCount = "SentenceCount";

        /// <summary>
        /// Sticky word count.
        /// </summary>
        public const string StickyWordCount = "StickyWordCount";

        /// <summary>
        /// Sentence length.
        /// </summary>
        public const string SentenceLength = "SentenceLength";

        /// <summary>
        /// Is the user premium or not.
        /// </summary>
        public const string PremiumUser = "PremiumUser";

        /// <summary>
        /// Total number of grammar errors.
        /// </summary>
        public const string Grammar = "Grammar";

        /// <summary>
        /// Total number of spelling errors.
        /// </summary>
        public const string Spelling = "Spelling";

        /// <summary>
        /// Total number of spelling and grammar errors.
        /// </summary>
        public const string GrammarSpelling = "GrammarSpelling";

        /// <summary>
        /// Amount of polite words.
        /// </summary>
        public const string TonePoliteness = "TonePoliteness";

        /// <summary>
        /// Amount of impolite words.
        /// </summary>
        public const string ToneImpoliteness = "ToneImpoliteness";

        /// <summary>
        /// Amount of confidence words.
        /// </summary>
        public const string ToneConfidence = "ToneConfidence";

        /// <summary>
        /// Amount of tentative words.
        /// </summary>
        public const string ToneTentative = "ToneTentative";

        /// <summary>
        /// Analytical score for the current document in 1 to 100 range.
        /// </summary>
        public const string ToneAnalytical = "ToneAnalytical";

        /// <summary>
        /// Formal score for the current document in 1 to 100 range.
        /// </summary>
        public const string ToneFormal = "ToneFormal";

        /// <summary>
        /// Informal score for the current document in 1 to 100 range.
        /// </summary>
        public const string ToneInformal = "ToneInformal";

        /// <summary>
        /// Fear score for the current document in 1 to 100 range.
        /// </summary>
        public const string ToneFear = "ToneFear";

        /// <summary>
        /// Joy score for the current document in 1 to 100 range.
        /// </summary>
        public const string ToneJoy = "ToneJoy";

        /// <summary>
        /// Surprise score for the current document in 1 to 100 range.
        /// </summary>
        public const string ToneSurprise = "ToneSurprise";

        /// <summary>
        /// Anger score for the current document in 1 to 100 range.
        /// </summary>
        public const string ToneAnger = "ToneAnger";

        /// <summary>
        /// Disgust score for the current document in 1 to 100 range.
        /// </summary>
        public const string ToneDisgust = "ToneDisgust";

        /// <summary>
        /// Sadness score for the current document in 1 to 100 range.
        /// </summary>
        public const string ToneSadness = "ToneSadness";

        /// <summary>
        /// Neutral score for the current document in 1 to 100 range.
        /// </summary>
        public const string ToneNeutral = "ToneNeutral";

        /// <summary>
        /// Positive score for the current document in 1 to 100 range.
        /// </summary>
        public const string TonePositivity = "TonePositivity";

        /// <summary>
        /// Negative score for the current document in 1 to 100 range.
        /// </summary>
        public const string ToneNegativity = "ToneNegativity";

        /// <summary>
        /// Egocentric score for the current document in 1 to 100 range.
        /// </summary>
        public const string ToneEgocentric = "ToneEgocentric";

        /// <summary>
        /// Empathetic score for the current document in 1 to 100 range.
        /// </summary>
        public const string ToneEmpathetic = "ToneEmpathetic";

        /// <summary>
        /// Sceptical score for the current document in 1 to 100 range.
        /// </summary>
        public const string ToneSceptical = "ToneSceptical";

        /// <summary>
        /// Friendly score. 1 to 100 range.
        /// </summary>
        public const string ToneFriendly = "ToneFriendly";

        /// <summary>
        /// Apologetic score. 1 to 100 range.
        /// </summary>
        public const string ToneApologetic = "ToneApologetic";

        /// <summary>
        /// Informative score. 1 to 100 range.
        /// </summary>
        public const string ToneInformative = "ToneInformative";

        /// <summary>
        /// Fawning score. 1 to 100 range.
        /// </summary>
        public const string ToneFawning = "ToneFawning";

        /// <summary>
        /// Swearing score. 1 to 100 range.
        /// </summary>
        public const string ToneSwearing = "ToneSwearing";

        /// <summary>
        /// Tone paragraph. Not really a stat but passed in this fashion.
        /// </summary>
        public const string ToneParagraph = "ToneParagraph";
    }
}
