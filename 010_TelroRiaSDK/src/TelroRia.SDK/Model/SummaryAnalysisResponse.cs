using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using RestSharp;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using OpenAPIDateConverter = TelroRia.SDK.Client.OpenAPIDateConverter;

namespace TelroRia.SDK.Model
{
    /// <summary>
    /// SummaryAnalysisResponse
    /// </summary>
    [DataContract(Name = "SummaryAnalysisResponse")]
    public record SummaryAnalysisResponse 
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SummaryAnalysisResponse" /> class.
        /// </summary>
        /// <param name="Text">Text.</param>
        /// <param name="Stats">Stats.</param>
        /// <param name="TOC">TOC.</param>
        public SummaryAnalysisResponse(string Text = default(string), DashboardStats Stats = default(DashboardStats), string TOC = default(string))
        {
            this.Text = Text;
            this.Stats = Stats;
            this.TOC = TOC;
        }

        /// <summary>
        /// Gets or Sets Text
        /// </summary>
        [DataMember(Name = "Text", EmitDefaultValue = false)]
        public string Text { get; set; }

        /// <summary>
        /// Gets or Sets Stats
        /// </summary>
        [DataMember(Name = "Stats", EmitDefaultValue = false)]
        public DashboardStats Stats { get; set; }

        /// <summary>
        /// Gets or Sets TOC
        /// </summary>
        [DataMember(Name = "TOC", EmitDefaultValue = false)]
        public string TOC { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("SummaryAnalysisResponse");
            sb.Append(" { ");
            if (PrintMembers(sb)) {
                sb.Append(' ');
            }
            sb.Append('}');
            return sb.ToString();
        }
        protected virtual bool PrintMembers(StringBuilder builder) {
            builder.Append($"Text = {this.Text}, Stats = {this.Stats}, TOC = {this.TOC}");
            return true;
        }

        /// <summary>
        /// Get the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            unchecked // Overflow is fine, just wrap
            {
                int hashCode = EqualityContract.GetHashCode();
                hashCode = (hashCode * -1521134295) + EqualityComparer<string>.Default.GetHashCode(Text);
                hashCode = (hashCode * -1521134295) + EqualityComparer<DashboardStats>.Default.GetHashCode(Stats);
                hashCode = (hashCode * -1521134295) + EqualityComparer<string>.Default.GetHashCode(TOC);
                return hashCode;
            }
        }

        public virtual bool Equals(SummaryAnalysisResponse other)
        {
            return (object)this == (object)other || (other is not null && this.EqualityContract == other.EqualityContract && EqualityComparer<string>.Default.Equals(this.Text, other.Text) && EqualityComparer<DashboardStats>.Default.Equals(this.Stats, other.Stats) && EqualityComparer<string>.Default.Equals(this.TOC, other.TOC));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SummaryAnalysisResponse" /> class
        /// with parameters copied from the provided record instance.
        /// </summary>
        /// <param name="original">The instance to copy parameters from</param>
        /// <remarks>This is used by record 'with' expressions</remarks>
        protected SummaryAnalysisResponse(SummaryAnalysisResponse original)
        {
            this.Text = original.Text;
            this.Stats = original.Stats;
            this.TOC = original.TOC;
        }
    }
}
