#pragma warning disable 1591

namespace TelroRia.SDK.Model
{
    using System;
    using System.Linq;
    using System.Text;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using System.ComponentModel.DataAnnotations;
using SwaggerDateConverter = TelroRia.SDK.Client.SwaggerDateConverter;
    
    [DataContract]
        public record EditActionRequest : IEquatable<EditActionRequest>
    { 
        /// <summary>
        /// Gets or Sets ActionType
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum ActionTypeEnum
        {
            /// <summary>
            /// Enum Ignore for Ignore
            /// </summary>
            [EnumMember(Value = "Ignore")]
            Ignore = 0,
            /// <summary>
            /// Enum Accept for Accept
            /// </summary>
            [EnumMember(Value = "Accept")]
            Accept = 1,
            /// <summary>
            /// Enum AddToDictionary for AddToDictionary
            /// </summary>
            [EnumMember(Value = "AddToDictionary")]
            AddToDictionary = 2,
            /// <summary>
            /// Enum AcceptThesaurus for AcceptThesaurus
            /// </summary>
            [EnumMember(Value = "AcceptThesaurus")]
            AcceptThesaurus = 3,
            /// <summary>
            /// Enum OpenPopup for OpenPopup
            /// </summary>
            [EnumMember(Value = "OpenPopup")]
            OpenPopup = 4,
            /// <summary>
            /// Enum OpenHelp for OpenHelp
            /// </summary>
            [EnumMember(Value = "OpenHelp")]
            OpenHelp = 5,
            /// <summary>
            /// Enum AcceptAllInstancesStyleGuide for AcceptAllInstancesStyleGuide
            /// </summary>
            [EnumMember(Value = "AcceptAllInstancesStyleGuide")]
            AcceptAllInstancesStyleGuide = 6,
            /// <summary>
            /// Enum AcceptAllStyleGuide for AcceptAllStyleGuide
            /// </summary>
            [EnumMember(Value = "AcceptAllStyleGuide")]
            AcceptAllStyleGuide = 7,
            /// <summary>
            /// Enum StartSession for StartSession
            /// </summary>
            [EnumMember(Value = "StartSession")]
            StartSession = 8        }
        
        /// <summary>
        /// Gets or Sets ActionType
        /// </summary>
        [DataMember(Name="ActionType", EmitDefaultValue=false)]
        public ActionTypeEnum? ActionType { get; set; }

        /// <summary>
        /// Gets or Sets Product
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum ProductEnum
        {
            /// <summary>
            /// Enum Unknown for Unknown
            /// </summary>
            [EnumMember(Value = "Unknown")]
            Unknown = 0,
            /// <summary>
            /// Enum WebEditor for WebEditor
            /// </summary>
            [EnumMember(Value = "WebEditor")]
            WebEditor = 1,
            /// <summary>
            /// Enum Desktop for Desktop
            /// </summary>
            [EnumMember(Value = "Desktop")]
            Desktop = 2,
            /// <summary>
            /// Enum Office for Office
            /// </summary>
            [EnumMember(Value = "Office")]
            Office = 3,
            /// <summary>
            /// Enum ChromeExtension for ChromeExtension
            /// </summary>
            [EnumMember(Value = "ChromeExtension")]
            ChromeExtension = 4,
            /// <summary>
            /// Enum DesktopSetapp for DesktopSetapp
            /// </summary>
            [EnumMember(Value = "DesktopSetapp")]
            DesktopSetapp = 5,
            /// <summary>
            /// Enum BeyondGrammar for BeyondGrammar
            /// </summary>
            [EnumMember(Value = "BeyondGrammar")]
            BeyondGrammar = 6,
            /// <summary>
            /// Enum GoogleDocs for GoogleDocs
            /// </summary>
            [EnumMember(Value = "GoogleDocs")]
            GoogleDocs = 7,
            /// <summary>
            /// Enum SafariExtension for SafariExtension
            /// </summary>
            [EnumMember(Value = "SafariExtension")]
            SafariExtension = 8,
            /// <summary>
            /// Enum FirefoxExtension for FirefoxExtension
            /// </summary>
            [EnumMember(Value = "FirefoxExtension")]
            FirefoxExtension = 9,
            /// <summary>
            /// Enum EdgeExtension for EdgeExtension
            /// </summary>
            [EnumMember(Value = "EdgeExtension")]
            EdgeExtension = 10,
            /// <summary>
            /// Enum GoogleDocsV2 for GoogleDocsV2
            /// </summary>
            [EnumMember(Value = "GoogleDocsV2")]
            GoogleDocsV2 = 11,
            /// <summary>
            /// Enum MacWord for MacWord
            /// </summary>
            [EnumMember(Value = "MacWord")]
            MacWord = 12,
            /// <summary>
            /// Enum WindowsApp for WindowsApp
            /// </summary>
            [EnumMember(Value = "WindowsApp")]
            WindowsApp = 13,
            /// <summary>
            /// Enum MacApp for MacApp
            /// </summary>
            [EnumMember(Value = "MacApp")]
            MacApp = 14,
            /// <summary>
            /// Enum IOS for iOS
            /// </summary>
            [EnumMember(Value = "iOS")]
            IOS = 15,
            /// <summary>
            /// Enum Android for Android
            /// </summary>
            [EnumMember(Value = "Android")]
            Android = 16,
            /// <summary>
            /// Enum WinOutlook for WinOutlook
            /// </summary>
            [EnumMember(Value = "WinOutlook")]
            WinOutlook = 17        }
        
        /// <summary>
        /// Gets or Sets Product
        /// </summary>
        [DataMember(Name="Product", EmitDefaultValue=false)]
        public ProductEnum? Product { get; set; }

        /// <summary>
        /// Gets or Sets ActionSource
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum ActionSourceEnum
        {
            /// <summary>
            /// Enum Unknown for Unknown
            /// </summary>
            [EnumMember(Value = "Unknown")]
            Unknown = 0,
            /// <summary>
            /// Enum SmallPopup for SmallPopup
            /// </summary>
            [EnumMember(Value = "SmallPopup")]
            SmallPopup = 1,
            /// <summary>
            /// Enum StandardPopup for StandardPopup
            /// </summary>
            [EnumMember(Value = "StandardPopup")]
            StandardPopup = 2,
            /// <summary>
            /// Enum RealtimeSidebar for RealtimeSidebar
            /// </summary>
            [EnumMember(Value = "RealtimeSidebar")]
            RealtimeSidebar = 3,
            /// <summary>
            /// Enum StandardSidebar for StandardSidebar
            /// </summary>
            [EnumMember(Value = "StandardSidebar")]
            StandardSidebar = 4        }
        
        /// <summary>
        /// Gets or Sets ActionSource
        /// </summary>
        [DataMember(Name="ActionSource", EmitDefaultValue=false)]
        public ActionSourceEnum? ActionSource { get; set; }


        /// <summary>
        /// Initializes a new instance of the <see cref="EditActionRequest" /> class.
        /// </summary>
        /// <param name="ActionType">ActionType.</param>
        /// <param name="Report">Report.</param>
        /// <param name="Category">Category.</param>
        /// <param name="HelpId">HelpId.</param>
        /// <param name="HighlightedText">HighlightedText.</param>
        /// <param name="SuggestedText">SuggestedText.</param>
        /// <param name="Product">Product.</param>
        /// <param name="AlsoMoveNext">AlsoMoveNext.</param>
        /// <param name="ActionSource">ActionSource.</param>
        /// <param name="SuggestionIndex">SuggestionIndex.</param>
        /// <param name="DocumentTypeId">DocumentTypeId.</param>
        /// <param name="TagHashId">TagHashId.</param>
        public EditActionRequest(ActionTypeEnum? ActionType = default(ActionTypeEnum?), string Report = default(string), string Category = default(string), string HelpId = default(string), string HighlightedText = default(string), string SuggestedText = default(string), ProductEnum? Product = default(ProductEnum?), bool? AlsoMoveNext = default(bool?), ActionSourceEnum? ActionSource = default(ActionSourceEnum?), int? SuggestionIndex = default(int?), long? DocumentTypeId = default(long?), string TagHashId = default(string))
        {
            this.ActionType = ActionType;
            this.Report = Report;
            this.Category = Category;
            this.HelpId = HelpId;
            this.HighlightedText = HighlightedText;
            this.SuggestedText = SuggestedText;
            this.Product = Product;
            this.AlsoMoveNext = AlsoMoveNext;
            this.ActionSource = ActionSource;
            this.SuggestionIndex = SuggestionIndex;
            this.DocumentTypeId = DocumentTypeId;
            this.TagHashId = TagHashId;
        }
        
        /// <summary>
        /// Gets or Sets Report
        /// </summary>
        [DataMember(Name="Report", EmitDefaultValue=false)]
        public string Report { get; set; }

        /// <summary>
        /// Gets or Sets Category
        /// </summary>
        [DataMember(Name="Category", EmitDefaultValue=false)]
        public string Category { get; set; }

        /// <summary>
        /// Gets or Sets HelpId
        /// </summary>
        [DataMember(Name="HelpId", EmitDefaultValue=false)]
        public string HelpId { get; set; }

        /// <summary>
        /// Gets or Sets HighlightedText
        /// </summary>
        [DataMember(Name="HighlightedText", EmitDefaultValue=false)]
        public string HighlightedText { get; set; }

        /// <summary>
        /// Gets or Sets SuggestedText
        /// </summary>
        [DataMember(Name="SuggestedText", EmitDefaultValue=false)]
        public string SuggestedText { get; set; }

        /// <summary>
        /// Gets or Sets AlsoMoveNext
        /// </summary>
        [DataMember(Name="AlsoMoveNext", EmitDefaultValue=false)]
        public bool? AlsoMoveNext { get; set; }

        /// <summary>
        /// Gets or Sets SuggestionIndex
        /// </summary>
        [DataMember(Name="SuggestionIndex", EmitDefaultValue=false)]
        public int? SuggestionIndex { get; set; }

        /// <summary>
        /// Gets or Sets DocumentTypeId
        /// </summary>
        [DataMember(Name="DocumentTypeId", EmitDefaultValue=false)]
        public long? DocumentTypeId { get; set; }

        /// <summary>
        /// Gets or Sets TagHashId
        /// </summary>
        [DataMember(Name="TagHashId", EmitDefaultValue=false)]
        public string TagHashId { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
          var sb = new StringBuilder();
          sb.Append("EditActionRequest");
          sb.Append(" { ");
          if (PrintMembers(sb)) {
            sb.Append(' ');
          }
          sb.Append('}');
          return sb.ToString();
        }

        protected virtual bool PrintMembers(StringBuilder builder) {
          builder.Append("ActionType = ");
          builder.Append(this.ActionType);
          builder.Append(", Product = ");
          builder.Append(this.Product);
          builder.Append(", ActionSource = ");
          builder.Append(this.ActionSource);
          builder.Append(", Report = ");
          builder.Append(this.Report);
          builder.Append(", Category = ");
          builder.Append(this.Category);
          builder.Append(", HelpId = ");
          builder.Append(this.HelpId);
          builder.Append(", HighlightedText = ");
          builder.Append(this.HighlightedText);
          builder.Append(", SuggestedText = ");
          builder.Append(this.SuggestedText);
          builder.Append(", AlsoMoveNext = ");
          builder.Append(this.AlsoMoveNext);
          builder.Append(", SuggestionIndex = ");
          builder.Append(this.SuggestionIndex);
          builder.Append(", DocumentTypeId = ");
          builder.Append(this.DocumentTypeId);
          builder.Append(", TagHashId = ");
          builder.Append(this.TagHashId);
          return true;
        }

        /// <summary>
        /// Returns the hash code for this object
        /// </summary>
        /// <returns>A hash code for this object</returns>
        public override int GetHashCode()
        {
          unchecked // Overflow is fine, just wrap
          {
              int hashCode = EqualityComparer<Type>.Default.GetHashCode(EqualityContract);
              hashCode = hashCode * -1521134295 + EqualityComparer<ActionTypeEnum?>.Default.GetHashCode(this.ActionType);
              hashCode = hashCode * -1521134295 + EqualityComparer<ProductEnum?>.Default.GetHashCode(this.Product);
              hashCode = hashCode * -1521134295 + EqualityComparer<ActionSourceEnum?>.Default.GetHashCode(this.ActionSource);
              hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(this.Report);
              hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(this.Category);
              hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(this.HelpId);
              hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(this.HighlightedText);
              hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(this.SuggestedText);
              hashCode = hashCode * -1521134295 + EqualityComparer<bool?>.Default.GetHashCode(this.AlsoMoveNext);
              hashCode = hashCode * -1521134295 + EqualityComparer<int?>.Default.GetHashCode(this.SuggestionIndex);
              hashCode = hashCode * -1521134295 + EqualityComparer<long?>.Default.GetHashCode(this.DocumentTypeId);
            unchecked // Overflow is fine, just wrap
            {
              hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(this.TagHashId);
            }
            return hashCode;
          }
        }

        /// <summary>
        /// Returns true if EditActionRequest instances are equal
        /// </summary>
        /// <param name="other">Instance of EditActionRequest to be compared</param>
        /// <returns>Boolean</returns>
        public virtual bool Equals(EditActionRequest other)
        {
          if (ReferenceEquals(this, other)) return true;
          if (ReferenceEquals(null, other)) return false;

          return 
            EqualityContract == other.EqualityContract &&

                EqualityComparer<ActionTypeEnum?>.Default.Equals(this.ActionType, other.ActionType) &&
                EqualityComparer<ProductEnum?>.Default.Equals(this.Product, other.Product) &&
                EqualityComparer<ActionSourceEnum?>.Default.Equals(this.ActionSource, other.ActionSource) &&
                EqualityComparer<string>.Default.Equals(this.Report, other.Report) &&
                EqualityComparer<string>.Default.Equals(this.Category, other.Category) &&
                EqualityComparer<string>.Default.Equals(this.HelpId, other.HelpId) &&
                EqualityComparer<string>.Default.Equals(this.HighlightedText, other.HighlightedText) &&
                EqualityComparer<string>.Default.Equals(this.SuggestedText, other.SuggestedText) &&
                EqualityComparer<bool?>.Default.Equals(this.AlsoMoveNext, other.AlsoMoveNext) &&
                EqualityComparer<int?>.Default.Equals(this.SuggestionIndex, other.SuggestionIndex) &&
                EqualityComparer<long?>.Default.Equals(this.DocumentTypeId, other.DocumentTypeId) &&
                EqualityComparer<string>.Default.Equals(this.TagHashId, other.TagHashId);
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="original">the object to copy</param>
        protected EditActionRequest(EditActionRequest original)
        {
            this.ActionType = original.ActionType;
            this.Product = original.Product;
            this.ActionSource = original.ActionSource;
            this.Report = original.Report;
            this.Category = original.Category;
            this.HelpId = original.HelpId;
            this.HighlightedText = original.HighlightedText;
            this.SuggestedText = original.SuggestedText;
            this.AlsoMoveNext = original.AlsoMoveNext;
            this.SuggestionIndex = original.SuggestionIndex;
            this.DocumentTypeId = original.DocumentTypeId;
            this.TagHashId = original.TagHashId;
        }

        protected virtual Type EqualityContract { get { return typeof(EditActionRequest); } }
    }
}
#pragma warning restore 1591
