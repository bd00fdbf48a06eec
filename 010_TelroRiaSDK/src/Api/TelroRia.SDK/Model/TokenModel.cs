using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TelroRia.SDK.Model;

/// <summary>
/// Defines TokenModel.
/// </summary>
[DataContract]
public record  TokenModel : IEquatable<TokenModel>
{

    /// <summary>
    /// Initializes a new instance of the <see cref="TokenModel" /> class.
    /// </summary>
    /// <param name="TokenId">Token Id.</param>
    /// <param name="Word">A word in the text..</param>
    /// <param name="Lemma">The root form of this word.</param>
    /// <param name="UsedAsPos">How the word is used in this text (e.g. as a noun, verb, adjective, etc.).</param>
    /// <param name="PotentialPos">All possible ways the word may be used.</param>
    /// <param name="Start">The start location of the word in the text..</param>
    /// <param name="End">The end location of the word in the text..</param>
    public TokenModel(int? TokenId = null, string Word = null, string Lemma = null, string UsedAsPos = null, List<string> PotentialPos = null, int? Start = null, int? End = null)
    {
        this.TokenId = TokenId;
        this.Word = Word;
        this.Lemma = Lemma;
        this.UsedAsPos = UsedAsPos;
        this.PotentialPos = PotentialPos;
        this.Start = Start;
        this.End = End;
    }

    /// <summary>
    /// Token Id.
    /// </summary>
    /// <value>Token Id.</value>
    [DataMember(Name="TokenId", EmitDefaultValue=false)]
    public int? TokenId { get; set; }

    /// <summary>
    /// A word in the text.
    /// </summary>
    /// <value>A word in the text.</value>
    [DataMember(Name="Word", EmitDefaultValue=false)]
    public string Word { get; set; }

    /// <summary>
    /// The root form of this word
    /// </summary>
    /// <value>The root form of this word</value>
    [DataMember(Name="Lemma", EmitDefaultValue=false)]
    public string Lemma { get; set; }

    /// <summary>
    /// How the word is used in this text (e.g. as a noun, verb, adjective, etc.)
    /// </summary>
    /// <value>How the word is used in this text (e.g. as a noun, verb, adjective, etc.)</value>
    [DataMember(Name="UsedAsPos", EmitDefaultValue=false)]
    public string UsedAsPos { get; set; }

    /// <summary>
    /// All possible ways the word may be used
    /// </summary>
    /// <value>All possible ways the word may be used</value>
    [DataMember(Name="PotentialPos", EmitDefaultValue=false)]
    public List<string> PotentialPos { get; set; }

    /// <summary>
    /// The start location of the word in the text.
    /// </summary>
    /// <value>The start location of the word in the text.</value>
    [DataMember(Name="Start", EmitDefaultValue=false)]
    public int? Start { get; set; }

    /// <summary>
    /// The end location of the word in the text.
    /// </summary>
    /// <value>The end location of the word in the text.</value>
    [DataMember(Name="End", EmitDefaultValue=false)]
    public int? End { get; set; }
}
