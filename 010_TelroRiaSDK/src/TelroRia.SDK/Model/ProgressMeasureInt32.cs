using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace TelroRia.SDK.Model
{
    [DataContract]
    public record ProgressMeasureInt32 : IEquatable<ProgressMeasureInt32>
    { 
        /// <summary>
        /// Gets or Sets Feedback
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum FeedbackEnum
        {

            /// <summary>
            /// Enum PositiveEnum for Positive
            /// </summary>
            [EnumMember(Value = "Positive")]
            Positive,

            /// <summary>
            /// Enum NegativeEnum for Negative
            /// </summary>
            [EnumMember(Value = "Negative")]
            Negative,

            /// <summary>
            /// Enum NeutralEnum for Neutral
            /// </summary>
            [EnumMember(Value = "Neutral")]
            Neutral,

            /// <summary>
            /// Enum NoneEnum for None
            /// </summary>
            [EnumMember(Value = "None")]
            None
        }

        /// <summary>
        /// Gets or Sets Feedback
        /// </summary>
        [DataMember(Name = "Feedback", EmitDefaultValue = false)]
        public FeedbackEnum? Feedback { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProgressMeasureInt32" /> class.
        /// </summary>
        /// <param name="Amount">Amount.</param>
        /// <param name="Advice">Advice.</param>
        /// <param name="Feedback">Feedback.</param>
        public ProgressMeasureInt32(Nullable<int> Amount = default(Nullable<int>), string Advice = default(string), FeedbackEnum? Feedback = default(FeedbackEnum?))
        {
            this.Amount = Amount;
            this.Advice = Advice;
            this.Feedback = Feedback;
        }
        
        /// <summary>
        /// Gets or Sets Amount
        /// </summary>
        [DataMember(Name = "Amount", EmitDefaultValue = false)]
        public Nullable<int> Amount { get; set; }

        /// <summary>
        /// Gets or Sets Advice
        /// </summary>
        [DataMember(Name = "Advice", EmitDefaultValue = false)]
        public string Advice { get; set; }
    }
}
