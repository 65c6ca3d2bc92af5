/*
 * List row for a location, holding a name and notes, both read and written through the base's
 * GetValue/SetValue.
 */
using Dradavex.MyBoardGameCollection.ViewModels.Base.Objects;

namespace Dradavex.MyBoardGameCollection.ViewModels.LocationList
{
    public class LocationForList : ForListModel
    {
        #region Properties

        public string Name { get => GetValue<string>(); set => SetValue(value); }

        public string Notes { get => GetValue<string>(); set => SetValue(value); }

        #endregion
    }
}
