using System;
using Xamarin.Forms;

namespace Dradavex.MyBoardGameCollection.Extensions
{
    public static class GridExtensions
    {
        /// <summary>
        /// Add views to ContentGrid
        /// </summary>
        /// <param name="grid">Destination Grid</param>
        /// <param name="view">View to add</param>
        /// <param name="row">Row number to place the item</param>
        /// <param name="column">Column number to place the item</param>
        /// <param name="rowSpan">Rows to span</param>
        /// <param name="columnSpan">Columns to span</param>
        public static T Add<T>(this Grid grid, T view, int row = 0, int column = 0, int rowSpan = 1, int columnSpan = 1) where T : View
        {
            if (view == null)
            {
                throw new ArgumentException("view == null");
            }
            if (row < 0)
            {
                throw new ArgumentException("Row <= 0");
            }
            if (column < 0)
            {
                throw new ArgumentException("Column <= 0");
            }

            grid.Children.Add(view);
            Grid.SetRow(view, row);
            Grid.SetColumn(view, column);
            // A span of 1 or less is not set, so the grid's default span stays.
            if (rowSpan > 1)
            {
                Grid.SetRowSpan(view, rowSpan);
            }
            if (columnSpan > 1)
            {
                Grid.SetColumnSpan(view, columnSpan);
            }
            return view;
        }

        /// <summary>
        /// Adds a view to the first row in the given column and hands it back through field.
        /// </summary>
        public static void Add<T>(this Grid.IGridList<View> children, T view, out T field, int column = 0) where T : View
        {
            field = view;
            children.Add(view, column, 0);
        }
    }
}
