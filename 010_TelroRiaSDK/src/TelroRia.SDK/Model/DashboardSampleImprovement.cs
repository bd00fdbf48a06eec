#pragma warning disable 1591

namespace TelroRia.SDK.Model
{
  using System.Collections.Generic;
  using System;
  using System.Runtime.Serialization;
  using Newtonsoft.Json;


  [DataContract]
  public record DashboardSampleImprovement : IEquatable<DashboardSampleImprovement>
  {

    public DashboardSampleImprovement(string ExplanationHtml = default, string Sentence = default, List<string> Suggestions = default, int? TargetEndPos = default, int? TargetStartPos = default, string Title = default)
    {
      this.ExplanationHtml = ExplanationHtml;
      this.Sentence = Sentence;
      this.Suggestions = Suggestions;
      this.TargetEndPos = TargetEndPos;
      this.TargetStartPos = TargetStartPos;
      this.Title = Title;
    }
    
    /// <summary>
    /// Gets or Sets ExplanationHtml
    /// </summary>
    [DataMember(Name="ExplanationHtml", EmitDefaultValue=false)]
    public string ExplanationHtml { get; set; }

    /// <summary>
    /// Gets or Sets Sentence
    /// </summary>
    [DataMember(Name="Sentence", EmitDefaultValue=false)]
    public string Sentence { get; set; }

    /// <summary>
    /// Gets or Sets Suggestions
    /// </summary>
    [DataMember(Name="Suggestions", EmitDefaultValue=false)]
    public List<string> Suggestions { get; set; }

    /// <summary>
    /// Gets or Sets TargetEndPos
    /// </summary>
    [DataMember(Name="TargetEndPos", EmitDefaultValue=false)]
    public int? TargetEndPos { get; set; }

    /// <summary>
    /// Gets or Sets TargetStartPos
    /// </summary>
    [DataMember(Name="TargetStartPos", EmitDefaultValue=false)]
    public int? TargetStartPos { get; set; }

    /// <summary>
    /// Gets or Sets Title
    /// </summary>
    [DataMember(Name="Title", EmitDefaultValue=false)]
    public string Title { get; set; }
  }

}
