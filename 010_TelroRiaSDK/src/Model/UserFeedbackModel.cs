using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace TelroRia.SDK.Model
{ 
    /// <summary>
    /// Feedback on analysis outputs.
    /// </summary>
    [DataContract]
    public partial record UserFeedbackModel : IEquatable<UserFeedbackModel>
    { 

        /// <summary>
        /// The application that feedback was sent from.
        /// </summary>
        /// <value>The application that feedback was sent from.</value>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum ProductEnum
        {
            /// <summary>
            /// Enum Unknown for value: Unknown
            /// </summary>
            [EnumMember(Value = "Unknown")]
            Unknown = 0,

            /// <summary>
            /// Enum WebEditor for value: WebEditor
            /// </summary>
            [EnumMember(Value = "WebEditor")]
            WebEditor = 1,

            /// <summary>
            /// Enum Desktop for value: Desktop
            /// </summary>
            [EnumMember(Value = "Desktop")]
            Desktop = 2,

            /// <summary>
            /// Enum Office for value: Office
            /// </summary>
            [EnumMember(Value = "Office")]
            Office = 3,

            /// <summary>
            /// Enum ChromeExtension for value: ChromeExtension
            /// </summary>
            [EnumMember(Value = "ChromeExtension")]
            ChromeExtension = 4,

            /// <summary>
            /// Enum DesktopSetapp for value: DesktopSetapp
            /// </summary>
            [EnumMember(Value = "DesktopSetapp")]
            DesktopSetapp = 5,

            /// <summary>
            /// Enum Beyondgrammar for value: BeyondGrammar
            /// </summary>
            [EnumMember(Value = "BeyondGrammar")]
            BeyondGrammar = 6,

            /// <summary>
            /// Enum GoogleDocs for value: GoogleDocs
            /// </summary>
            [EnumMember(Value = "GoogleDocs")]
            GoogleDocs = 7,

            /// <summary>
            /// Enum SafariExtension for value: SafariExtension
            /// </summary>
            [EnumMember(Value = "SafariExtension")]
            SafariExtension = 8,

            /// <summary>
            /// Enum FirefoxExtension for value: FirefoxExtension
            /// </summary>
            [EnumMember(Value = "FirefoxExtension")]
            FirefoxExtension = 9,
            /// <summary>
            /// Enum EdgeExtension for value: EdgeExtension
            /// </summary>
            [EnumMember(Value = "EdgeExtension")]
            EdgeExtension = 10,
            /// <summary>
            /// Enum GoogleDocsV2 for value: GoogleDocsV2
            /// </summary>
            [EnumMember(Value = "GoogleDocsV2")]
            GoogleDocsV2 = 11,
            /// <summary>
            /// Enum MacWord for value: MacWord
            /// </summary>
            [EnumMember(Value = "MacWord")]
            MacWord = 12,
            /// <summary>
            /// Enum WindowsApp for value: WindowsApp
            /// </summary>
            [EnumMember(Value = "WindowsApp")]
            WindowsApp = 13,
            /// <summary>
            /// Enum MacApp for value: MacApp
            /// </summary>
            [EnumMember(Value = "MacApp")]
            MacApp = 14,
            /// <summary>
            /// Enum IOS for value: iOS
            /// </summary>
            [EnumMember(Value = "iOS")]
            IOS = 15,
            /// <summary>
            /// Enum Android for value: Android
            /// </summary>
            [EnumMember(Value = "Android")]
            Android = 16,
            /// <summary>
            /// Enum Winoutlook for value: WinOutlook
            /// </summary>
            [EnumMember(Value = "WinOutlook")]
            WinOutlook = 17
        }

        /// <summary>
        /// The application that feedback was sent from.
        /// </summary>
        /// <value>The application that feedback was sent from.</value>
        [DataMember(Name="Product", EmitDefaultValue=false)]
        public ProductEnum? Product { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="UserFeedbackModel" /> class.
        /// </summary>
        /// <param name="Sentence">The text that was checked.</param>
        /// <param name="HelpId">The help item that feedback is related to (e.g. grammar_wrong_verb)..</param>
        /// <param name="Start">Start position of the error in Sentence..</param>
        /// <param name="End">End position of the error in Sentence.  If omitted, then this message refers to the whole Sentence..</param>
        /// <param name="Suggestions">The suggestions for the error at the given position..</param>
        /// <param name="Comments">The users comments.</param>
        /// <param name="Product">The application that feedback was sent from..</param>
        /// <param name="ProductVersion">The version of the app sending (used for debugging)..</param>
        /// <param name="Report">Report combinations of Help Id, Source, and Product ID to avoid duplicates..</param>
        /// <param name="DocumentTypeId">The document type context when text is analysed.  If it is null then the user default document type is used..</param>
        public UserFeedbackModel(string Sentence = default(string), string HelpId = default(string), int? Start = default(int?), int? End = default(int?), string Suggestions = default(string), string Comments = default(string), ProductEnum? Product = default(ProductEnum?), string ProductVersion = default(string), string Report = default(string), long? DocumentTypeId = default(long?))
        {
            this.Sentence = Sentence;
            this.HelpId = HelpId;
            this.Start = Start;
            this.End = End;
            this.Suggestions = Suggestions;
            this.Comments = Comments;
            this.Product = Product;
            this.ProductVersion = ProductVersion;
            this.Report = Report;
            this.DocumentTypeId = DocumentTypeId;
        }

        /// <summary>
        /// The text that was checked
        /// </summary>
        /// <value>The text that was checked</value>
        [DataMember(Name="Sentence", EmitDefaultValue=false)]
        public string Sentence { get; set; }

        /// <summary>
        /// The help item that feedback is related to (e.g. grammar_wrong_verb).
        /// </summary>
        /// <value>The help item that feedback is related to (e.g. grammar_wrong_verb).</value>
        [DataMember(Name="HelpId", EmitDefaultValue=false)]
        public string HelpId { get; set; }

        /// <summary>
        /// Start position of the error in Sentence.
        /// </summary>
        /// <value>Start position of the error in Sentence.</value>
        [DataMember(Name="Start", EmitDefaultValue=false)]
        public int? Start { get; set; }

        /// <summary>
        /// End position of the error in Sentence.  If omitted, then this message refers to the whole Sentence.
        /// </summary>
        /// <value>End position of the error in Sentence.  If omitted, then this message refers to the whole Sentence.</value>
        [DataMember(Name="End", EmitDefaultValue=false)]
        public int? End { get; set; }

        /// <summary>
        /// The suggestions for the error at the given position.
        /// </summary>
        /// <value>The suggestions for the error at the given position.</value>
        [DataMember(Name="Suggestions", EmitDefaultValue=false)]
        public string Suggestions { get; set; }

        /// <summary>
        /// The users comments
        /// </summary>
        /// <value>The users comments</value>
        [DataMember(Name="Comments", EmitDefaultValue=false)]
        public string Comments { get; set; }


        /// <summary>
        /// The version of the app sending (used for debugging).
        /// </summary>
        /// <value>The version of the app sending (used for debugging).</value>
        [DataMember(Name="ProductVersion", EmitDefaultValue=false)]
        public string ProductVersion { get; set; }

        /// <summary>
        /// Report combinations of Help Id, Source, and Product ID to avoid duplicates.
        /// </summary>
        /// <value>Report combinations of Help Id, Source, and Product ID to avoid duplicates.</value>
        [DataMember(Name="Report", EmitDefaultValue=false)]
        public string Report { get; set; }

        /// <summary>
        /// The document type context when text is analysed.  If it is null then the user default document type is used.
        /// </summary>
        /// <value>The document type context when text is analysed.  If it is null then the user default document type is used.</value>
        [DataMember(Name="DocumentTypeId", EmitDefaultValue=false)]
        public long? DocumentTypeId { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
          var sb = new StringBuilder();
          sb.Append("UserFeedbackModel");
          sb.Append(" { ");
          if (PrintMembers(sb)) {
            sb.Append(' ');
          }
          sb.Append('}');
          return sb.ToString();
        }

        /// <summary>
        /// Appends the string presentation of the members of the object.
        /// </summary>
        /// <param name="builder">The string builder to append to.</param>
        /// <returns>True, if the members were appended with trailing separator. False, otherwise.</returns>
        protected virtual bool PrintMembers(StringBuilder builder) {
          RuntimeHelpers.EnsureSufficientExecutionStack();
          builder.Append("Product = ").Append(this.Product).Append(", ");
          builder.Append("Sentence = ").Append(this.Sentence).Append(", ");
          builder.Append("HelpId = ").Append(this.HelpId).Append(", ");
          builder.Append("Start = ").Append(this.Start).Append(", ");
          builder.Append("End = ").Append(this.End).Append(", ");
          builder.Append("Suggestions = ").Append(this.Suggestions).Append(", ");
          builder.Append("Comments = ").Append(this.Comments).Append(", ");
          builder.Append("ProductVersion = ").Append(this.ProductVersion).Append(", ");
          builder.Append("Report = ").Append(this.Report).Append(", ");
          builder.Append("DocumentTypeId = ").Append(this.DocumentTypeId);
          return true;
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            unchecked // Overflow is fine, just wrap
            {
                int hashCode = EqualityComparer<Type>.Default.GetHashCode(EqualityContract);
                hashCode = (hashCode * -1521134295) + EqualityComparer<ProductEnum?>.Default.GetHashCode(this.Product);
                hashCode = (hashCode * -1521134295) + EqualityComparer<string>.Default.GetHashCode(this.Sentence);
                hashCode = (hashCode * -1521134295) + EqualityComparer<string>.Default.GetHashCode(this.HelpId);
                hashCode = (hashCode * -1521134295) + EqualityComparer<int?>.Default.GetHashCode(this.Start);
                hashCode = (hashCode * -1521134295) + EqualityComparer<int?>.Default.GetHashCode(this.End);
                hashCode = (hashCode * -1521134295) + EqualityComparer<string>.Default.GetHashCode(this.Suggestions);
                hashCode = (hashCode * -1521134295) + EqualityComparer<string>.Default.GetHashCode(this.Comments);
                hashCode = (hashCode * -1521134295) + EqualityComparer<string>.Default.GetHashCode(this.ProductVersion);
                hashCode = (hashCode * -1521134295) + EqualityComparer<string>.Default.GetHashCode(this.Report);
                hashCode = (hashCode * -1521134295) + EqualityComparer<long?>.Default.GetHashCode(this.DocumentTypeId);
                return hashCode;
            }
        }

        /// <summary>
        /// Returns true if UserFeedbackModel instances are equal
        /// </summary>
        /// <param name="other">Instance of UserFeedbackModel to be compared</param>
        /// <returns>Boolean</returns>
        public virtual bool Equals(UserFeedbackModel other)
        {
            return ReferenceEquals(this, other) || (
                other != null &&
                (this.EqualityContract == other.EqualityContract) &&
                (
                    this.Product == other.Product ||
                    
                    EqualityComparer<ProductEnum?>.Default.Equals(this.Product, other.Product)
                ) && 
                (
                    this.Sentence == other.Sentence ||
                    
                    EqualityComparer<string>.Default.Equals(this.Sentence, other.Sentence)
                ) && 
                (
                    this.HelpId == other.HelpId ||
                    
                    EqualityComparer<string>.Default.Equals(this.HelpId, other.HelpId)
                ) && 
                (
                    this.Start == other.Start ||
                    
                    EqualityComparer<int?>.Default.Equals(this.Start, other.Start)
                ) && 
                (
                    this.End == other.End ||
                    
                    EqualityComparer<int?>.Default.Equals(this.End, other.End)
                ) && 
                (
                    this.Suggestions == other.Suggestions ||
                    
                    EqualityComparer<string>.Default.Equals(this.Suggestions, other.Suggestions)
                ) && 
                (
                    this.Comments == other.Comments ||
                    
                    EqualityComparer<string>.Default.Equals(this.Comments, other.Comments)
                ) && 
                (
                    this.ProductVersion == other.ProductVersion ||
                    
                    EqualityComparer<string>.Default.Equals(this.ProductVersion, other.ProductVersion)
                ) && 
                (
                    this.Report == other.Report ||
                    
                    EqualityComparer<string>.Default.Equals(this.Report, other.Report)
                ) && 
                (
                    this.DocumentTypeId == other.DocumentTypeId ||
                    
                    EqualityComparer<long?>.Default.Equals(this.DocumentTypeId, other.DocumentTypeId)
                ));
        }
    }

}
