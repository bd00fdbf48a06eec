using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.CompilerServices;

namespace TelroRia.SDK.Model {
  /// <summary>
  /// Model for daily stats
  /// </summary>
  [DataContract]
  public record DailyMetricRequest {
    /// <summary>
    /// Gets or Sets MetricType
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum MetricTypeEnum
    {
        /// <summary>
        /// Enum Daily for value: Daily
        /// </summary>
        [EnumMember(Value = "Daily")]
        Daily = 0
    }

    /// <summary>
    /// Gets or Sets MetricType
    /// </summary>
    [DataMember(Name="MetricType", EmitDefaultValue=false)]
    public MetricTypeEnum? MetricType { get; set; }

    /// <summary>
    /// Gets or Sets Product
    /// </summary>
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
        /// Enum BeyondGrammar for value: BeyondGrammar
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
        /// Enum WinOutlook for value: WinOutlook
        /// </summary>
        [EnumMember(Value = "WinOutlook")]
        WinOutlook = 17
    }

    /// <summary>
    /// Gets or Sets Product
    /// </summary>
    [DataMember(Name="Product", EmitDefaultValue=false)]
    public ProductEnum? Product { get; set; }

    /// <summary>
    /// Gets or Sets ProductVersion
    /// </summary>
    [DataMember(Name="ProductVersion", EmitDefaultValue=false)]
    public string ProductVersion { get; set; }

    /// <summary>
    /// Gets or Sets Data
    /// </summary>
    [DataMember(Name="Data", EmitDefaultValue=false)]
    public string Data { get; set; }

    /// <summary>
    /// Initializes a new instance of the <see cref="DailyMetricRequest" /> class.
    /// </summary>
    /// <param name="MetricType">MetricType.</param>
    /// <param name="Product">Product.</param>
    /// <param name="ProductVersion">ProductVersion.</param>
    /// <param name="Data">Data.</param>
    public DailyMetricRequest(MetricTypeEnum? MetricType = default, ProductEnum? Product = default, string ProductVersion = default, string Data = default) {
      this.MetricType = MetricType;
      this.Product = Product;
      this.ProductVersion = ProductVersion;
      this.Data = Data;
    }

    /// <summary>
    /// Returns the string presentation of the object
    /// </summary>
    /// <returns>String presentation of the object</returns>
    public override string ToString() {
      var sb = new StringBuilder();
      sb.Append("DailyMetricRequest");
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
      builder.Append("MetricType = ").Append(MetricType);
      builder.Append(", Product = ").Append(Product);
      builder.Append(", ProductVersion = ").Append(ProductVersion);
      builder.Append(", Data = ").Append(Data);
      return true;
    }

    /// <summary>
    /// Returns the hash code for this instance.
    /// </summary>
    /// The hash code.
    public override int GetHashCode() {
      unchecked {
        int hashCode = this.GetType().GetHashCode();
        hashCode = (hashCode * -1521134295) + EqualityComparer<MetricTypeEnum?>.Default.GetHashCode(MetricType);
        hashCode = (hashCode * -1521134295) + EqualityComparer<ProductEnum?>.Default.GetHashCode(Product);
        hashCode = (hashCode * -1521134295) + EqualityComparer<string>.Default.GetHashCode(ProductVersion);
        hashCode = (hashCode * -1521134295) + EqualityComparer<string>.Default.GetHashCode(Data);
        return hashCode;
      }
    }

    /// <summary>
    /// Returns true if DailyMetricRequest instances are equal
    /// </summary>
    /// <param name="other">Instance of DailyMetricRequest to be compared</param>
    /// <returns>Boolean</returns>
    public virtual bool Equals(DailyMetricRequest other) {
      if (ReferenceEquals(null, other)) {
        return false;
      }
      if (ReferenceEquals(this, other)) {
        return true;
      }
      return 
        EqualityContract == other.EqualityContract &&
        EqualityComparer<MetricTypeEnum?>.Default.Equals(MetricType, other.MetricType) &&
        EqualityComparer<ProductEnum?>.Default.Equals(Product, other.Product) &&
        EqualityComparer<string>.Default.Equals(ProductVersion, other.ProductVersion) &&
        EqualityComparer<string>.Default.Equals(Data, other.Data);
    }
  }

}
