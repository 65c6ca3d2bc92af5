// Stand-in for Syncfusion.XForms.TabView (paid licence, not served): a row of tab buttons over the selected tab's content.
using System;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace Syncfusion.XForms.TabView
{
    public class SelectionChangedEventArgs : EventArgs
    {
        public int Index { get; set; }
    }

    public class SfTabItem : BindableObject
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(SfTabItem), null);
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(View), typeof(SfTabItem), null);

        public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
        public View Content { get => (View)GetValue(ContentProperty); set => SetValue(ContentProperty, value); }
    }

    [ContentProperty(nameof(Items))]
    public class SfTabView : ContentView
    {
        public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(SfTabView), 0, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((SfTabView)b).Select((int)n));

        private readonly StackLayout _headers = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 0 };
        private readonly Grid _pages = new Grid();

        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;

        public ObservableCollection<SfTabItem> Items { get; } = new ObservableCollection<SfTabItem>();
        public int SelectedIndex { get => (int)GetValue(SelectedIndexProperty); set => SetValue(SelectedIndexProperty, value); }

        public SfTabView()
        {
            // All pages share one grid cell and are only hidden when not selected, and there is no
            // page swiping as in the library control.
            Content = new StackLayout { Spacing = 0, Children = { _headers, _pages } };
            _pages.VerticalOptions = LayoutOptions.FillAndExpand;
            Items.CollectionChanged += (s, e) =>
            {
                foreach (SfTabItem item in e.NewItems ?? new SfTabItem[0])
                {
                    item.PropertyChanged += (o, p) =>
                    {
                        if (p.PropertyName == nameof(SfTabItem.Content))
                            Rebuild();
                    };
                }
                Rebuild();
            };
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            foreach (var item in Items)
                SetInheritedBindingContext(item, BindingContext);
        }

        private void Rebuild()
        {
            _headers.Children.Clear();
            _pages.Children.Clear();
            for (var i = 0; i < Items.Count; i++)
            {
                var item = Items[i];
                var index = i;
                SetInheritedBindingContext(item, BindingContext);
                // Headers are plain buttons that only set SelectedIndex, and the selected one is
                // shown in bold; the library draws its own headers with a selection indicator.
                var header = new Button { Command = new Command(() => SelectedIndex = index), HorizontalOptions = LayoutOptions.FillAndExpand };
                header.SetBinding(Button.TextProperty, new Binding(nameof(SfTabItem.Title), source: item));
                _headers.Children.Add(header);
                if (item.Content != null)
                    _pages.Children.Add(item.Content);
            }
            Show();
        }

        // Only the selected tab's content is visible; its header is bold.
        private void Show()
        {
            for (var i = 0; i < Items.Count; i++)
            {
                ((Button)_headers.Children[i]).FontAttributes = i == SelectedIndex ? FontAttributes.Bold : FontAttributes.None;
                if (Items[i].Content != null)
                    Items[i].Content.IsVisible = i == SelectedIndex;
            }
        }

        private void Select(int index)
        {
            Show();
            SelectionChanged?.Invoke(this, new SelectionChangedEventArgs { Index = index });
        }
    }
}
