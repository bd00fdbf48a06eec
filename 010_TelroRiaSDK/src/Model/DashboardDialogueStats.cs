/*
 * Holds the dialogue figures for one dashboard view: a table of dialogue tags, two percentage
 * values and a user comparison, any of which may be null. Each property carries a data-contract
 * member attribute with EmitDefaultValue off, so null members are left out when serialized. Text
 * output, hashing and equality all walk the same four members in the same order. ToString hands
 * its body to PrintMembers, and the protected copy constructor backs record copies made with a
 * with-expression.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;
using System.Text;
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;

namespace TelroRia.SDK.Model
{
    /// <summary>
    /// Data for the dialogue dashboard.
    /// </summary>
    [DataContract]
    public record  DashboardDialogueStats : IEquatable<DashboardDialogueStats>
    { 
        /// <summary>
        /// Initializes a new instance of the <see cref="DashboardDialogueStats" /> class.
        /// </summary>
        /// <param name="DialogueTags">DialogueTags.</param>
        /// <param name="PercentageDialogue">PercentageDialogue.</param>
        /// <param name="PercentageDialogueTagged">PercentageDialogueTagged.</param>
        /// <param name="UserComparison">UserComparison.</param>
        public DashboardDialogueStats(DashboardTable DialogueTags = default(DashboardTable), double? PercentageDialogue = default(double?), double? PercentageDialogueTagged = default(double?), UserComparison UserComparison = default(UserComparison))
        {
            // Every parameter defaults to null, so a call with no arguments leaves all four
            // members unset.
            this.DialogueTags = DialogueTags;
            this.PercentageDialogue = PercentageDialogue;
            this.PercentageDialogueTagged = PercentageDialogueTagged;
            this.UserComparison = UserComparison;
        }

        /// <summary>
        /// Gets or Sets DialogueTags
        /// </summary>
        [DataMember(Name="DialogueTags", EmitDefaultValue=false)]
        public DashboardTable DialogueTags { get; set; }

        /// <summary>
        /// Gets or Sets PercentageDialogue
        /// </summary>
        [DataMember(Name="PercentageDialogue", EmitDefaultValue=false)]
        public double? PercentageDialogue { get; set; }

        /// <summary>
        /// Gets or Sets PercentageDialogueTagged
        /// </summary>
        [DataMember(Name="PercentageDialogueTagged", EmitDefaultValue=false)]
        public double? PercentageDialogueTagged { get; set; }

        /// <summary>
        /// Gets or Sets UserComparison
        /// </summary>
        [DataMember(Name="UserComparison", EmitDefaultValue=false)]
        public UserComparison UserComparison { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
          // Builds text such as "DashboardDialogueStats { DialogueTags = ..., PercentageDialogue =
          // 42.5, ... }" from the type name and PrintMembers.
          var sb = new StringBuilder();
          sb.Append("DashboardDialogueStats");
          sb.Append(" { ");
          // PrintMembers always returns true, so one space is always written before the closing
          // brace.
          if (PrintMembers(sb))
          {
            sb.Append(' ');
          }
          sb.Append('}');
          return sb.ToString();
        }
        /// <summary>
        /// Appends each member as "Name = value", separated by commas; an unset percentage prints
        /// as an empty string after its "=".
        /// </summary>
        protected virtual bool PrintMembers(StringBuilder builder)
        {
          // Throws if the stack is near its limit, which guards against deeply nested tables or
          // comparisons printing through their own ToString.
          RuntimeHelpers.EnsureSufficientExecutionStack();
            builder.Append("DialogueTags = ");
            // The object cast appends the nested table's own ToString text, or nothing when it is
            // null.
            builder.Append((object)DialogueTags);
            builder.Append(", PercentageDialogue = ");
            builder.Append(PercentageDialogue.ToString());
            builder.Append(", PercentageDialogueTagged = ");
            builder.Append(PercentageDialogueTagged.ToString());
            builder.Append(", UserComparison = ");
            builder.Append((object)this.UserComparison);
          return true;
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
            {
                // Starts from the runtime type's hash and folds in each member by multiplying by
                // -1521134295 and adding, letting the arithmetic wrap.
                unchecked // Overflow is fine, just wrap
                {
                    var hashCode = EqualityContract.GetHashCode();
                    // Null members contribute zero, and the members match those in Equals, so
                    // equal instances hash alike.
                    hashCode = hashCode * -1521134295 + EqualityComparer<DashboardTable>.Default.GetHashCode(DialogueTags);
                    hashCode = hashCode * -1521134295 + EqualityComparer<double?>.Default.GetHashCode(PercentageDialogue);
                    hashCode = hashCode * -1521134295 + EqualityComparer<double?>.Default.GetHashCode(PercentageDialogueTagged);
                    hashCode = hashCode * -1521134295 + EqualityComparer<UserComparison>.Default.GetHashCode(UserComparison);
                    return hashCode;
                }
            }

        /// <summary>
        /// Returns true if DashboardDialogueStats instances are equal
        /// </summary>
        /// <param name="other">Instance of DashboardDialogueStats to be compared</param>
        /// <returns>Boolean</returns>
        public virtual bool Equals(DashboardDialogueStats other)
        {
            // Same-reference comparisons return at once without touching the members.
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Comparing EqualityContract keeps an instance from equalling one of a derived record
            // type even when all four members match.
            return 
                (object)other != null &&
                EqualityContract == other.EqualityContract &&
                EqualityComparer<DashboardTable>.Default.Equals(DialogueTags, other.DialogueTags) &&
                EqualityComparer<double?>.Default.Equals(PercentageDialogue, other.PercentageDialogue) &&
                EqualityComparer<double?>.Default.Equals(PercentageDialogueTagged, other.PercentageDialogueTagged) &&
                EqualityComparer<UserComparison>.Default.Equals(UserComparison, other.UserComparison);
        }
        /// <summary>
        /// Assigns each reference as is, so a copy shares its DialogueTags table and UserComparison
        /// object with the original.
        /// </summary>
        protected DashboardDialogueStats(DashboardDialogueStats original)
        {
            DialogueTags = original.DialogueTags;
            PercentageDialogue = original.PercentageDialogue;
            PercentageDialogueTagged = original.PercentageDialogueTagged;
            UserComparison = original.UserComparison;
        }

    }

}
