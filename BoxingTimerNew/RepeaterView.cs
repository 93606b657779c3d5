/*
 * Renders a bindable collection as a stack of views. Setting ItemsSource or ItemTemplate to a new
 * value calls Populate. Populate clears the children and, when both properties are non-null,
 * creates one view from the template per item, sets the item as its BindingContext, adds it, and
 * then raises ItemCreated with the view and its item. Populate runs only on such a property
 * change, so adding to or removing from the same collection does not rebuild the children.
 */
using System.Collections;
using Xamarin.Forms;

namespace BoxingTimerNew
{
    /// <summary>
    /// A StackLayout that builds one child from ItemTemplate for each item of ItemsSource, bound to
    /// that item. Setting ItemsSource again builds the children anew.
    /// </summary>
    public class RepeaterView : StackLayout
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(RepeaterView),
                propertyChanged: (bindable, oldValue, newValue) => ((RepeaterView)bindable).Populate());

        public static readonly BindableProperty ItemTemplateProperty =
            BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(RepeaterView),
                propertyChanged: (bindable, oldValue, newValue) => ((RepeaterView)bindable).Populate());

        public event RepeaterViewItemAddedEventHandler ItemCreated;

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        private void Populate()
        {
            Children.Clear();
            if (ItemsSource == null || ItemTemplate == null)
                return;

            foreach (var item in ItemsSource)
            {
                // The template's content must be a View; a template whose content is, for example,
                // a cell throws InvalidCastException here.
                var view = (View)ItemTemplate.CreateContent();
                view.BindingContext = item;
                Children.Add(view);
                ItemCreated?.Invoke(this, new RepeaterViewItemAddedEventArgs(view, item));
            }
        }
    }
}
