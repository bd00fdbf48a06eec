using System;
using System.Runtime.Serialization;

namespace TelroRia.SDK.Model;

/// <summary>
/// Defines UserComparison
/// </summary>
[DataContract]
public record  UserComparison : IEquatable<UserComparison>
{

    /// <summary>
    /// Initializes a new instance of the <see cref="UserComparison" /> class.
    /// </summary>
    /// <param name="Name">Name.</param>
    /// <param name="Note">Note.</param>
    /// <param name="Percent">Percent.</param>
    public UserComparison(string Name = null, string Note = null, string Percent = null)
    {
        this.Name = Name;
        this.Note = Note;
        this.Percent = Percent;
    }

    /// <summary>
    /// Gets or Sets Name
    /// </summary>
    [DataMember(Name="Name", EmitDefaultValue=false)]
    public string Name { get; set; }

    /// <summary>
    /// Gets or Sets Note
    /// </summary>
    [DataMember(Name="Note", EmitDefaultValue=false)]
    public string Note { get; set; }

    /// <summary>
    /// Gets or Sets Percent
    /// </summary>
    [DataMember(Name="Percent", EmitDefaultValue=false)]
    public string Percent { get; set; }
}
