/*
 * Combines a nullable percentage, a DashboardTable of top entries and one comparison object in a
 * DataContract record. The nested table is compared, hashed and printed through its own record
 * members. A different title or list instance in that table therefore makes two stats records
 * unequal. Null members are omitted when serialized.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;

namespace TelroRia.SDK.Model
{
	[DataContract]
	public record DashboardTransitionsStats
	{
		
		/// <summary>
		/// Null is omitted on serialization, but 0.0 is still written, because only null is the
		/// default for double?.
		/// </summary>
		private double? _percentage;

		/// <summary>
		/// Gets or Sets Percentage
		/// </summary>
		[DataMember(Name="Percentage", EmitDefaultValue=false)]
		public double? Percentage
		{
			get => _percentage;
			set => _percentage = value;
		}

		/// <summary>
		/// A nested record whose Equals compares its Rows list by reference. Two stats objects
		/// built with separate but identical tables are therefore unequal.
		/// </summary>
		private DashboardTable _topTransitions;

		/// <summary>
		/// Gets or Sets TopTransitions
		/// </summary>
		[DataMember(Name="TopTransitions", EmitDefaultValue=false)]
		public DashboardTable TopTransitions
		{
			get => _topTransitions;
			set => _topTransitions = value;
		}

		private UserComparison _userComparison;

		/// <summary>
		/// Gets or Sets UserComparison
		/// </summary>
		[DataMember(Name="UserComparison", EmitDefaultValue=false)]
		public UserComparison UserComparison
		{
			get => _userComparison;
			set => _userComparison = value;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DashboardTransitionsStats" /> record.
		/// </summary>
		/// <param name="Percentage">Percentage.</param>
		/// <param name="TopTransitions">TopTransitions.</param>
		/// <param name="UserComparison">UserComparison.</param>
		public DashboardTransitionsStats(double? Percentage = null, DashboardTable TopTransitions = null, UserComparison UserComparison = null)
		{
			this.Percentage = Percentage;
			this.TopTransitions = TopTransitions;
			this.UserComparison = UserComparison;
		}

		public override string ToString()
		{
			var sb = new StringBuilder();
			sb.Append("DashboardTransitionsStats");
			sb.Append(" { ");
			if (PrintMembers(sb))
				sb.Append(' ');
			sb.Append('}');
			return sb.ToString();
		}

		protected virtual bool PrintMembers(StringBuilder builder)
		{
			System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
			builder.Append("Percentage = ");
			// Nullable ToString defers to double's ToString under the current culture. For
			// example, 12.5 prints as "12,5" where the decimal separator is a comma. A null value
			// prints no text.
			builder.Append( Percentage.ToString());
			builder.Append(", TopTransitions = ");
			// Append(object) calls DashboardTable.ToString, which nests "DashboardTable { Rows =
			// ..., Title = ... }" inside this output.
			builder.Append(TopTransitions);
			builder.Append(", UserComparison = ");
			builder.Append(UserComparison);
			return true;
		}

		public override int GetHashCode()
		{
			// Folds in the table's record hash, which covers its list identity and title, so the
			// same inputs as Equals feed the hash.
			return ((EqualityComparer<System.Type>.Default.GetHashCode(EqualityContract) * -1521134295 + EqualityComparer<double?>.Default.GetHashCode(Percentage)) * -1521134295 + EqualityComparer<DashboardTable>.Default.GetHashCode(TopTransitions)) * -1521134295 + EqualityComparer<UserComparison>.Default.GetHashCode(UserComparison);
		}

		public virtual bool Equals(DashboardTransitionsStats other)
		{
			// double? equality uses Double.Equals, so two NaN percentages count as equal even
			// though NaN == NaN is false.
			return ReferenceEquals(this, other) || other is not null && EqualityContract == other.EqualityContract && EqualityComparer<double?>.Default.Equals(Percentage, other.Percentage) && EqualityComparer<DashboardTable>.Default.Equals(TopTransitions, other.TopTransitions) && EqualityComparer<UserComparison>.Default.Equals(UserComparison, other.UserComparison);
		}

		protected DashboardTransitionsStats(DashboardTransitionsStats original)
		{
			this.Percentage = original.Percentage;
			// Shares the same table instance with the original, and therefore the same Rows list.
			this.TopTransitions = original.TopTransitions;
			this.UserComparison = original.UserComparison;
		}
	}

}
