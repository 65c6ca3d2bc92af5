// Stand-in for Prism.Behaviors (not served on NuGet): runs a command when an event of the element is raised.
using System;
using System.Reflection;
using System.Windows.Input;
using Xamarin.Forms;

namespace Prism.Behaviors
{
    public class EventToCommandBehavior : Behavior<VisualElement>
    {
        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(EventToCommandBehavior));

        private VisualElement _element;
        private EventInfo _event;
        private Delegate _handler;

        /// <summary>
        /// EventName is a plain property read once on attach, so it can't be bound; in Prism it is
        /// a bindable property.
        /// </summary>
        public string EventName { get; set; }

        // Dotted property path read from the event args and passed as the command parameter.
        public string EventArgsParameterPath { get; set; }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        protected override void OnAttachedTo(VisualElement bindable)
        {
            base.OnAttachedTo(bindable);
            _element = bindable;
            BindingContext = bindable.BindingContext;
            bindable.BindingContextChanged += OnBindingContextChanged;
            _event = bindable.GetType().GetRuntimeEvent(EventName)
                ?? throw new ArgumentException($"{bindable.GetType().Name} has no event '{EventName}'.");
            _handler = typeof(EventToCommandBehavior).GetTypeInfo().GetDeclaredMethod(nameof(OnEventRaised)).CreateDelegate(_event.EventHandlerType, this);
            _event.AddEventHandler(bindable, _handler);
        }

        protected override void OnDetachingFrom(VisualElement bindable)
        {
            _event.RemoveEventHandler(bindable, _handler);
            bindable.BindingContextChanged -= OnBindingContextChanged;
            BindingContext = null;
            _element = null;
            base.OnDetachingFrom(bindable);
        }

        private void OnBindingContextChanged(object sender, EventArgs e) => BindingContext = _element.BindingContext;

        /// <summary>
        /// The parameter comes only from the event args or their path; Prism also offers
        /// CommandParameter and EventArgsConverter, which this stub lacks.
        /// </summary>
        private void OnEventRaised(object sender, EventArgs e)
        {
            object parameter = e;
            if (!string.IsNullOrEmpty(EventArgsParameterPath))
            {
                foreach (var name in EventArgsParameterPath.Split('.'))
                    parameter = parameter?.GetType().GetRuntimeProperty(name)?.GetValue(parameter);
            }
            if (Command?.CanExecute(parameter) == true)
                Command.Execute(parameter);
        }
    }
}
