/*
 * Gathers eight optional writing measures in a DataContract record: a table, three integer measure
 * objects, one double measure object, a list of suggestion records, a link string and a comparison
 * object. Values come in through the constructor or setters and go out through serialization,
 * ToString, Equals and GetHashCode. Each of these walks the eight members in one fixed order. The
 * nested DashboardTable and DashboardSuggestion records bring their own value equality, but the
 * suggestions list is a plain List and is compared by reference. A new member has to be added to
 * the constructor, PrintMembers, GetHashCode, Equals and the copy constructor together.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;

namespace TelroRia.SDK.Model
{
	[DataContract]
	public record DashboardWritingStyle
	{
		
		/// <summary>
		/// Equal to another table only when its Title matches and it holds the same Rows list
		/// instance.
		/// </summary>
		private DashboardTable _adverbs;

		/// <summary>
		/// Gets or Sets Adverbs
		/// </summary>
		[DataMember(Name="Adverbs", EmitDefaultValue=false)]
		public DashboardTable Adverbs
		{
			get => _adverbs;
			set => _adverbs = value;
		}

		/// <summary>
		/// One of three members of the same type. Equals compares each only with the same-named
		/// member of the other record, so moving a value between them makes records unequal.
		/// </summary>
		private ProgressMeasureInt32 _adverbsDialogue;

		/// <summary>
		/// Gets or Sets AdverbsDialogue
		/// </summary>
		[DataMember(Name="AdverbsDialogue", EmitDefaultValue=false)]
		public ProgressMeasureInt32 AdverbsDialogue
		{
			get => _adverbsDialogue;
			set => _adverbsDialogue = value;
		}

		private ProgressMeasureInt32 _hiddenVerbs;

		/// <summary>
		/// Gets or Sets HiddenVerbs
		/// </summary>
		[DataMember(Name="HiddenVerbs", EmitDefaultValue=false)]
		public ProgressMeasureInt32 HiddenVerbs
		{
			get => _hiddenVerbs;
			set => _hiddenVerbs = value;
		}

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

		private ProgressMeasureDouble _passiveIndex;

		/// <summary>
		/// Gets or Sets PassiveIndex
		/// </summary>
		[DataMember(Name="PassiveIndex", EmitDefaultValue=false)]
		public ProgressMeasureDouble PassiveIndex
		{
			get => _passiveIndex;
			set => _passiveIndex = value;
		}

		/// <summary>
		/// Compared by reference. Two records whose separate lists hold equal DashboardSuggestion
		/// items are unequal, and they usually hash differently too.
		/// </summary>
		private List<DashboardSuggestion> _readabilitySuggestions;

		/// <summary>
		/// Gets or Sets ReadabilitySuggestions
		/// </summary>
		[DataMember(Name="ReadabilitySuggestions", EmitDefaultValue=false)]
		public List<DashboardSuggestion> ReadabilitySuggestions
		{
			get => _readabilitySuggestions;
			set => _readabilitySuggestions = value;
		}

		private ProgressMeasureInt32 _repeatedSentenceStarts;

		/// <summary>
		/// Gets or Sets RepeatedSentenceStarts
		/// </summary>
		[DataMember(Name="RepeatedSentenceStarts", EmitDefaultValue=false)]
		public ProgressMeasureInt32 RepeatedSentenceStarts
		{
			get => _repeatedSentenceStarts;
			set => _repeatedSentenceStarts = value;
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
		/// Initializes a new instance of the <see cref="DashboardWritingStyle" /> record.
		/// </summary>
		/// <param name="Adverbs">Adverbs.</param>
		/// <param name="AdverbsDialogue">AdverbsDialogue.</param>
		/// <param name="HiddenVerbs">HiddenVerbs.</param>
		/// <param name="InfoUrl">InfoUrl.</param>
		/// <param name="PassiveIndex">PassiveIndex.</param>
		/// <param name="ReadabilitySuggestions">ReadabilitySuggestions.</param>
		/// <param name="RepeatedSentenceStarts">RepeatedSentenceStarts.</param>
		/// <param name="UserComparison">UserComparison.</param>
		public DashboardWritingStyle(DashboardTable Adverbs = null, ProgressMeasureInt32 AdverbsDialogue = null, ProgressMeasureInt32 HiddenVerbs = null, string InfoUrl = null, ProgressMeasureDouble PassiveIndex = null, List<DashboardSuggestion> ReadabilitySuggestions = null, ProgressMeasureInt32 RepeatedSentenceStarts = null, UserComparison UserComparison = null)
		{
			// Stores the references as passed. If a caller later adds to the list it passed in,
			// that change shows through this record.
			this.Adverbs = Adverbs;
			this.AdverbsDialogue = AdverbsDialogue;
			this.HiddenVerbs = HiddenVerbs;
			this.InfoUrl = InfoUrl;
			this.PassiveIndex = PassiveIndex;
			this.ReadabilitySuggestions = ReadabilitySuggestions;
			this.RepeatedSentenceStarts = RepeatedSentenceStarts;
			this.UserComparison = UserComparison;
		}

		public override string ToString()
		{
			var sb = new StringBuilder();
			sb.Append("DashboardWritingStyle");
			sb.Append(" { ");
			if (PrintMembers(sb))
				sb.Append(' ');
			sb.Append('}');
			return sb.ToString();
		}

		protected virtual bool PrintMembers(StringBuilder builder)
		{
			System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
			builder.Append("Adverbs = ");
			// Prints the nested table's own record text, which names its list type instead of its
			// rows.
			builder.Append(Adverbs);
			builder.Append(", AdverbsDialogue = ");
			builder.Append(AdverbsDialogue);
			builder.Append(", HiddenVerbs = ");
			builder.Append(HiddenVerbs);
			builder.Append(", InfoUrl = ");
			builder.Append(InfoUrl);
			builder.Append(", PassiveIndex = ");
			builder.Append(PassiveIndex);
			builder.Append(", ReadabilitySuggestions = ");
			// List ToString gives the type name, not the suggestions it holds.
			builder.Append(ReadabilitySuggestions);
			builder.Append(", RepeatedSentenceStarts = ");
			builder.Append(RepeatedSentenceStarts);
			builder.Append(", UserComparison = ");
			builder.Append(UserComparison);
			return true;
		}

		public override int GetHashCode()
		{
			// Folds the eight member hashes after EqualityContract. The suggestions list
			// contributes only its identity hash, so adding or removing suggestions leaves this
			// hash unchanged. Reassigning the property to another list usually changes it.
			return (((((((EqualityComparer<System.Type>.Default.GetHashCode(EqualityContract) * -1521134295 + EqualityComparer<DashboardTable>.Default.GetHashCode(Adverbs)) * -1521134295 + EqualityComparer<ProgressMeasureInt32>.Default.GetHashCode(AdverbsDialogue)) * -1521134295 + EqualityComparer<ProgressMeasureInt32>.Default.GetHashCode(HiddenVerbs)) * -1521134295 + EqualityComparer<string>.Default.GetHashCode(InfoUrl)) * -1521134295 + EqualityComparer<ProgressMeasureDouble>.Default.GetHashCode(PassiveIndex)) * -1521134295 + EqualityComparer<List<DashboardSuggestion>>.Default.GetHashCode(ReadabilitySuggestions)) * -1521134295 + EqualityComparer<ProgressMeasureInt32>.Default.GetHashCode(RepeatedSentenceStarts)) * -1521134295 + EqualityComparer<UserComparison>.Default.GetHashCode(UserComparison);
		}

		public virtual bool Equals(DashboardWritingStyle other)
		{
			// Stops at the first mismatch in declaration order. A derived record type with equal
			// members still fails the EqualityContract check.
			return ReferenceEquals(this, other) || other is not null && EqualityContract == other.EqualityContract && EqualityComparer<DashboardTable>.Default.Equals(Adverbs, other.Adverbs) && EqualityComparer<ProgressMeasureInt32>.Default.Equals(AdverbsDialogue, other.AdverbsDialogue) && EqualityComparer<ProgressMeasureInt32>.Default.Equals(HiddenVerbs, other.HiddenVerbs) && EqualityComparer<string>.Default.Equals(InfoUrl, other.InfoUrl) && EqualityComparer<ProgressMeasureDouble>.Default.Equals(PassiveIndex, other.PassiveIndex) && EqualityComparer<List<DashboardSuggestion>>.Default.Equals(ReadabilitySuggestions, other.ReadabilitySuggestions) && EqualityComparer<ProgressMeasureInt32>.Default.Equals(RepeatedSentenceStarts, other.RepeatedSentenceStarts) && EqualityComparer<UserComparison>.Default.Equals(UserComparison, other.UserComparison);
		}

		protected DashboardWritingStyle(DashboardWritingStyle original)
		{
			// Makes a shallow copy: the table, the measure objects and the suggestions list are
			// shared between the copy and the original.
			this.Adverbs = original.Adverbs;
			this.AdverbsDialogue = original.AdverbsDialogue;
			this.HiddenVerbs = original.HiddenVerbs;
			this.InfoUrl = original.InfoUrl;
			this.PassiveIndex = original.PassiveIndex;
			this.ReadabilitySuggestions = original.ReadabilitySuggestions;
			this.RepeatedSentenceStarts = original.RepeatedSentenceStarts;
			this.UserComparison = original.UserComparison;
		}
	}

}
