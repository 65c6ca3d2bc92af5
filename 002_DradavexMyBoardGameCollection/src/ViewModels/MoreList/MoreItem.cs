/*
 * List entry with an icon name, title, description and the command to run. All four setters are
 * internal, so only this assembly fills them, and none use the base's value store.
 */
using System.Windows.Input;

using Dradavex.MyBoardGameCollection.ViewModels.Base.Objects;

namespace Dradavex.MyBoardGameCollection.ViewModels.MoreList
{
    public class MoreItem : ForListModel
    {
        #region Properties

        public string IconName { get; internal set; }

        public ICommand Command { get; internal set; }

        public string Title { get; internal set; }

        public string Description { get; internal set; }
        #endregion
    }
}
