#pragma warning disable 1591

namespace TelroRia.SDK.Model
{
  using System;
  using System.Runtime.Serialization;
  using Newtonsoft.Json;


  [DataContract]
  public record DashboardScore : IEquatable<DashboardScore>
  {

    public DashboardScore(int? Grammar = default, int? Overall = default, int? Spelling = default, int? Style = default, int? Terminology = default)
    {
      this.Grammar = Grammar;
      this.Overall = Overall;
      this.Spelling = Spelling;
      this.Style = Style;
      this.Terminology = Terminology;
    }
    
    /// <summary>
    /// Gets or Sets Grammar
    /// </summary>
    [DataMember(Name="Grammar", EmitDefaultValue=false)]
    public int? Grammar { get; set; }

    /// <summary>
    /// Gets or Sets Overall
    /// </summary>
    [DataMember(Name="Overall", EmitDefaultValue=false)]
    public int? Overall { get; set; }

    /// <summary>
    /// Gets or Sets Spelling
    /// </summary>
    [DataMember(Name="Spelling", EmitDefaultValue=false)]
    public int? Spelling { get; set; }

    /// <summary>
    /// Gets or Sets Style
    /// </summary>
    [DataMember(Name="Style", EmitDefaultValue=false)]
    public int? Style { get; set; }

    /// <summary>
    /// Gets or Sets Terminology
    /// </summary>
    [DataMember(Name="Terminology", EmitDefaultValue=false)]
    public int? Terminology { get; set; }
  }

}
