// Part of the headless Android host (stand-in for a phone's screen): writes what is on screen as text lines and keeps what can be tapped, typed into or picked.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Gms.Ads;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace AndroidHost
{
    /// <summary>One thing on screen the user can act on: its texts (to find it) and what tapping, typing or picking does.</summary>
    public sealed class Target
    {
        public List<string> Keys { get; } = new List<string>();
        public Action Tap { get; set; }
        public Action<string> Type { get; set; }
        public Action<string> Pick { get; set; }
    }

    /// <summary>Builds the text of the screen from the visible pages; call it on the UI loop.</summary>
    public sealed class ScreenText
    {
        readonly List<string> _lines = new List<string>();
        readonly Dictionary<Element, string> _names = new Dictionary<Element, string>();
        int _indent;

        public IReadOnlyList<string> Lines => _lines;

        /// <summary>Targets, top layer first (popups, then toolbar and tabs, then the page).</summary>
        public List<Target> Targets { get; } = new List<Target>();

        /// <summary>A spinner shows: a running activity indicator or a refreshing list.</summary>
        public bool Busy { get; private set; }

        public static ScreenText Read(IReadOnlyList<Page> visible)
        {
            var screen = new ScreenText();
            var pages = visible.Where(p => !(p is Rg.Plugins.Popup.Pages.PopupPage)).ToList();
            var popups = visible.OfType<Rg.Plugins.Popup.Pages.PopupPage>().ToList();
            var top = pages.LastOrDefault();
            if (top == null)
            {
                screen.Add("(no page)");
                return screen;
            }
            var pageTargets = new List<Target>();
            screen.ReadChrome(pages, top);
            screen.Add("");
            screen.ReadElement(top);
            pageTargets.AddRange(screen.Targets);
            screen.Targets.Clear();
            foreach (var popup in popups)
            {
                var popupTargets = new List<Target>();
                screen.Add("");
                screen.Add("--- popup" + (string.IsNullOrEmpty(popup.Title) ? "" : ": " + popup.Title) + " ---");
                screen.ReadElement(popup);
                popupTargets.AddRange(screen.Targets);
                screen.Targets.Clear();
                pageTargets.InsertRange(0, popupTargets);
            }
            screen.Targets.AddRange(pageTargets);
            return screen;
        }

        void Add(string line) => _lines.Add(new string(' ', _indent * 2) + line);

        Target AddTarget(string line, params string[] keys)
        {
            Add(line);
            var target = new Target();
            target.Keys.AddRange(keys.Where(k => !string.IsNullOrWhiteSpace(k)).Select(k => k.Trim()));
            Targets.Add(target);
            return target;
        }

        void ReadChrome(List<Page> pages, Page top)
        {
            // The bar shows the title of the navigation page's current page (a tabbed page's own title, not its tab's).
            Add("== " + ((pages.OfType<NavigationPage>().LastOrDefault()?.CurrentPage ?? top).Title ?? "") + " ==");
            if (pages.OfType<NavigationPage>().Any(n => n.Navigation.NavigationStack.Count > 1))
                Add("(back: previous page)");
            foreach (var item in pages.SelectMany(p => p.ToolbarItems).Distinct())
            {
                var text = item.Text ?? ImageName(item.IconImageSource) ?? "toolbar item";
                var target = AddTarget("toolbar: [" + text + "]", text, ImageName(item.IconImageSource));
                target.Tap = () => ((IMenuItemController)item).Activate();
            }
            foreach (var tabs in pages.OfType<TabbedPage>())
            {
                foreach (var child in tabs.Children)
                {
                    var target = AddTarget("tab: " + (child == tabs.CurrentPage ? "*" + child.Title + "*" : child.Title), child.Title);
                    target.Tap = () => tabs.CurrentPage = child;
                }
            }
        }

        void LearnNames(object owner)
        {
            foreach (var field in owner.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
            {
                if (typeof(Element).IsAssignableFrom(field.FieldType) && field.GetValue(owner) is Element e && !_names.ContainsKey(e))
                    _names[e] = field.Name;
            }
        }

        string NameOf(Element e) => e.AutomationId ?? (_names.TryGetValue(e, out var n) ? n : null);

        static string ImageName(ImageSource source)
        {
            switch (source)
            {
                case FileImageSource f: return System.IO.Path.GetFileNameWithoutExtension(f.File);
                case FontImageSource g: return g.Glyph?.Length == 1 && g.Glyph[0] >= '\uE000' && g.Glyph[0] <= '\uF8FF' ? "glyph " + ((int)g.Glyph[0]).ToString("X4") : g.Glyph;
                case UriImageSource u: return "image " + u.Uri;
                default: return null;
            }
        }

        void ReadElement(Element element)
        {
            if (element is VisualElement v && !v.IsVisible)
                return;
            if (element is Page page)
                LearnNames(page);
            Busy |= element is ActivityIndicator { IsRunning: true } || element is RefreshView { IsRefreshing: true };
            if (element is VisualElement visual && Headless.GetRenderer(visual) is IVisualElementRenderer renderer
                && renderer.GetType().GetProperty("Control")?.GetValue(renderer) is AdView banner)
            {
                if (banner.HasAd)
                    Add("[ad]");
                return;
            }
            switch (element)
            {
                case Label label:
                    var text = label.FormattedText?.ToString() ?? label.Text;
                    if (!string.IsNullOrWhiteSpace(text))
                    {
                        var tap = GestureTap(label);
                        AddTarget(tap == null ? text : text + " >", text, NameOf(label)).Tap = tap;
                    }
                    return;
                case Button button:
                    var buttonText = button.Text ?? ImageName(button.ImageSource) ?? NameOf(button) ?? "button";
                    AddTarget("[" + buttonText + "]" + (button.IsEnabled ? "" : " (disabled)"), buttonText, NameOf(button)).Tap = () =>
                    {
                        if (button.IsEnabled)
                            button.SendClicked();
                    };
                    return;
                case ImageButton imageButton:
                    var name = NameOf(imageButton) ?? ImageName(imageButton.Source) ?? "image button";
                    AddTarget("[" + name + "]", name, ImageName(imageButton.Source)).Tap = imageButton.SendClicked;
                    return;
                case SearchBar search:
                    // A device lets the user type without searching; here the search always runs
                    // once the text is set, as if the search key were pressed.
                    ReadInput(search, search.Placeholder, search.Text, s =>
                    {
                        search.Text = s;
                        search.OnSearchButtonPressed();
                    });
                    return;
                case Entry entry:
                    // A device sets the text key by key and raises Completed only on the return
                    // key (an editor on losing focus); here the whole text is set at once and
                    // Completed always follows.
                    ReadInput(entry, entry.Placeholder, entry.IsPassword ? new string('*', entry.Text?.Length ?? 0) : entry.Text, s =>
                    {
                        entry.Text = s;
                        entry.SendCompleted();
                    });
                    return;
                case Editor editor:
                    ReadInput(editor, editor.Placeholder, editor.Text, s =>
                    {
                        editor.Text = s;
                        editor.SendCompleted();
                    });
                    return;
                case Switch toggle:
                    AddTarget("switch " + (NameOf(toggle) ?? "") + ": " + (toggle.IsToggled ? "on" : "off"), NameOf(toggle), LabelBefore()).Tap = () => toggle.IsToggled = !toggle.IsToggled;
                    return;
                case CheckBox check:
                    AddTarget("[" + (check.IsChecked ? "x" : " ") + "] " + (NameOf(check) ?? ""), NameOf(check), LabelBefore()).Tap = () => check.IsChecked = !check.IsChecked;
                    return;
                case Picker picker:
                    var pickerTarget = AddTarget((picker.Title ?? NameOf(picker) ?? "picker") + ": " + (picker.SelectedIndex >= 0 && picker.SelectedIndex < picker.Items.Count ? picker.Items[picker.SelectedIndex] : "") + " v",
                        picker.Title, NameOf(picker), LabelBefore());
                    pickerTarget.Pick = s =>
                    {
                        var index = picker.Items.IndexOf(picker.Items.FirstOrDefault(i => string.Equals(i, s, StringComparison.OrdinalIgnoreCase))
                            ?? picker.Items.FirstOrDefault(i => i.IndexOf(s, StringComparison.OrdinalIgnoreCase) >= 0));
                        if (index < 0)
                            throw new ArgumentException("no item '" + s + "' in " + string.Join(", ", picker.Items));
                        picker.SelectedIndex = index;
                    };
                    return;
                case DatePicker date:
                    AddTarget("date " + (NameOf(date) ?? "") + ": " + date.Date.ToString(date.Format ?? "d"), NameOf(date), LabelBefore()).Pick = s => date.Date = DateTime.Parse(s);
                    return;
                case TimePicker time:
                    // Beside a date picker (PLAYED ON: date, time) the time is found by the date's label, as its second match.
                    var timeLabel = _lines.LastOrDefault()?.TrimStart().StartsWith("date ") == true ? Targets.Last().Keys.LastOrDefault() : LabelBefore();
                    AddTarget("time " + (NameOf(time) ?? "") + ": " + time.Time, NameOf(time), timeLabel).Pick = s => time.Time = TimeSpan.Parse(s);
                    return;
                case TableView table:
                    foreach (var section in table.Root)
                    {
                        Add("# " + section.Title);
                        foreach (var cell in section)
                        {
                            if (cell is ViewCell viewCell)
                                ReadElement(viewCell.View);
                            else if (cell is TextCell textCell)
                                AddTarget(textCell.Text + (string.IsNullOrEmpty(textCell.Detail) ? "" : " | " + textCell.Detail), textCell.Text).Tap = () => textCell.Command?.Execute(textCell.CommandParameter);
                        }
                    }
                    return;
                case ZXing.Net.Mobile.Forms.ZXingBarcodeImageView barcode:
                    Add(barcode.Matrix == null ? "(no barcode)" : "barcode " + barcode.BarcodeFormat + ": " + barcode.BarcodeValue);
                    return;
                case ActivityIndicator busy:
                    if (busy.IsRunning)
                        Add("(busy)");
                    return;
                case ListView list:
                    ReadRows(list, list.ItemsSource, list.ItemTemplate, list.IsGroupingEnabled, (item, group, index) =>
                    {
                        if (list.IsGroupingEnabled)
                            list.NotifyRowTapped(group, index, null);
                        else
                            list.NotifyRowTapped(index, null);
                    });
                    return;
                case ItemsView items:
                    var grouped = items is GroupableItemsView g && g.IsGrouped;
                    ReadRows(items, items.ItemsSource, items.ItemTemplate, grouped, (item, group, index) =>
                    {
                        if (items is SelectableItemsView selectable)
                            selectable.SelectedItem = item;
                    });
                    if (items.ItemsSource?.Cast<object>().Any() != true)
                        ReadSupplement(items, items.EmptyView, items.EmptyViewTemplate);
                    if (items is StructuredItemsView structured)
                        ReadSupplement(items, structured.Footer, structured.FooterTemplate);
                    // Forms' default threshold is -1, which turns the event off. A device raises
                    // it while scrolling near the end; here it is raised only by tapping [more].
                    if (items.RemainingItemsThreshold >= 0)
                        AddTarget("[more]", "more", "load more").Tap = items.SendRemainingItemsThresholdReached;
                    return;
                case RefreshView refresh when refresh.Command != null:
                    // Pull to refresh: setting IsRefreshing runs the view's command.
                    AddTarget("[pull to refresh]", "pull to refresh").Tap = () => refresh.IsRefreshing = true;
                    break;
                case Image image when GestureTap(image) != null:
                    var imageName = NameOf(image) ?? ImageName(image.Source) ?? "image";
                    // A tappable icon is also found by the text of a label beside it (e.g. a die over "d6"); a light grey glyph reads as greyed.
                    // (Not inside a tappable layout: there the label's text belongs to the layout, e.g. a "+" glyph beside "NEW".)
                    var beside = GestureTap(image.Parent as View) != null ? null : (image.Parent as IElementController)?.LogicalChildren.OfType<Label>().FirstOrDefault()?.Text;
                    var greyed = image.Source is FontImageSource glyph && glyph.Color == Color.LightGray ? " (greyed)" : "";
                    // An input-transparent icon passes taps to the layout around it.
                    AddTarget("[" + imageName + "]" + greyed, imageName, ImageName(image.Source), beside).Tap = image.InputTransparent ? null : GestureTap(image);
                    return;
            }
            if (ReadOtherControl(element))
                return;
            var layoutTap = GestureTap(element as View);
            if (layoutTap != null)
            {
                // A tappable layout is one target found by any text inside it, after its own targets (the innermost match wins).
                var start = _lines.Count;
                var targetsBefore = Targets.Count;
                foreach (var child in ((IElementController)element).LogicalChildren)
                    ReadElement(child);
                var target = new Target { Tap = layoutTap };
                target.Keys.AddRange(Targets.Skip(targetsBefore).SelectMany(t => t.Keys));
                target.Keys.Add(NameOf(element));
                target.Keys.RemoveAll(string.IsNullOrWhiteSpace);
                Targets.Add(target);
                if (_lines.Count > start)
                    _lines[start] += " >";
                return;
            }
            foreach (var child in ((IElementController)element).LogicalChildren)
                ReadElement(child);
        }

        // Controls of other libraries (stand-ins): list views with ItemsSource/ItemTemplate and TapItem, inputs and buttons with Text.
        bool ReadOtherControl(Element element)
        {
            var type = element.GetType();
            if (type.Assembly == typeof(View).Assembly)
                return false;
            var itemsSource = type.GetProperty("ItemsSource");
            var itemTemplate = type.GetProperty("ItemTemplate");
            var tapItem = type.GetMethod("TapItem", new[] { typeof(object) });
            if (itemsSource != null && itemTemplate != null && typeof(DataTemplate).IsAssignableFrom(itemTemplate.PropertyType))
            {
                var template = (DataTemplate)itemTemplate.GetValue(element);
                if (type.GetProperty("SelectedItemTemplate")?.GetValue(element) is DataTemplate selected && type.GetProperty("SelectedItems")?.GetValue(element) is IList chosen)
                    template = new SelectedTemplate { Normal = template, Selected = selected, Chosen = chosen };
                ReadRows(element, itemsSource.GetValue(element) as IEnumerable, template, false,
                    (item, group, index) => tapItem?.Invoke(element, new[] { item }));
                return true;
            }
            var textProperty = type.GetProperty("Text");
            if (textProperty?.PropertyType != typeof(string))
                return false;
            var text = (string)textProperty.GetValue(element);
            var placeholder = (type.GetProperty("Watermark") ?? type.GetProperty("Placeholder"))?.GetValue(element) as string;
            if (placeholder != null && textProperty.SetMethod != null)
            {
                ReadInput((View)element, placeholder, text, s => textProperty.SetValue(element, s));
                return true;
            }
            var command = type.GetProperty("Command")?.GetValue(element) as System.Windows.Input.ICommand;
            var parameter = type.GetProperty("CommandParameter")?.GetValue(element);
            var clicked = type.GetMethod("SendClicked", Type.EmptyTypes);
            var tap = GestureTap(element as View);
            var label = text ?? NameOf(element);
            if (command == null && clicked == null && tap == null)
            {
                if (string.IsNullOrWhiteSpace(text) || ((IElementController)element).LogicalChildren.Count > 0)
                    return false;
                Add(text);
                return true;
            }
            AddTarget("[" + (label ?? "button") + "]", label, NameOf(element)).Tap = () =>
            {
                if (clicked != null)
                    clicked.Invoke(element, null);
                else if (tap != null)
                    tap();
                else if (command.CanExecute(parameter))
                    command.Execute(parameter);
            };
            return true;
        }

        void ReadInput(View input, string placeholder, string text, Action<string> type)
        {
            var label = LabelBefore();
            var key = placeholder ?? label ?? NameOf(input) ?? "field";
            var line = key + ": [" + (text ?? "") + "]" + (input.IsEnabled ? "" : " (disabled)");
            AddTarget(line, placeholder, label, NameOf(input)).Type = type;
        }

        string LabelBefore()
        {
            var last = _lines.LastOrDefault()?.Trim();
            return last != null && !last.EndsWith("]") && !last.Contains(": ") ? last.TrimEnd('>', ' ') : null;
        }

        // A list's empty view or footer as the phone shows it: a text, a view, or its template's view bound to it.
        void ReadSupplement(ItemsView items, object content, DataTemplate template)
        {
            var view = template?.CreateContent() as View;
            if (view != null)
                view.BindingContext = content;
            else if (content is View own)
                view = own;
            else if (content != null)
                Add(content.ToString());
            if (view == null)
                return;
            view.Parent = items;
            ReadElement(view);
        }

        void ReadRows(Element list, IEnumerable source, DataTemplate template, bool grouped, Action<object, int, int> select)
        {
            if (source == null)
                return;
            var groupIndex = 0;
            foreach (var entry in source)
            {
                if (grouped && entry is IEnumerable group && !(entry is string))
                {
                    Add("# " + entry);
                    var index = 0;
                    foreach (var item in group)
                        ReadRow(list, template, item, groupIndex, index++, select);
                    groupIndex++;
                }
                else
                {
                    ReadRow(list, template, entry, 0, groupIndex++, select);
                }
            }
        }

        void ReadRow(Element list, DataTemplate template, object item, int group, int index, Action<object, int, int> select)
        {
            if (template is DataTemplateSelector selector)
                template = selector.SelectTemplate(item, list);
            var content = template?.CreateContent();
            if (content is ViewCell cell)
                content = cell.View;
            if (content is Element row)
            {
                row.BindingContext = item;
                row.Parent = list;
            }
            var start = _lines.Count;
            var targetsBefore = Targets.Count;
            if (content is TextCell textCell)
            {
                Add(textCell.Text + (string.IsNullOrEmpty(textCell.Detail) ? "" : " | " + textCell.Detail));
                Targets.Add(new Target { Keys = { textCell.Text ?? "", textCell.Detail ?? "" } });
            }
            else if (content is Element rowElement)
            {
                ReadElement(rowElement);
            }
            else
            {
                Add(item?.ToString() ?? "");
            }
            // The row is one line: its texts joined; tapping any of them selects the row unless a button inside matches.
            var texts = _lines.Skip(start).Select(l => l.Trim()).Where(l => l.Length > 0).ToList();
            _lines.RemoveRange(start, _lines.Count - start);
            Add("- " + string.Join(" | ", texts));
            var rowTarget = new Target { Tap = () => select(item, group, index) };
            foreach (var inner in Targets.Skip(targetsBefore).Where(t => t.Tap == null && t.Type == null && t.Pick == null).ToList())
            {
                rowTarget.Keys.AddRange(inner.Keys);
                Targets.Remove(inner);
            }
            // A row's own text selects the row, not an icon in it that is also found by that text.
            foreach (var inner in Targets.Skip(targetsBefore))
                inner.Keys.RemoveAll(k => rowTarget.Keys.Contains(k));
            Targets.Add(rowTarget);
        }

        static Action GestureTap(View view)
        {
            // Only the first tap recognizer is used, and its NumberOfTapsRequired is ignored. A
            // recognizer that needs a double tap on a device fires here on one tap, and swipe or
            // pan recognizers are never reached.
            var tap = view?.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
            return tap == null ? (Action)null : () => tap.SendTapped(view);
        }

        // Selected rows of a list with a SelectedItemTemplate are shown with that template.
        sealed class SelectedTemplate : DataTemplateSelector
        {
            public DataTemplate Normal, Selected;
            public IList Chosen;

            protected override DataTemplate OnSelectTemplate(object item, BindableObject container) => Chosen.Contains(item) ? Selected : Normal;
        }
    }
}
