/*
 * One named group of list items as an observable collection, seeded from the given items, whose
 * string form is its name.
 */
using System.Collections.ObjectModel;


namespace Dradavex.MyBoardGameCollection.ViewModels.Base
{
    public class ForListGrouped<T> : ObservableCollection<T>
    {
        public string Name
        { get; private set; }

        public ForListGrouped(string name, ObservableCollection<T> items) : base(items)
        {
            Name = name;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
