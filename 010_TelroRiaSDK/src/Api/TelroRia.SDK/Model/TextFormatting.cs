using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace TelroRia.SDK.Model;

/// <summary>
/// Defines TextFormatting. The Text Formatting is used in specifying the location of certain features in the Text. It is used only with some report types.
/// This will be null if it does not apply to your uploaded text.
/// </summary>
[DataContract]
public record  TextFormatting : IEquatable<TextFormatting>
{
    private FormattingTypeEnum? _formattingType;

    /// <summary>
    /// Gets or Sets FormattingType
    /// </summary>
    [DataMember(Name="FormattingType", EmitDefaultValue=false)]
    public TextFormatting.FormattingTypeEnum? FormattingType { get => _formattingType; set => _formattingType = value; }

    /// <summary>
    /// Initializes a new instance of the <see cref="TextFormatting" /> class.
    /// </summary>
    /// <param name="ColIndex">Relative column number of this cell within the row.</param>
    /// <param name="End">End character index in the text of the location of the feature.</param>
    /// <param name="FormattingType">FormattingType.</param>
    /// <param name="HeadingStyle">For &#x27;Heading&#x27; FormattingType, this is style name of heading, for example &#x27;H2&#x27; or &#x27;Title&#x27;..</param>
    /// <param name="ItemIndex">For list items, relative index of list item (potentially hierarchical).</param>
    /// <param name="ItemLabel">For list item, this is the text label of ordered list item, for example &#x27;iv.1.A&#x27;.</param>
    /// <param name="ListIndex">For list items, identifier that distinguishes different lists.</param>
    /// <param name="PageNumberEnd">For footnotes, this is the page number that the footnote ends on..</param>
    /// <param name="RowIndex">Relative row number of this cell within the table..</param>
    /// <param name="Start">Start character index in the text of the location of the feature.</param>
    public TextFormatting(int? ColIndex = null, int? End = null, FormattingTypeEnum? FormattingType = null, string HeadingStyle = null, int? ItemIndex = null, string ItemLabel = null, int? ListIndex = null, int? PageNumberEnd = null, int? RowIndex = null, int? Start = null)
    {
        this.ColIndex = ColIndex;
        this.End = End;
        this.FormattingType = FormattingType;
        this.HeadingStyle = HeadingStyle;
        this.ItemIndex = ItemIndex;
        this.ItemLabel = ItemLabel;
        this.ListIndex = ListIndex;
        this.PageNumberEnd = PageNumberEnd;
        this.RowIndex = RowIndex;
        this.Start = Start;
    }

/// <summary>
/// Relative column number of this cell within the row
/// </summary>
/// <value>Relative column number of this cell within the row</value>
    [DataMember(Name="ColIndex", EmitDefaultValue=false)]
    public int? ColIndex { get; set; }

    /// <summary>
    /// End character index in the text of the location of the feature
    /// </summary>
    /// <value>End character index in the text of the location of the feature</value>
    [DataMember(Name="End", EmitDefaultValue=false)]
    public int? End { get; set; }

    /// <summary>
    /// For &#x27;Heading&#x27; FormattingType, this is style name of heading, for example &#x27;H2&#x27; or &#x27;Title&#x27;.
    /// </summary>
    /// <value>For &#x27;Heading&#x27; FormattingType, this is style name of heading, for example &#x27;H2&#x27; or &#x27;Title&#x27;.</value>
    [DataMember(Name="HeadingStyle", EmitDefaultValue=false)]
    public string HeadingStyle { get; set; }

    /// <summary>
    /// For list items, relative index of list item (potentially hierarchical)
    /// </summary>
    /// <value>For list items, relative index of list item (potentially hierarchical)</value>
    [DataMember(Name="ItemIndex", EmitDefaultValue=false)]
    public int? ItemIndex { get; set; }

    /// <summary>
    /// For list item, this is the text label of ordered list item, for example &#x27;iv.1.A&#x27;
    /// </summary>
    /// <value>For list item, this is the text label of ordered list item, for example &#x27;iv.1.A&#x27;</value>
    [DataMember(Name="ItemLabel", EmitDefaultValue=false)]
    public string ItemLabel { get; set; }

    /// <summary>
    /// For list items, identifier that distinguishes different lists
    /// </summary>
    /// <value>For list items, identifier that distinguishes different lists</value>
    [DataMember(Name="ListIndex", EmitDefaultValue=false)]
    public int? ListIndex { get; set; }

    /// <summary>
    /// For footnotes, this is the page number that the footnote ends on.
    /// </summary>
    /// <value>For footnotes, this is the page number that the footnote ends on.</value>
    [DataMember(Name="PageNumberEnd", EmitDefaultValue=false)]
    public int? PageNumberEnd { get; set; }

    /// <summary>
    /// Relative row number of this cell within the table.
    /// </summary>
    /// <value>Relative row number of this cell within the table.</value>
    [DataMember(Name="RowIndex", EmitDefaultValue=false)]
    public int? RowIndex { get; set; }

    /// <summary>
    /// Start character index in the text of the location of the feature
    /// </summary>
    /// <value>Start character index in the text of the location of the feature</value>
    [DataMember(Name="Start", EmitDefaultValue=false)]
    public int? Start { get; set; }

    /// <summary>
    /// The kind of formatting feature located in the text.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum FormattingTypeEnum
    {
        /// <summary>
        /// Enum FormattingTypeEnum for BlockIndent
        /// </summary>
        [EnumMember(Value = "BlockIndent")]
        
        BlockIndent = 0,

        /// <summary>
        /// Enum FormattingTypeEnum for Heading
        /// </summary>
        [EnumMember(Value = "Heading")]
        
        Heading = 1,

        /// <summary>
        /// Enum FormattingTypeEnum for ListItem
        /// </summary>
        [EnumMember(Value = "ListItem")]
        
        ListItem = 2,

        /// <summary>
        /// Enum FormattingTypeEnum for BulletedList
        /// </summary>
        [EnumMember(Value = "BulletedList")]
        
        BulletedList = 3,

        /// <summary>
        /// Enum FormattingTypeEnum for Footnote
        /// </summary>
        [EnumMember(Value = "Footnote")]
        
        Footnote = 4,

        /// <summary>
        /// Enum FormattingTypeEnum for TableCell
        /// </summary>
        [EnumMember(Value = "TableCell")]
        
        TableCell = 5,

        /// <summary>
        /// Enum FormattingTypeEnum for TableRow
        /// </summary>
        [EnumMember(Value = "TableRow")]
        
        TableRow = 6,

        /// <summary>
        /// Enum FormattingTypeEnum for Table
        /// </summary>
        [EnumMember(Value = "Table")]
        
        Table = 7,

        /// <summary>
        /// Enum FormattingTypeEnum for Character
        /// </summary>
        [EnumMember(Value = "Character")]
        
        Character = 8,

        /// <summary>
        /// Enum FormattingTypeEnum for Dialogue
        /// </summary>
        [EnumMember(Value = "Dialogue")]
        
        Dialogue = 9,

        /// <summary>
        /// Enum FormattingTypeEnum for SceneName
        /// </summary>
        [EnumMember(Value = "SceneName")]
        
        SceneName = 10,

        /// <summary>
        /// Enum FormattingTypeEnum for TOC
        /// </summary>
        [EnumMember(Value = "TOC")]
        
        TOC = 11,

        /// <summary>
        /// Enum FormattingTypeEnum for TOA
        /// </summary>
        [EnumMember(Value = "TOA")]
        
        TOA = 12,

        /// <summary>
        /// Enum FormattingTypeEnum for NumberedList
        /// </summary>
        [EnumMember(Value = "NumberedList")]
        
        NumberedList = 13,
    }
}
