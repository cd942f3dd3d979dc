/*
 * Display row for the saved-sheet list, with every value, including Amount, as preformatted text.
 */
namespace RenneLor
{
	public class SavedListModel
	{
		public string ID { get; set; }
		public string Title { get; set; }
		public string DenominationList { get; set; }
		public string Amount { get; set; }
		public string SavedDateTime { get; set; }
	}
}
