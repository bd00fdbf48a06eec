using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.CompilerServices;

namespace TelroRia.SDK.Model {
  /// <summary>
  /// Model for Critique request
  /// </summary>
  [DataContract]
  public record CritiqueAnalysisRequest {
    /// <summary>
    /// Gets or Sets Style
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StyleEnum
    {
        /// <summary>
        /// Enum NotSet for value: NotSet
        /// </summary>
        [EnumMember(Value = "NotSet")]
        NotSet = 0,

        /// <summary>
        /// Enum General for value: General
        /// </summary>
        [EnumMember(Value = "General")]
        General = 1,

        /// <summary>
        /// Enum Academic for value: Academic
        /// </summary>
        [EnumMember(Value = "Academic")]
        Academic = 2,

        /// <summary>
        /// Enum Business for value: Business
        /// </summary>
        [EnumMember(Value = "Business")]
        Business = 3,

        /// <summary>
        /// Enum Technical for value: Technical
        /// </summary>
        [EnumMember(Value = "Technical")]
        Technical = 4,

        /// <summary>
        /// Enum Creative for value: Creative
        /// </summary>
        [EnumMember(Value = "Creative")]
        Creative = 5,

        /// <summary>
        /// Enum Casual for value: Casual
        /// </summary>
        [EnumMember(Value = "Casual")]
        Casual = 6,

        /// <summary>
        /// Enum Web for value: Web
        /// </summary>
        [EnumMember(Value = "Web")]
        Web = 7,

        /// <summary>
        /// Enum Script for value: Script
        /// </summary>
        [EnumMember(Value = "Script")]
        Script = 8
    }

    /// <summary>
    /// Gets or Sets Style
    /// </summary>
    [DataMember(Name="Style", EmitDefaultValue=false)]
    public StyleEnum? Style { get; set; }

    /// <summary>
    /// Gets or Sets Language
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum LanguageEnum
    {
        /// <summary>
        /// Enum EnUS for value: en_US
        /// </summary>
        [EnumMember(Value = "en_US")]
        EnUS = 0,

        /// <summary>
        /// Enum EnUK for value: en_UK
        /// </summary>
        [EnumMember(Value = "en_UK")]
        EnUK = 1,

        /// <summary>
        /// Enum EnAU for value: en_AU
        /// </summary>
        [EnumMember(Value = "en_AU")]
        EnAU = 2,

        /// <summary>
        /// Enum EnCA for value: en_CA
        /// </summary>
        [EnumMember(Value = "en_CA")]
        EnCA = 3,

        /// <summary>
        /// Enum En for value: en
        /// </summary>
        [EnumMember(Value = "en")]
        En = 4,

        /// <summary>
        /// Enum Es for value: es
        /// </summary>
        [EnumMember(Value = "es")]
        Es = 5
    }

    /// <summary>
    /// Gets or Sets Language
    /// </summary>
    [DataMember(Name="Language", EmitDefaultValue=false)]
    public LanguageEnum? Language { get; set; }

    /// <summary>
    /// Gets or Sets Text
    /// </summary>
    [DataMember(Name="Text", EmitDefaultValue=false)]
    public string Text { get; set; }

    /// <summary>
    /// Gets or Sets IncludeTOC
    /// </summary>
    [DataMember(Name="IncludeTOC", EmitDefaultValue=false)]
    public bool? IncludeTOC { get; set; }

    /// <summary>
    /// Gets or Sets CombineToc
    /// </summary>
    [DataMember(Name="CombineToc", EmitDefaultValue=false)]
    public bool? CombineToc { get; set; }

    /// <summary>
    /// Gets or Sets DocumentType
    /// </summary>
    [DataMember(Name="DocumentType", EmitDefaultValue=false)]
    public long? DocumentType { get; set; }

    /// <summary>
    /// Gets or Sets TeamId
    /// </summary>
    [DataMember(Name="TeamId", EmitDefaultValue=false)]
    public string TeamId { get; set; }

    /// <summary>
    /// Gets or Sets InternalTeamId
    /// </summary>
    [DataMember(Name="InternalTeamId", EmitDefaultValue=false)]
    public long? InternalTeamId { get; private set; }

    /// <summary>
    /// Gets or Sets Document
    /// </summary>
    [DataMember]
    public DocumentMetadataRequest Document { get; set; }

    [JsonConstructorAttribute]
    protected CritiqueAnalysisRequest() { }
    /// <summary>
    /// Initializes a new instance of the <see cref="CritiqueAnalysisRequest" /> class.
    /// </summary>
    /// <param name="Text">Text.</param>
    /// <param name="IncludeTOC">IncludeTOC.</param>
    /// <param name="CombineToc">CombineToc.</param>
    /// <param name="Style">Style.</param>
    /// <param name="DocumentType">DocumentType.</param>
    /// <param name="Language">Language (default to LanguageEnum.En).</param>
    /// <param name="TeamId">TeamId.</param>
    /// <param name="Document">Document.</param>
    public CritiqueAnalysisRequest(string Text = default, bool? IncludeTOC = default, bool? CombineToc = default, StyleEnum? Style = StyleEnum.General, long? DocumentType = default, LanguageEnum? Language = LanguageEnum.En, string TeamId = default, DocumentMetadataRequest Document = default) {
      // to ensure "Text" is required (not null)
      if (Text == null) {
        throw new InvalidDataException("Text is a required property for CritiqueAnalysisRequest and cannot be null");
      }
      else {
        this.Text = Text;
      }
      // to ensure "Style" is required (not null)
      if (Style == null) {
        throw new InvalidDataException("Style is a required property for CritiqueAnalysisRequest and cannot be null");
      }
      else {
        this.Style = Style;
      }
      // to ensure "Language" is required (not null)
      if (Language == null) {
        throw new InvalidDataException("Language is a required property for CritiqueAnalysisRequest and cannot be null");
      }
      else {
        this.Language = Language;
      }
      this.IncludeTOC = IncludeTOC;
      this.CombineToc = CombineToc;
      this.DocumentType = DocumentType;
      this.TeamId = TeamId;
      this.Document = Document;
    }

    /// <summary>
    /// Returns the string presentation of the object
    /// </summary>
    /// <returns>String presentation of the object</returns>
    public override string ToString() {
      var sb = new StringBuilder();
      sb.Append("CritiqueAnalysisRequest");
      sb.Append(" { ");
      if (PrintMembers(sb)) {
      sb.Append(' ');
      }
      sb.Append('}');
      return sb.ToString();
    }

    /// <summary>Provides a method for debugger display or related purposes.</summary>
    /// <param name="builder">The builder.</param>
    /// <returns><c>true</c>, if print members was successful; <c>false</c> otherwise.</returns>
    protected virtual bool PrintMembers(StringBuilder builder) {
      System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
      builder.Append("Style = ").Append(Style);
      builder.Append(", Language = ").Append(Language);
      builder.Append(", Text = ").Append(Text);
      builder.Append(", IncludeTOC = ").Append(IncludeTOC);
      builder.Append(", CombineToc = ").Append(CombineToc);
      builder.Append(", DocumentType = ").Append(DocumentType);
      builder.Append(", TeamId = ").Append(TeamId);
      builder.Append(", InternalTeamId = ").Append(InternalTeamId);
      builder.Append(", Document = ").Append(Document);
      return true;
    }

    /// <summary>
    /// Returns the hash code for this instance.
    /// </summary>
    /// The hash code.
    public override int GetHashCode() {
      unchecked {
        int hashCode = this.GetType().GetHashCode();
        hashCode = (hashCode * -1521134295) + EqualityComparer<StyleEnum?>.Default.GetHashCode(Style);
        hashCode = (hashCode * -1521134295) + EqualityComparer<LanguageEnum?>.Default.GetHashCode(Language);
        hashCode = (hashCode * -1521134295) + EqualityComparer<string>.Default.GetHashCode(Text);
        hashCode = (hashCode * -1521134295) + EqualityComparer<bool?>.Default.GetHashCode(IncludeTOC);
        hashCode = (hashCode * -1521134295) + EqualityComparer<bool?>.Default.GetHashCode(CombineToc);
        hashCode = (hashCode * -1521134295) + EqualityComparer<long?>.Default.GetHashCode(DocumentType);
        hashCode = (hashCode * -1521134295) + EqualityComparer<string>.Default.GetHashCode(TeamId);
        hashCode = (hashCode * -1521134295) + EqualityComparer<long?>.Default.GetHashCode(InternalTeamId);
        hashCode = (hashCode * -1521134295) + EqualityComparer<DocumentMetadataRequest>.Default.GetHashCode(Document);
        return hashCode;
      }
    }

    /// <summary>
    /// Returns true if CritiqueAnalysisRequest instances are equal
    /// </summary>
    /// <param name="other">Instance of CritiqueAnalysisRequest to be compared</param>
    /// <returns>Boolean</returns>
    public virtual bool Equals(CritiqueAnalysisRequest other) {
      if (ReferenceEquals(null, other)) {
        return false;
      }
      if (ReferenceEquals(this, other)) {
        return true;
      }
      return 
        EqualityContract == other.EqualityContract &&
        EqualityComparer<StyleEnum?>.Default.Equals(Style, other.Style) &&
        EqualityComparer<LanguageEnum?>.Default.Equals(Language, other.Language) &&
        EqualityComparer<string>.Default.Equals(Text, other.Text) &&
        EqualityComparer<bool?>.Default.Equals(IncludeTOC, other.IncludeTOC) &&
        EqualityComparer<bool?>.Default.Equals(CombineToc, other.CombineToc) &&
        EqualityComparer<long?>.Default.Equals(DocumentType, other.DocumentType) &&
        EqualityComparer<string>.Default.Equals(TeamId, other.TeamId) &&
        EqualityComparer<long?>.Default.Equals(InternalTeamId, other.InternalTeamId) &&
        EqualityComparer<DocumentMetadataRequest>.Default.Equals(Document, other.Document);
    }
  }

}
