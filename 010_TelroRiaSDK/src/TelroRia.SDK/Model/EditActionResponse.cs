/*
 * Holds the reply to an edit action as seven nullable values: a success flag, two remaining-popup
 * counts and four accept totals, each mapped to a JSON member of the same name. The record defines
 * its own ToString, PrintMembers, GetHashCode, Equals and copy constructor, and all of them walk
 * the same seven properties. EqualityContract feeds both Equals and GetHashCode, so a derived
 * record is not equal to a base instance that holds the same values. A new property has to be
 * added to each of these members, or equality, hashing, printing and copying will disagree about
 * it.
 */
#pragma warning disable 1591

namespace TelroRia.SDK.Model
{
    using System;
    using System.Linq;
    using System.Text;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using System.ComponentModel.DataAnnotations;
using SwaggerDateConverter = TelroRia.SDK.Client.SwaggerDateConverter;
    
    /// <summary>
    /// With EmitDefaultValue=false on every member, a property that is null is left out of the
    /// serialized output instead of being written as null.
    /// </summary>
    [DataContract]
        public record EditActionResponse : IEquatable<EditActionResponse>
    { 

        /// <summary>
        /// Initializes a new instance of the <see cref="EditActionResponse" /> class.
        /// </summary>
        /// <param name="Okay">Okay.</param>
        /// <param name="RemainingPopupsAfter">RemainingPopupsAfter.</param>
        /// <param name="RemainingPopupsBefore">RemainingPopupsBefore.</param>
        /// <param name="TotalAccepts">TotalAccepts.</param>
        /// <param name="TotalAcceptsThisMonth">TotalAcceptsThisMonth.</param>
        /// <param name="TotalAcceptsToday">TotalAcceptsToday.</param>
        /// <param name="TotalAcceptsThisWeek">TotalAcceptsThisWeek.</param>
        public EditActionResponse(bool? Okay = default(bool?), int? RemainingPopupsAfter = default(int?), int? RemainingPopupsBefore = default(int?), int? TotalAccepts = default(int?), int? TotalAcceptsThisMonth = default(int?), int? TotalAcceptsToday = default(int?), int? TotalAcceptsThisWeek = default(int?))
        {
            // Every parameter defaults to null, so new EditActionResponse() yields an object with
            // all seven values unset; nothing here checks ranges or requires any value.
            this.Okay = Okay;
            this.RemainingPopupsAfter = RemainingPopupsAfter;
            this.RemainingPopupsBefore = RemainingPopupsBefore;
            this.TotalAccepts = TotalAccepts;
            this.TotalAcceptsThisMonth = TotalAcceptsThisMonth;
            this.TotalAcceptsToday = TotalAcceptsToday;
            this.TotalAcceptsThisWeek = TotalAcceptsThisWeek;
        }
        
        /// <summary>
        /// Gets or Sets Okay
        /// </summary>
        [DataMember(Name="Okay", EmitDefaultValue=false)]
        public bool? Okay { get; set; }

        /// <summary>
        /// Gets or Sets RemainingPopupsAfter
        /// </summary>
        [DataMember(Name="RemainingPopupsAfter", EmitDefaultValue=false)]
        public int? RemainingPopupsAfter { get; set; }

        /// <summary>
        /// Gets or Sets RemainingPopupsBefore
        /// </summary>
        [DataMember(Name="RemainingPopupsBefore", EmitDefaultValue=false)]
        public int? RemainingPopupsBefore { get; set; }

        /// <summary>
        /// Gets or Sets TotalAccepts
        /// </summary>
        [DataMember(Name="TotalAccepts", EmitDefaultValue=false)]
        public int? TotalAccepts { get; set; }

        /// <summary>
        /// Gets or Sets TotalAcceptsThisMonth
        /// </summary>
        [DataMember(Name="TotalAcceptsThisMonth", EmitDefaultValue=false)]
        public int? TotalAcceptsThisMonth { get; set; }

        /// <summary>
        /// Gets or Sets TotalAcceptsToday
        /// </summary>
        [DataMember(Name="TotalAcceptsToday", EmitDefaultValue=false)]
        public int? TotalAcceptsToday { get; set; }

        /// <summary>
        /// Gets or Sets TotalAcceptsThisWeek
        /// </summary>
        [DataMember(Name="TotalAcceptsThisWeek", EmitDefaultValue=false)]
        public int? TotalAcceptsThisWeek { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
          // Builds text such as "EditActionResponse { Okay = True, RemainingPopupsAfter = 3, ...
          // }" by wrapping the member list from PrintMembers in braces.
          var sb = new StringBuilder();
          sb.Append("EditActionResponse");
          sb.Append(" { ");
          // PrintMembers here always returns true, so the space before the closing brace is always
          // added.
          if (PrintMembers(sb)) {
            sb.Append(' ');
          }
          sb.Append('}');
          return sb.ToString();
        }

        /// <summary>
        /// Appends each name and value in declaration order, separated by ", ". A null value
        /// appends nothing, so an unset count prints as "TotalAccepts = ," with an empty value
        /// rather than the word null.
        /// </summary>
        protected virtual bool PrintMembers(StringBuilder builder) {
          builder.Append("Okay = ");
          builder.Append(this.Okay);
          builder.Append(", RemainingPopupsAfter = ");
          builder.Append(this.RemainingPopupsAfter);
          builder.Append(", RemainingPopupsBefore = ");
          builder.Append(this.RemainingPopupsBefore);
          builder.Append(", TotalAccepts = ");
          builder.Append(this.TotalAccepts);
          builder.Append(", TotalAcceptsThisMonth = ");
          builder.Append(this.TotalAcceptsThisMonth);
          builder.Append(", TotalAcceptsToday = ");
          builder.Append(this.TotalAcceptsToday);
          builder.Append(", TotalAcceptsThisWeek = ");
          builder.Append(this.TotalAcceptsThisWeek);
          return true;
        }

        /// <summary>
        /// Returns the hash code for this object
        /// </summary>
        /// <returns>A hash code for this object</returns>
        public override int GetHashCode()
        {
          // Starts from the hash of the runtime type and then folds in each field as hash *
          // -1521134295 + fieldHash. Unchecked lets the multiplication wrap instead of throwing in
          // a checked build. A null field contributes the comparer's hash for null, and the field
          // order matters: swapping two lines gives a different hash for the same data.
          unchecked // Overflow is fine, just wrap
          {
              int hashCode = EqualityComparer<Type>.Default.GetHashCode(EqualityContract);
              hashCode = hashCode * -1521134295 + EqualityComparer<bool?>.Default.GetHashCode(this.Okay);
              hashCode = hashCode * -1521134295 + EqualityComparer<int?>.Default.GetHashCode(this.RemainingPopupsAfter);
              hashCode = hashCode * -1521134295 + EqualityComparer<int?>.Default.GetHashCode(this.RemainingPopupsBefore);
              hashCode = hashCode * -1521134295 + EqualityComparer<int?>.Default.GetHashCode(this.TotalAccepts);
              hashCode = hashCode * -1521134295 + EqualityComparer<int?>.Default.GetHashCode(this.TotalAcceptsThisMonth);
              hashCode = hashCode * -1521134295 + EqualityComparer<int?>.Default.GetHashCode(this.TotalAcceptsToday);
            unchecked // Overflow is fine, just wrap
            {
              hashCode = hashCode * -1521134295 + EqualityComparer<int?>.Default.GetHashCode(this.TotalAcceptsThisWeek);
            }
            return hashCode;
          }
        }

        /// <summary>
        /// Returns true if EditActionResponse instances are equal
        /// </summary>
        /// <param name="other">Instance of EditActionResponse to be compared</param>
        /// <returns>Boolean</returns>
        public virtual bool Equals(EditActionResponse other)
        {
          // The same instance returns true at once, and a null argument returns false before any
          // of its members are read.
          if (ReferenceEquals(this, other)) return true;
          if (ReferenceEquals(null, other)) return false;

          // Types are compared first, so two different record types holding identical values are
          // unequal. The field checks then stop at the first mismatch. For nullable values, null
          // equals null but not 0, so Okay unset differs from Okay = false.
          return 
            EqualityContract == other.EqualityContract &&

                EqualityComparer<bool?>.Default.Equals(this.Okay, other.Okay) &&
                EqualityComparer<int?>.Default.Equals(this.RemainingPopupsAfter, other.RemainingPopupsAfter) &&
                EqualityComparer<int?>.Default.Equals(this.RemainingPopupsBefore, other.RemainingPopupsBefore) &&
                EqualityComparer<int?>.Default.Equals(this.TotalAccepts, other.TotalAccepts) &&
                EqualityComparer<int?>.Default.Equals(this.TotalAcceptsThisMonth, other.TotalAcceptsThisMonth) &&
                EqualityComparer<int?>.Default.Equals(this.TotalAcceptsToday, other.TotalAcceptsToday) &&
                EqualityComparer<int?>.Default.Equals(this.TotalAcceptsThisWeek, other.TotalAcceptsThisWeek);
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="original">the object to copy</param>
        protected EditActionResponse(EditActionResponse original)
        {
            // Serves as the clone step behind a with-expression. Every field is a nullable value
            // type, so the copy shares no state with the original and changing one leaves the
            // other as it was.
            this.Okay = original.Okay;
            this.RemainingPopupsAfter = original.RemainingPopupsAfter;
            this.RemainingPopupsBefore = original.RemainingPopupsBefore;
            this.TotalAccepts = original.TotalAccepts;
            this.TotalAcceptsThisMonth = original.TotalAcceptsThisMonth;
            this.TotalAcceptsToday = original.TotalAcceptsToday;
            this.TotalAcceptsThisWeek = original.TotalAcceptsThisWeek;
        }

        /// <summary>
        /// Returns this record's own type, which both Equals and GetHashCode read; a derived record
        /// overrides it to return its own type.
        /// </summary>
        protected virtual Type EqualityContract { get { return typeof(EditActionResponse); } }
    }
}
#pragma warning restore 1591
