using System;
using System.Collections.Generic;
using System.Linq;
using MelmeFen.Realtime.ApiClasses;

namespace ZallaFen
{
    /// <summary>
    /// A writing language the user can choose. There is one instance per language (<see cref="SupportedWritingLanguages"/>),
    /// so instances compare by reference.
    /// </summary>
    public sealed class WritingLanguage
    {
        private WritingLanguage(ApiLanguageEnum apiLanguage, string displayName)
        {
            ApiLanguage = apiLanguage;
            DisplayName = displayName;
        }

        public static IReadOnlyList<WritingLanguage> SupportedWritingLanguages { get; } = new[]
        {
            new WritingLanguage(ApiLanguageEnum.EnUS, "English (US)"),
            new WritingLanguage(ApiLanguageEnum.EnUK, "English (UK)"),
            new WritingLanguage(ApiLanguageEnum.EnAU, "English (Australia)"),
            new WritingLanguage(ApiLanguageEnum.EnCA, "English (Canada)"),
        };

        /// <summary>The language of an API language name, or the first (the default) when the name is none of theirs.</summary>
        internal static WritingLanguage FromName(string apiLanguage) =>
            SupportedWritingLanguages.FirstOrDefault(l => string.Equals(l.ApiLanguage.ToString(), apiLanguage, StringComparison.OrdinalIgnoreCase))
            ?? SupportedWritingLanguages[0];

        public ApiLanguageEnum ApiLanguage { get; }

        public string DisplayName { get; }

        public override string ToString() => DisplayName;
    }
}
