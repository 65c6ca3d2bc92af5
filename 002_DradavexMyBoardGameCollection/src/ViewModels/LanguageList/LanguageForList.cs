/*
 * List row for a language; its only own member is Name, kept through the base's GetValue/SetValue.
 */
using Dradavex.MyBoardGameCollection.ViewModels.Base.Objects;

namespace Dradavex.MyBoardGameCollection.ViewModels.LanguageList
{
    public class LanguageForList : ForListModel
    {
        #region Properties

        public string Name { get => GetValue<string>(); set => SetValue(value); }

        #endregion
    }
}
