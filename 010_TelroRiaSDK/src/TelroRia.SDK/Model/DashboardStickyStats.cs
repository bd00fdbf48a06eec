/*
 * Holds six optional values as a record that DataContractSerializer reads and writes under the
 * names in each DataMember attribute: two numeric measure objects, a link string, a nullable
 * percentage and two comparison objects. Every member stays null unless it is passed to the
 * constructor or set later. Null members are left out of serialized output because
 * EmitDefaultValue is false. ToString, PrintMembers, GetHashCode, Equals and the protected copy
 * constructor follow the record pattern and walk the same six members in the same order, so a new
 * member has to be added to each of them.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;

namespace TelroRia.SDK.Model
{
	[DataContract]
	public record DashboardStickyStats
	{
		
		private ProgressMeasureDouble _glueIndex;

		/// <summary>
		/// Gets or Sets GlueIndex
		/// </summary>
		[DataMember(Name="GlueIndex", EmitDefaultValue=false)]
		public ProgressMeasureDouble GlueIndex
		{
			get => _glueIndex;
			set => _glueIndex = value;
		}

		/// <summary>
		/// Kept as a plain string, and nothing here checks that it is a well-formed address.
		/// </summary>
		private string _infoUrl;

		/// <summary>
		/// Gets or Sets InfoUrl
		/// </summary>
		[DataMember(Name="InfoUrl", EmitDefaultValue=false)]
		public string InfoUrl
		{
			get => _infoUrl;
			set => _infoUrl = value;
		}

		/// <summary>
		/// Null means absent rather than zero. Only null counts as the default for double?, so 0.0
		/// is still serialized and null is omitted.
		/// </summary>
		private double? _stickyPercentage;

		/// <summary>
		/// Gets or Sets StickyPercentage
		/// </summary>
		[DataMember(Name="StickyPercentage", EmitDefaultValue=false)]
		public double? StickyPercentage
		{
			get => _stickyPercentage;
			set => _stickyPercentage = value;
		}

		private ProgressMeasureInt32 _stickySentences;

		/// <summary>
		/// Gets or Sets StickySentences
		/// </summary>
		[DataMember(Name="StickySentences", EmitDefaultValue=false)]
		public ProgressMeasureInt32 StickySentences
		{
			get => _stickySentences;
			set => _stickySentences = value;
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
		/// Has the same type as UserComparison but is stored and compared on its own. Two records
		/// whose values are swapped between these two members are unequal.
		/// </summary>
		private UserComparison _userComparison2;

		/// <summary>
		/// Gets or Sets UserComparison2
		/// </summary>
		[DataMember(Name="UserComparison2", EmitDefaultValue=false)]
		public UserComparison UserComparison2
		{
			get => _userComparison2;
			set => _userComparison2 = value;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DashboardStickyStats" /> record.
		/// </summary>
		/// <param name="GlueIndex">GlueIndex.</param>
		/// <param name="InfoUrl">InfoUrl.</param>
		/// <param name="StickyPercentage">StickyPercentage.</param>
		/// <param name="StickySentences">StickySentences.</param>
		/// <param name="UserComparison">UserComparison.</param>
		/// <param name="UserComparison2">UserComparison2.</param>
		public DashboardStickyStats(ProgressMeasureDouble GlueIndex = null, string InfoUrl = null, double? StickyPercentage = null, ProgressMeasureInt32 StickySentences = null, UserComparison UserComparison = null, UserComparison UserComparison2 = null)
		{
			this.GlueIndex = GlueIndex;
			this.InfoUrl = InfoUrl;
			this.StickyPercentage = StickyPercentage;
			this.StickySentences = StickySentences;
			this.UserComparison = UserComparison;
			this.UserComparison2 = UserComparison2;
		}

		/// <summary>
		/// Gives output such as "DashboardStickyStats { GlueIndex = ..., UserComparison2 = ... }".
		/// The space before the closing brace is added because PrintMembers returns true.
		/// </summary>
		public override string ToString()
		{
			var sb = new StringBuilder();
			sb.Append("DashboardStickyStats");
			sb.Append(" { ");
			if (PrintMembers(sb))
				sb.Append(' ');
			sb.Append('}');
			return sb.ToString();
		}

		protected virtual bool PrintMembers(StringBuilder builder)
		{
			// Throws InsufficientExecutionStackException when the stack is nearly used up. This
			// stops runaway recursion when nested members' ToString calls lead back into record
			// printing.
			System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
			builder.Append("GlueIndex = ");
			// StringBuilder.Append(object) calls the member's ToString and appends nothing for
			// null, so a missing member shows with no text after the equals sign.
			builder.Append(GlueIndex);
			builder.Append(", InfoUrl = ");
			builder.Append(InfoUrl);
			builder.Append(", StickyPercentage = ");
			// Nullable ToString yields no text when no value is set, so a null percentage prints
			// like a missing member instead of throwing.
			builder.Append( StickyPercentage.ToString());
			builder.Append(", StickySentences = ");
			builder.Append(StickySentences);
			builder.Append(", UserComparison = ");
			builder.Append(UserComparison);
			builder.Append(", UserComparison2 = ");
			builder.Append(UserComparison2);
			return true;
		}

		public override int GetHashCode()
		{
			// Starts from EqualityContract so that records of different runtime types differ. It
			// then multiplies the running total by the fixed constant and adds each member's hash
			// in declaration order. It must cover the same members as Equals so that equal records
			// hash alike.
			return (((((EqualityComparer<System.Type>.Default.GetHashCode(EqualityContract) * -1521134295 + EqualityComparer<ProgressMeasureDouble>.Default.GetHashCode(GlueIndex)) * -1521134295 + EqualityComparer<string>.Default.GetHashCode(InfoUrl)) * -1521134295 + EqualityComparer<double?>.Default.GetHashCode(StickyPercentage)) * -1521134295 + EqualityComparer<ProgressMeasureInt32>.Default.GetHashCode(StickySentences)) * -1521134295 + EqualityComparer<UserComparison>.Default.GetHashCode(UserComparison)) * -1521134295 + EqualityComparer<UserComparison>.Default.GetHashCode(UserComparison2);
		}

		public virtual bool Equals(DashboardStickyStats other)
		{
			// Returns true at once for the same instance and false for null. A different
			// EqualityContract also gives false, so a derived record holding the same values is
			// unequal. The && chain then compares members in declaration order and stops at the
			// first difference.
			return ReferenceEquals(this, other) || other is not null && EqualityContract == other.EqualityContract && EqualityComparer<ProgressMeasureDouble>.Default.Equals(GlueIndex, other.GlueIndex) && EqualityComparer<string>.Default.Equals(InfoUrl, other.InfoUrl) && EqualityComparer<double?>.Default.Equals(StickyPercentage, other.StickyPercentage) && EqualityComparer<ProgressMeasureInt32>.Default.Equals(StickySentences, other.StickySentences) && EqualityComparer<UserComparison>.Default.Equals(UserComparison, other.UserComparison) && EqualityComparer<UserComparison>.Default.Equals(UserComparison2, other.UserComparison2);
		}

		/// <summary>
		/// With-expressions go through this constructor. It assigns the same references, so the
		/// copy and the original share nested objects, and a change made inside a shared nested
		/// object is seen through both.
		/// </summary>
		protected DashboardStickyStats(DashboardStickyStats original)
		{
			this.GlueIndex = original.GlueIndex;
			this.InfoUrl = original.InfoUrl;
			this.StickyPercentage = original.StickyPercentage;
			this.StickySentences = original.StickySentences;
			this.UserComparison = original.UserComparison;
			this.UserComparison2 = original.UserComparison2;
		}
	}

}
