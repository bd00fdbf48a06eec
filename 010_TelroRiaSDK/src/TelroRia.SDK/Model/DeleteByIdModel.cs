/*
 * Carries one 64-bit identifier, which is settable after parameterless construction.
 */
namespace TelroRia.SDK.Model
{
	public class DeleteByIdModel
	{
		public long Id { get; set; }

		public DeleteByIdModel()
		{ }
	}
}
