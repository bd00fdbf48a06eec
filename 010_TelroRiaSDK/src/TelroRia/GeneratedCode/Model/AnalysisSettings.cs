using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Runtime.Serialization;
using System.Text;
using System.IO;

namespace TelroRia.SDK.Model
{
    /// <summary>
    /// Analysis settings
    /// </summary>
    [DataContract]
    public record AnalysisSettings
    {
        /// <summary>
        /// Default constructor, required by JsonConvert.
        /// </summary>
        [JsonConstructorAttribute]
        protected AnalysisSettings() { }
        /// <summary>
        /// Initializes a new instance of the <see cref="AnalysisSettings" /> class.
        /// </summary>
        /// <param name="ShortestAverageSentenceLength">ShortestAverageSentenceLength (required) (default to 11).</param>
        /// <param name="LongestAverageSentenceLength">LongestAverageSentenceLength (required) (default to 18).</param>
        /// <param name="LongestIndividualSentence">LongestIndividualSentence (required) (default to 30).</param>
        /// <param name="HighestPassiveIndex">HighestPassiveIndex (required) (default to 25).</param>
        /// <param name="MaxGlueIndex">MaxGlueIndex (required) (default to 40).</param>
        /// <param name="MinSentenceVariety">MinSentenceVariety (required) (default to 3).</param>
        /// <param name="HighestPronounPercentage">HighestPronounPercentage (required) (default to 15.0).</param>
        /// <param name="LowestPronounPercentage">LowestPronounPercentage (required) (default to 4.0).</param>
        /// <param name="HighestAcademicPronounPercentage">HighestAcademicPronounPercentage (required) (default to 2.0).</param>
        /// <param name="HighestInitialPronounPercentage">HighestInitialPronounPercentage (required) (default to 30.0).</param>
        /// <param name="LowestInitialPronounPercentage">LowestInitialPronounPercentage (required) (default to 0.0).</param>
        /// <param name="LowestWeWeScore">LowestWeWeScore (required) (default to 0.6).</param>
        /// <param name="LongestAverageParagraphLength">LongestAverageParagraphLength (required) (default to 6.0).</param>
        public AnalysisSettings(int? ShortestAverageSentenceLength = 11, int? LongestAverageSentenceLength = 18, int? LongestIndividualSentence = 30, int? HighestPassiveIndex = 25, int? MaxGlueIndex = 40, int? MinSentenceVariety = 3, double? HighestPronounPercentage = 15, double? LowestPronounPercentage = 4, double? HighestAcademicPronounPercentage = 2, double? HighestInitialPronounPercentage = 30, double? LowestInitialPronounPercentage = 0, double? LowestWeWeScore = 0.6, double? LongestAverageParagraphLength = 6)
        {
            // to ensure "ShortestAverageSentenceLength" is required (not null)
            if (ShortestAverageSentenceLength == null)
            {
                throw new InvalidDataException("ShortestAverageSentenceLength is a required property for AnalysisSettings and cannot be null");
            }
            else
            {
                this.ShortestAverageSentenceLength = ShortestAverageSentenceLength;
            }
            // to ensure "LongestAverageSentenceLength" is required (not null)
            if (LongestAverageSentenceLength == null)
            {
                throw new InvalidDataException("LongestAverageSentenceLength is a required property for AnalysisSettings and cannot be null");
            }
            else
            {
                this.LongestAverageSentenceLength = LongestAverageSentenceLength;
            }
            // to ensure "LongestIndividualSentence" is required (not null)
            if (LongestIndividualSentence == null)
            {
                throw new InvalidDataException("LongestIndividualSentence is a required property for AnalysisSettings and cannot be null");
            }
            else
            {
                this.LongestIndividualSentence = LongestIndividualSentence;
            }
            // to ensure "HighestPassiveIndex" is required (not null)
            if (HighestPassiveIndex == null)
            {
                throw new InvalidDataException("HighestPassiveIndex is a required property for AnalysisSettings and cannot be null");
            }
            else
            {
                this.HighestPassiveIndex = HighestPassiveIndex;
            }
            // to ensure "MaxGlueIndex" is required (not null)
            if (MaxGlueIndex == null)
            {
                throw new InvalidDataException("MaxGlueIndex is a required property for AnalysisSettings and cannot be null");
            }
            else
            {
                this.MaxGlueIndex = MaxGlueIndex;
            }
            // to ensure "MinSentenceVariety" is required (not null)
            if (MinSentenceVariety == null)
            {
                throw new InvalidDataException("MinSentenceVariety is a required property for AnalysisSettings and cannot be null");
            }
            else
            {
                this.MinSentenceVariety = MinSentenceVariety;
            }
            // to ensure "HighestPronounPercentage" is required (not null)
            if (HighestPronounPercentage == null)
            {
                throw new InvalidDataException("HighestPronounPercentage is a required property for AnalysisSettings and cannot be null");
            }
            else
            {
                this.HighestPronounPercentage = HighestPronounPercentage;
            }
            // to ensure "LowestPronounPercentage" is required (not null)
            if (LowestPronounPercentage == null)
            {
                throw new InvalidDataException("LowestPronounPercentage is a required property for AnalysisSettings and cannot be null");
            }
            else
            {
                this.LowestPronounPercentage = LowestPronounPercentage;
            }
            // to ensure "HighestAcademicPronounPercentage" is required (not null)
            if (HighestAcademicPronounPercentage == null)
            {
                throw new InvalidDataException("HighestAcademicPronounPercentage is a required property for AnalysisSettings and cannot be null");
            }
            else
            {
                this.HighestAcademicPronounPercentage = HighestAcademicPronounPercentage;
            }
            // to ensure "HighestInitialPronounPercentage" is required (not null)
            if (HighestInitialPronounPercentage == null)
            {
                throw new InvalidDataException("HighestInitialPronounPercentage is a required property for AnalysisSettings and cannot be null");
            }
            else
            {
                this.HighestInitialPronounPercentage = HighestInitialPronounPercentage;
            }
            // to ensure "LowestInitialPronounPercentage" is required (not null)
            if (LowestInitialPronounPercentage == null)
            {
                throw new InvalidDataException("LowestInitialPronounPercentage is a required property for AnalysisSettings and cannot be null");
            }
            else
            {
                this.LowestInitialPronounPercentage = LowestInitialPronounPercentage;
            }
            // to ensure "LowestWeWeScore" is required (not null)
            if (LowestWeWeScore == null)
            {
                throw new InvalidDataException("LowestWeWeScore is a required property for AnalysisSettings and cannot be null");
            }
            else
            {
                this.LowestWeWeScore = LowestWeWeScore;
            }
            // to ensure "LongestAverageParagraphLength" is required (not null)
            if (LongestAverageParagraphLength == null)
            {
                throw new InvalidDataException("LongestAverageParagraphLength is a required property for AnalysisSettings and cannot be null");
            }
            else
            {
                this.LongestAverageParagraphLength = LongestAverageParagraphLength;
            }
        }

        /// <summary>
        /// Gets or Sets ShortestAverageSentenceLength
        /// </summary>
        [DataMember(Name = "ShortestAverageSentenceLength", EmitDefaultValue = false)]
        public int? ShortestAverageSentenceLength { get; set; }

        /// <summary>
        /// Gets or Sets LongestAverageSentenceLength
        /// </summary>
        [DataMember(Name = "LongestAverageSentenceLength", EmitDefaultValue = false)]
        public int? LongestAverageSentenceLength { get; set; }

        /// <summary>
        /// Gets or Sets LongestIndividualSentence
        /// </summary>
        [DataMember(Name = "LongestIndividualSentence", EmitDefaultValue = false)]
        public int? LongestIndividualSentence { get; set; }

        /// <summary>
        /// Gets or Sets HighestPassiveIndex
        /// </summary>
        [DataMember(Name = "HighestPassiveIndex", EmitDefaultValue = false)]
        public int? HighestPassiveIndex { get; set; }

        /// <summary>
        /// Gets or Sets MaxGlueIndex
        /// </summary>
        [DataMember(Name = "MaxGlueIndex", EmitDefaultValue = false)]
        public int? MaxGlueIndex { get; set; }

        /// <summary>
        /// Gets or Sets MinSentenceVariety
        /// </summary>
        [DataMember(Name = "MinSentenceVariety", EmitDefaultValue = false)]
        public int? MinSentenceVariety { get; set; }

        /// <summary>
        /// Gets or Sets HighestPronounPercentage
        /// </summary>
        [DataMember(Name = "HighestPronounPercentage", EmitDefaultValue = false)]
        public double? HighestPronounPercentage { get; set; }

        /// <summary>
        /// Gets or Sets LowestPronounPercentage
        /// </summary>
        [DataMember(Name = "LowestPronounPercentage", EmitDefaultValue = false)]
        public double? LowestPronounPercentage { get; set; }

        /// <summary>
        /// Gets or Sets HighestAcademicPronounPercentage
        /// </summary>
        [DataMember(Name = "HighestAcademicPronounPercentage", EmitDefaultValue = false)]
        public double? HighestAcademicPronounPercentage { get; set; }

        /// <summary>
        /// Gets or Sets HighestInitialPronounPercentage
        /// </summary>
        [DataMember(Name = "HighestInitialPronounPercentage", EmitDefaultValue = false)]
        public double? HighestInitialPronounPercentage { get; set; }

        /// <summary>
        /// Gets or Sets LowestInitialPronounPercentage
        /// </summary>
        [DataMember(Name = "LowestInitialPronounPercentage", EmitDefaultValue = false)]
        public double? LowestInitialPronounPercentage { get; set; }

        /// <summary>
        /// Gets or Sets LowestWeWeScore
        /// </summary>
        [DataMember(Name = "LowestWeWeScore", EmitDefaultValue = false)]
        public double? LowestWeWeScore { get; set; }

        /// <summary>
        /// Gets or Sets LongestAverageParagraphLength
        /// </summary>
        [DataMember(Name = "LongestAverageParagraphLength", EmitDefaultValue = false)]
        public double? LongestAverageParagraphLength { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("AnalysisSettings");
            sb.Append(" { ");
            if (PrintMembers(sb))
                sb.Append(' ');
            sb.Append('}');
            return sb.ToString();
        }
    }
}
