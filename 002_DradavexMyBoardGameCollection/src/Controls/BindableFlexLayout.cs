/*
 * Builds a FlexLayout's children from a bound collection, making one view per item from the item
 * template and updating the children when the collection raises change events. Setting ItemsSource
 * drops the old collection's handler, rebuilds every child, then subscribes to the new collection
 * if it is observable. From then on the change handler keeps the children in step until
 * ItemsSource changes again. Children are linked to items only through their BindingContext, which
 * removal uses to find them.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using Xamarin.Forms;

namespace Dradavex.MyBoardGameCollection.Controls
{
    /// <summary>
    /// FlexLayout that creates one child per ItemsSource item from ItemTemplate and follows Add,
    /// Remove, Replace and Reset notifications of an observable source.
    /// </summary>
    class BindableFlexLayout : FlexLayout
    {
        #region BindableProperties
        public static readonly BindableProperty ItemsSourceProperty =
        BindableProperty.Create(
            propertyName: nameof(ItemsSource),
            returnType: typeof(IEnumerable),
            declaringType: typeof(BindableFlexLayout),
            defaultValue: null,
            defaultBindingMode: BindingMode.OneWay,
            propertyChanged: OnItemsSourceChanged);

        public static readonly BindableProperty ItemTemplateProperty =
           BindableProperty.Create(
               propertyName: nameof(ItemTemplate),
               returnType: typeof(DataTemplate),
               declaringType: typeof(BindableFlexLayout),
               defaultValue: null,
               defaultBindingMode: BindingMode.OneWay);

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public DataTemplate ItemTemplate
        {
            get { return (DataTemplate)GetValue(ItemTemplateProperty); }
            set { SetValue(ItemTemplateProperty, value); }
        }
        #endregion
        static void OnItemsSourceChanged(BindableObject bindable, Object oldVal, Object newVal)
        {
            var enumerable = newVal as IEnumerable;

            var control = (BindableFlexLayout)bindable;
            // Unsubscribing from the old collection first means its later changes can no longer
            // touch this layout. The handler is attached again only after the rebuild, through
            // BindToChildrenChanged.
            if (oldVal is INotifyCollectionChanged oldNotifyCollection)
                oldNotifyCollection.CollectionChanged -= control.NotifyCollection_CollectionChanged;
            control.Children.Clear();

            // A null source leaves the layout empty with no subscription.
            if (enumerable != null)
            {
                foreach (var item in enumerable)
                    control.Children.Add(control.CreateChildView(item));
            }

            control.BindToChildrenChanged();
        }

        /// <summary>
        /// Reads ItemsSource, which already holds the new value while the propertyChanged callback
        /// runs.
        /// </summary>
        void BindToChildrenChanged()
        {
            if (ItemsSource is INotifyCollectionChanged notifyCollection)
            {
                notifyCollection.CollectionChanged += NotifyCollection_CollectionChanged;
            }
        }

        /// <summary>
        /// Added items are appended at the end regardless of the event's index; a Replace removes the
        /// old item's child and appends the new one, and a Reset rebuilds all children. A Move
        /// leaves the children as they are.
        /// </summary>
        void NotifyCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                this.Children.Clear();
                // A Reset event carries no item lists, so the children are rebuilt by enumerating
                // the sender collection itself.
                foreach (var item in (IEnumerable)sender)
                    this.Children.Add(CreateChildView(item));
            }
            if (e.NewItems != null && (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace))
            {
                foreach (var item in e.NewItems)
                    this.Children.Add(CreateChildView(item));
            }
            if (e.OldItems != null && (e.Action == NotifyCollectionChangedAction.Remove || e.Action == NotifyCollectionChangedAction.Replace))
            {
                foreach (var item in e.OldItems)
                {
                    // Each old item removes at most one child. The scan runs backwards and stops
                    // at the first child whose BindingContext is the same reference, so if two
                    // children are bound to one item, removing it once drops the later child.
                    for (var i = this.Children.Count - 1; i >= 0; i--)
                    {
                        if (this.Children[i].BindingContext == item)
                        {
                            this.Children.RemoveAt(i);
                            break;
                        }
                    }
                }
            }
        }
        View CreateChildView(Object item)
        {
            // The item is set as the template's BindingContext before the content is created, and
            // removal later matches this same item against each child's BindingContext. The
            // content must be a View or the cast throws.
            ItemTemplate.SetValue(BindingContextProperty, item);
            return (View)ItemTemplate.CreateContent();
        }
    }
}
