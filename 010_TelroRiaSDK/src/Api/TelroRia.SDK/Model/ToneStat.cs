using System;
using System.Runtime.Serialization;

namespace TelroRia.SDK.Model;

/// <summary>
/// Defines ToneStat.
/// </summary>
[DataContract]
public record  ToneStat : IEquatable<ToneStat>
{

    /// <summary>
    /// Initializes a new instance of the <see cref="ToneStat" /> class.
    /// </summary>
    /// <param name="StatTypeString">Named of the statistic..</param>
    /// <param name="Value">Value of the statistic..</param>
    public ToneStat(string StatTypeString = null, double? Value = null)
    {
        this.StatTypeString = StatTypeString;
        this.Value = Value;
    }

    /// <summary>
    /// Named of the statistic.
    /// </summary>
    /// <value>Named of the statistic.</value>
    [DataMember(Name="StatTypeString", EmitDefaultValue=false)]
    public string StatTypeString { get; set; }

    /// <summary>
    /// Value of the statistic.
    /// </summary>
    /// <value>Value of the statistic.</value>
    [DataMember(Name="Value", EmitDefaultValue=false)]
    public double? Value { get; set; }
}
