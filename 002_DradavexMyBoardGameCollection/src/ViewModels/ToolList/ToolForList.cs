/*
 * List entry for a tool. ToolListViewModel switches on its Type to choose which page to open.
 */
using Dradavex.MyBoardGameCollection.ViewModels.Base.Objects;

namespace Dradavex.MyBoardGameCollection.ViewModels.ToolList
{
	public class ToolForList : ForListModel
	{
		public enum Types
		{
			HealthPointOrResourceTracker,
			Dice
		}

		public Types Type { get; set; }
		public string Name { get; set; }
		public string Description { get; set; }
	}
}
