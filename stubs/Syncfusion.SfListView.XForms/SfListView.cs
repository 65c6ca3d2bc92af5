// Stand-in for Syncfusion.ListView.XForms.SfListView (paid licence, not served): one view per item from plain Xamarin.Forms layouts.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using Xamarin.Forms;

namespace Syncfusion.ListView.XForms
{
    public enum SelectionMode
    {
        None,
        Single,
        Multiple
    }

    public enum AutoFitMode
    {
        None,
        Height
    }

    public abstract class LayoutBase
    {
    }

    public class GridLayout : LayoutBase
    {
        public int SpanCount { get; set; } = 1;
    }

    public class ItemTappedEventArgs : EventArgs
    {
        public object ItemData { get; set; }
    }

    public class SfListView : ContentView
    {
        public static readonly BindableProperty ItemsSourceProperty = Create(nameof(ItemsSource), typeof(IEnumerable), null);
        public static readonly BindableProperty ItemTemplateProperty = Create(nameof(ItemTemplate), typeof(DataTemplate), null);
        public static readonly BindableProperty SelectedItemTemplateProperty = Create(nameof(SelectedItemTemplate), typeof(DataTemplate), null);
        public static readonly BindableProperty SelectionModeProperty = Create(nameof(SelectionMode), typeof(SelectionMode), SelectionMode.Single);
        public static readonly BindableProperty SelectionBackgroundColorProperty = Create(nameof(SelectionBackgroundColor), typeof(Color), Color.Default);
        public static readonly BindableProperty SelectedItemsProperty = BindableProperty.Create(nameof(SelectedItems), typeof(ObservableCollection<object>), typeof(SfListView), null, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((SfListView)b).Watch(o, n), defaultValueCreator: b => new ObservableCollection<object>());

        private readonly Grid _grid = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
        private LayoutBase _layoutManager;

        public event EventHandler<ItemTappedEventArgs> ItemTapped;

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }
        public DataTemplate SelectedItemTemplate { get => (DataTemplate)GetValue(SelectedItemTemplateProperty); set => SetValue(SelectedItemTemplateProperty, value); }
        public SelectionMode SelectionMode { get => (SelectionMode)GetValue(SelectionModeProperty); set => SetValue(SelectionModeProperty, value); }
        public Color SelectionBackgroundColor { get => (Color)GetValue(SelectionBackgroundColorProperty); set => SetValue(SelectionBackgroundColorProperty, value); }
        public ObservableCollection<object> SelectedItems { get => (ObservableCollection<object>)GetValue(SelectedItemsProperty); set => SetValue(SelectedItemsProperty, value); }
        // Rows take the height of their content, which is what Height asks for.
        public AutoFitMode AutoFitMode { get; set; } = AutoFitMode.None;

        public LayoutBase LayoutManager
        {
            get => _layoutManager;
            set
            {
                _layoutManager = value;
                Rebuild();
            }
        }

        public SfListView()
        {
            Content = new ScrollView { Content = _grid };
            Watch(null, SelectedItems);
        }

        private static BindableProperty Create(string name, Type type, object defaultValue) =>
            BindableProperty.Create(name, type, typeof(SfListView), defaultValue, propertyChanged: (b, o, n) =>
            {
                var list = (SfListView)b;
                if (name == nameof(ItemsSource))
                    list.Watch(o, n);
                else
                    list.Rebuild();
            });

        private void Watch(object oldValue, object newValue)
        {
            if (oldValue is INotifyCollectionChanged oldCollection)
                oldCollection.CollectionChanged -= OnCollectionChanged;
            if (newValue is INotifyCollectionChanged newCollection)
                newCollection.CollectionChanged += OnCollectionChanged;
            Rebuild();
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => Rebuild();

        /// <summary>Taps the row of the item, as a touch would: raises ItemTapped, then selects as SelectionMode says.</summary>
        public void TapItem(object item)
        {
            ItemTapped?.Invoke(this, new ItemTappedEventArgs { ItemData = item });
            var selected = SelectedItems;
            if (selected == null || SelectionMode == SelectionMode.None)
                return;
            if (SelectionMode == SelectionMode.Multiple)
            {
                if (!selected.Remove(item))
                    selected.Add(item);
            }
            else if (!(selected.Count == 1 && Equals(selected[0], item)))
            {
                selected.Clear();
                selected.Add(item);
            }
        }

        /// <summary>
        /// Every item gets a view on each rebuild, and any change to the source, the selection, a
        /// template or the layout rebuilds them all, whereas the library creates views only for the
        /// rows in sight and reuses them.
        /// </summary>
        private void Rebuild()
        {
            _grid.Children.Clear();
            _grid.RowDefinitions.Clear();
            _grid.ColumnDefinitions.Clear();
            var span = Math.Max(1, (_layoutManager as GridLayout)?.SpanCount ?? 1);
            for (var c = 0; c < span; c++)
                _grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            var index = 0;
            foreach (var item in ItemsSource?.Cast<object>() ?? Enumerable.Empty<object>())
            {
                var isSelected = SelectedItems?.Contains(item) == true;
                var template = isSelected && SelectedItemTemplate != null ? SelectedItemTemplate : ItemTemplate;
                if (template is DataTemplateSelector selector)
                    template = selector.SelectTemplate(item, this);
                var content = template?.CreateContent();
                var view = content is ViewCell cell ? cell.View : content as View ?? new Label { Text = item?.ToString() };
                view.BindingContext = item;
                var row = new ContentView { Content = view, BindingContext = item };
                if (isSelected && SelectedItemTemplate == null)
                    row.BackgroundColor = SelectionBackgroundColor;
                // Tapping is the only gesture here; the library's hold, double-tap and swipe
                // events are never raised.
                row.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => TapItem(item)) });
                if (index % span == 0)
                    _grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                _grid.Children.Add(row, index % span, index / span);
                index++;
            }
        }
    }
}
