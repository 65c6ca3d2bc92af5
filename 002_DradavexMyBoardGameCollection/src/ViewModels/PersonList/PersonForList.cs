/*
 * List row for a person with name and notes kept in the base's value store. ToString returns Name,
 * so anything that shows the object as text shows the name.
 */
using Dradavex.MyBoardGameCollection.ViewModels.Base.Objects;

namespace Dradavex.MyBoardGameCollection.ViewModels.PersonList
{
    public class PersonForList : ForListModel
    {
        #region Properties

        public string Name { get => GetValue<string>(); set => SetValue(value); }

        public string Notes { get => GetValue<string>(); set => SetValue(value); }

        #endregion

        #region Methods

        public override string ToString()
        {
            return Name;
        }

        #endregion
    }
}
