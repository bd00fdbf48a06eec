/*
 * Holds four optional strings for one table row: advice, color, count and label. Every member is
 * text, so nothing here parses or checks them. Equality and hashing compare the four strings
 * ordinally in declaration order, and the text form prints them in the same order. Null members
 * are omitted when serialized.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;

namespace TelroRia.SDK.Model
{
	/// <summary>
	/// Row for DashboardTable
	/// </summary>
	[DataContract]
	public record DashboardTableRow
	{
		
		private string _advice;

		/// <summary>
		/// Gets or Sets Advice
		/// </summary>
		[DataMember(Name="Advice", EmitDefaultValue=false)]
		public string Advice
		{
			get => _advice;
			set => _advice = value;
		}

		/// <summary>
		/// Kept exactly as given, with no format check.
		/// </summary>
		private string _color;

		/// <summary>
		/// Gets or Sets Color
		/// </summary>
		[DataMember(Name="Color", EmitDefaultValue=false)]
		public string Color
		{
			get => _color;
			set => _color = value;
		}

		/// <summary>
		/// Text here, unlike the int? count in DashboardSuggestion. For Equals and GetHashCode,
		/// "07" and "7" are different values, and no numeric check is made.
		/// </summary>
		private string _count;

		/// <summary>
		/// Gets or Sets Count
		/// </summary>
		[DataMember(Name="Count", EmitDefaultValue=false)]
		public string Count
		{
			get => _count;
			set => _count = value;
		}

		private string _label;

		/// <summary>
		/// Gets or Sets Label
		/// </summary>
		[DataMember(Name="Label", EmitDefaultValue=false)]
		public string Label
		{
			get => _label;
			set => _label = value;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DashboardTableRow" /> record.
		/// </summary>
		/// <param name="Advice">Advice.</param>
		/// <param name="Color">Color.</param>
		/// <param name="Count">Count.</param>
		/// <param name="Label">Label.</param>
		public DashboardTableRow(string Advice = null, string Color = null, string Count = null, string Label = null)
		{
			this.Advice = Advice;
			this.Color = Color;
			this.Count = Count;
			this.Label = Label;
		}

		public override string ToString()
		{
			var sb = new StringBuilder();
			sb.Append("DashboardTableRow");
			sb.Append(" { ");
			// PrintMembers always returns true, so a space always comes before the closing brace.
			if (PrintMembers(sb))
				sb.Append(' ');
			sb.Append('}');
			return sb.ToString();
		}

		protected virtual bool PrintMembers(StringBuilder builder)
		{
			System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
			builder.Append("Advice = ");
			builder.Append(Advice);
			builder.Append(", Color = ");
			builder.Append(Color);
			builder.Append(", Count = ");
			builder.Append(Count);
			builder.Append(", Label = ");
			builder.Append(Label);
			return true;
		}

		public override int GetHashCode()
		{
			// Folds Advice, Color, Count and Label in that order after EqualityContract. Because
			// order matters, swapping the Advice and Label values generally changes the hash even
			// though the same strings are present.
			return (((EqualityComparer<System.Type>.Default.GetHashCode(EqualityContract) * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Advice)) * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Color)) * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Count)) * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Label);
		}

		public virtual bool Equals(DashboardTableRow other)
		{
			// Uses ordinal string comparison, and null equals only null. A row of a derived record
			// type with identical strings is still unequal because EqualityContract differs.
			return ReferenceEquals(this, other) || other is not null && EqualityContract == other.EqualityContract && EqualityComparer<string>.Default.Equals(Advice, other.Advice) && EqualityComparer<string>.Default.Equals(Color, other.Color) && EqualityComparer<string>.Default.Equals(Count, other.Count) && EqualityComparer<string>.Default.Equals(Label, other.Label);
		}

		/// <summary>
		/// Strings are immutable, so the copy and the original cannot affect each other through
		/// these members. Each can only be reassigned on its own.
		/// </summary>
		protected DashboardTableRow(DashboardTableRow original)
		{
			this.Advice = original.Advice;
			this.Color = original.Color;
			this.Count = original.Count;
			this.Label = original.Label;
		}
	}

}
