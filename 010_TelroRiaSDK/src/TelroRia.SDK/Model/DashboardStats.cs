#pragma warning disable 1591

namespace TelroRia.SDK.Model
{
  using System.Collections.Generic;
  using System;
  using System.Runtime.Serialization;
  using Newtonsoft.Json;


  [DataContract]
  public record DashboardStats : IEquatable<DashboardStats>
  {

    public DashboardStats(DashboardList ActionPoints = default, DashboardClicheStats ClicheStats = default, DashboardConsistencyStats ConsistencyStats = default, DashboardDialogueStats DialogueStats = default, DashboardDocumentStats DocumentStats = default, DashBoardGrammarStats GrammarStats = default, List<string> MostUncommonWords = default, List<DashboardCount> MostUsedWords = default, DashboardOtherStats OtherStats = default, DashboardOverusedWords OverusedStats = default, DashboardPacingStats Pacing = default, DashboardReadabilityStats ReadabilityStats = default, DashboardRepeatedPhrases RepeatedPhrasesStats = default, List<DashboardSampleImprovement> SampleImprovements = default, DashboardScore Score = default, List<int?> SentenceLengths = default, DashboardStickyStats StickyStats = default, DashboardTransitionsStats TransitionsStats = default, DashboardWritingStyle WritingStyle = default)
    {
      this.ActionPoints = ActionPoints;
      this.ClicheStats = ClicheStats;
      this.ConsistencyStats = ConsistencyStats;
      this.DialogueStats = DialogueStats;
      this.DocumentStats = DocumentStats;
      this.GrammarStats = GrammarStats;
      this.MostUncommonWords = MostUncommonWords;
      this.MostUsedWords = MostUsedWords;
      this.OtherStats = OtherStats;
      this.OverusedStats = OverusedStats;
      this.Pacing = Pacing;
      this.ReadabilityStats = ReadabilityStats;
      this.RepeatedPhrasesStats = RepeatedPhrasesStats;
      this.SampleImprovements = SampleImprovements;
      this.Score = Score;
      this.SentenceLengths = SentenceLengths;
      this.StickyStats = StickyStats;
      this.TransitionsStats = TransitionsStats;
      this.WritingStyle = WritingStyle;
    }
    
    /// <summary>
    /// Gets or Sets ActionPoints
    /// </summary>
    [DataMember(Name="ActionPoints", EmitDefaultValue=false)]
    public DashboardList ActionPoints { get; set; }

    /// <summary>
    /// Gets or Sets ClicheStats
    /// </summary>
    [DataMember(Name="ClicheStats", EmitDefaultValue=false)]
    public DashboardClicheStats ClicheStats { get; set; }

    /// <summary>
    /// Gets or Sets ConsistencyStats
    /// </summary>
    [DataMember(Name="ConsistencyStats", EmitDefaultValue=false)]
    public DashboardConsistencyStats ConsistencyStats { get; set; }

    /// <summary>
    /// Gets or Sets DialogueStats
    /// </summary>
    [DataMember(Name="DialogueStats", EmitDefaultValue=false)]
    public DashboardDialogueStats DialogueStats { get; set; }

    /// <summary>
    /// Gets or Sets DocumentStats
    /// </summary>
    [DataMember(Name="DocumentStats", EmitDefaultValue=false)]
    public DashboardDocumentStats DocumentStats { get; set; }

    /// <summary>
    /// Gets or Sets GrammarStats
    /// </summary>
    [DataMember(Name="GrammarStats", EmitDefaultValue=false)]
    public DashBoardGrammarStats GrammarStats { get; set; }

    /// <summary>
    /// Gets or Sets MostUncommonWords
    /// </summary>
    [DataMember(Name="MostUncommonWords", EmitDefaultValue=false)]
    public List<string> MostUncommonWords { get; set; }

    /// <summary>
    /// Gets or Sets MostUsedWords
    /// </summary>
    [DataMember(Name="MostUsedWords", EmitDefaultValue=false)]
    public List<DashboardCount> MostUsedWords { get; set; }

    /// <summary>
    /// Gets or Sets OtherStats
    /// </summary>
    [DataMember(Name="OtherStats", EmitDefaultValue=false)]
    public DashboardOtherStats OtherStats { get; set; }

    /// <summary>
    /// Gets or Sets OverusedStats
    /// </summary>
    [DataMember(Name="OverusedStats", EmitDefaultValue=false)]
    public DashboardOverusedWords OverusedStats { get; set; }

    /// <summary>
    /// Gets or Sets Pacing
    /// </summary>
    [DataMember(Name="Pacing", EmitDefaultValue=false)]
    public DashboardPacingStats Pacing { get; set; }

    /// <summary>
    /// Gets or Sets ReadabilityStats
    /// </summary>
    [DataMember(Name="ReadabilityStats", EmitDefaultValue=false)]
    public DashboardReadabilityStats ReadabilityStats { get; set; }

    /// <summary>
    /// Gets or Sets RepeatedPhrasesStats
    /// </summary>
    [DataMember(Name="RepeatedPhrasesStats", EmitDefaultValue=false)]
    public DashboardRepeatedPhrases RepeatedPhrasesStats { get; set; }

    /// <summary>
    /// Gets or Sets SampleImprovements
    /// </summary>
    [DataMember(Name="SampleImprovements", EmitDefaultValue=false)]
    public List<DashboardSampleImprovement> SampleImprovements { get; set; }

    /// <summary>
    /// Gets or Sets Score
    /// </summary>
    [DataMember(Name="Score", EmitDefaultValue=false)]
    public DashboardScore Score { get; set; }

    /// <summary>
    /// Gets or Sets SentenceLengths
    /// </summary>
    [DataMember(Name="SentenceLengths", EmitDefaultValue=false)]
    public List<int?> SentenceLengths { get; set; }

    /// <summary>
    /// Gets or Sets StickyStats
    /// </summary>
    [DataMember(Name="StickyStats", EmitDefaultValue=false)]
    public DashboardStickyStats StickyStats { get; set; }

    /// <summary>
    /// Gets or Sets TransitionsStats
    /// </summary>
    [DataMember(Name="TransitionsStats", EmitDefaultValue=false)]
    public DashboardTransitionsStats TransitionsStats { get; set; }

    /// <summary>
    /// Gets or Sets WritingStyle
    /// </summary>
    [DataMember(Name="WritingStyle", EmitDefaultValue=false)]
    public DashboardWritingStyle WritingStyle { get; set; }
  }

}
