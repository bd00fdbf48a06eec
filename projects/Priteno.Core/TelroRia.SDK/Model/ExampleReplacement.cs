using System.Runtime.Serialization;

namespace TelroRia.SDK.Model
{
    /// <summary>
    /// An example sentence that shows how a tag's replacement reads
    /// </summary>
    [DataContract]
    public partial class ExampleReplacement
    {
        /// <summary>
        /// Gets or Sets ExampleSentence
        /// </summary>
        [DataMember(Name="ExampleSentence", EmitDefaultValue=false)]
        public string ExampleSentence { get; set; }

        /// <summary>
        /// Gets or Sets Group
        /// </summary>
        [DataMember(Name="Group", EmitDefaultValue=false)]
        public string Group { get; set; }

        /// <summary>
        /// Gets or Sets StartIndex
        /// </summary>
        [DataMember(Name="StartIndex", EmitDefaultValue=false)]
        public int StartIndex { get; set; }

        /// <summary>
        /// Gets or Sets EndIndex
        /// </summary>
        [DataMember(Name="EndIndex", EmitDefaultValue=false)]
        public int EndIndex { get; set; }

        /// <summary>
        /// Gets or Sets Replacement
        /// </summary>
        [DataMember(Name="Replacement", EmitDefaultValue=false)]
        public string Replacement { get; set; }
    }
}
