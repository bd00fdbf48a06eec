using System;
using System.Linq;

namespace SyvaVo
{
    public abstract class PritenoReport
    {
        private readonly WritingStyleShared[] _notrelevantStyles;

        /// <summary>
        /// Gets the Name of the Standard Report
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets the displayed name of the Stanard Report
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// Gets the Description of the Standard Report
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets the order of the standard report
        /// </summary>
        public int Order { get; set; }

        /// <summary>
        /// Gets whether the standard report can be shown as tags
        /// </summary>
        public bool CanShowAsTags { get; set; }

        /// <summary>
        /// Gets the relevant languages for this report.
        /// </summary>
        public abstract ReportLanguage[] RelevantLanguages { get; }

        /// <summary>
        /// Get relevancy of a report to the writing style.
        /// </summary>
        public bool IsRelevantTo(WritingStyleShared style)
        {
            return !_notrelevantStyles.Contains(style);
        }

        /// <summary>
        /// Standard constructor
        /// </summary>
        protected PritenoReport(string name, string displayName, string description, bool canShowAsTags, int order, params WritingStyleShared[] notrelevantStyles)
        {
            _notrelevantStyles = notrelevantStyles;
            Name = name;
            DisplayName = displayName;
            Description = description;
            CanShowAsTags = canShowAsTags;
            Order = order;
        }


    }
}
