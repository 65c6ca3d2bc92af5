/*
 * List row for a tag. It adds a name and a description to the ForListModel base, which carries the
 * Id.
 */
using Dradavex.MyBoardGameCollection.ViewModels.Base.Objects;

namespace Dradavex.MyBoardGameCollection.ViewModels.TagList
{
	public class TagForList : ForListModel
	{
		public string Name { get => GetValue<string>(); set => SetValue(value); }
		public string Description { get => GetValue<string>(); set => SetValue(value); }
	}
}
