/*
 * Pairs an optional title with an optional list of row records, serialized under the names Rows
 * and Title. Equality, hashing and text output cover both members. The list is handled as one
 * object, not item by item.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;

namespace TelroRia.SDK.Model
{
	[DataContract]
	public record DashboardTable
	{
		
		/// <summary>
		/// List&lt;T&gt; does not override Equals or GetHashCode. Two tables are therefore equal
		/// only when they hold the very same list instance, not merely lists with equal rows.
		/// </summary>
		private List<DashboardTableRow> _rows;

		/// <summary>
		/// Gets or Sets Rows
		/// </summary>
		[DataMember(Name="Rows", EmitDefaultValue=false)]
		public List<DashboardTableRow> Rows
		{
			get => _rows;
			set => _rows = value;
		}

		private string _title;

		/// <summary>
		/// Gets or Sets Title
		/// </summary>
		[DataMember(Name="Title", EmitDefaultValue=false)]
		public string Title
		{
			get => _title;
			set => _title = value;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DashboardTable" /> record.
		/// </summary>
		/// <param name="Rows">Rows.</param>
		/// <param name="Title">Title.</param>
		public DashboardTable(List<DashboardTableRow> Rows = null, string Title = null)
		{
			this.Rows = Rows;
			this.Title = Title;
		}

		public override string ToString()
		{
			var sb = new StringBuilder();
			sb.Append("DashboardTable");
			sb.Append(" { ");
			if (PrintMembers(sb))
				sb.Append(' ');
			sb.Append('}');
			return sb.ToString();
		}

		protected virtual bool PrintMembers(StringBuilder builder)
		{
			System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
			builder.Append("Rows = ");
			// Appends the list's own ToString, which gives the list's type name and not its rows.
			builder.Append(Rows);
			builder.Append(", Title = ");
			builder.Append(Title);
			return true;
		}

		public override int GetHashCode()
		{
			return (EqualityComparer<System.Type>.Default.GetHashCode(EqualityContract) * -1521134295 + EqualityComparer<List<DashboardTableRow>>.Default.GetHashCode(Rows)) * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Title);
		}

		public virtual bool Equals(DashboardTable other)
		{
			return ReferenceEquals(this, other) || other is not null && EqualityContract == other.EqualityContract && EqualityComparer<List<DashboardTableRow>>.Default.Equals(Rows, other.Rows) && EqualityComparer<string>.Default.Equals(Title, other.Title);
		}

		protected DashboardTable(DashboardTable original)
		{
			// Copies the list reference, so a row added to the list of a with-copy also appears in
			// the original.
			this.Rows = original.Rows;
			this.Title = original.Title;
		}
	}

}
