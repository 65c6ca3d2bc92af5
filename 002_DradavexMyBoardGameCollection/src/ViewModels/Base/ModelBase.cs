/*
 * Stores every bindable property value and command in one dictionary keyed by the calling member's
 * name, so a property needs only GetValue, SetValue or GetCommand in its accessors. GetValue
 * returns the type's default until the first successful set. SetValue compares with Equals, stores
 * the new value, raises PropertyChanged for the member and then runs the callback captured on that
 * property's first set. GetCommand builds a DelegateCommand around the action on first access and
 * returns that same instance afterwards.
 */
using Prism.Commands;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace Dradavex.MyBoardGameCollection.ViewModels.Base
{
    public class ModelBase : BindableBase
    {
        /// <summary>
        /// One entry per member name; values and commands share it, told apart by the Property
        /// subclass stored.
        /// </summary>
        private readonly Dictionary<string, Property> _properties = new Dictionary<string, Property>();

        #region Methods - GetCommand
        /// <summary>
        /// The action is captured only on the first call for a name; later calls return the cached
        /// command and ignore their action. An empty name yields null.
        /// </summary>
        protected DelegateCommand<T> GetCommand<T>(Action<T> onAction, [CallerMemberName] string propertyName = "")
        {
            if (string.IsNullOrEmpty(propertyName))
                return null;

            CommandValue<T> command;
            if (!_properties.ContainsKey(propertyName))
                _properties.Add(propertyName, (command = new CommandValue<T>(onAction)));
            else
                command = (CommandValue<T>)_properties[propertyName];

            return command.GetProperty<DelegateCommand<T>>();
        }

        protected ICommand GetCommand(Action onAction, [CallerMemberName] string propertyName = "")
        {
            if (string.IsNullOrEmpty(propertyName))
                return null;

            CommandValue command;
            if (!_properties.ContainsKey(propertyName))
                _properties.Add(propertyName, (command = new CommandValue(onAction)));
            else
                command = (CommandValue)_properties[propertyName];

            return command.GetProperty<ICommand>();
        }
        #endregion

        #region Methods - GetValue
        /// <summary>
        /// No entry yet gives default(T), e.g. false for a bool property never set.
        /// </summary>
        protected T GetValue<T>([CallerMemberName] string propertyName = "")
        {
            if (string.IsNullOrEmpty(propertyName))
                return default(T);

            if (!_properties.ContainsKey(propertyName))
                return default(T);

            return _properties[propertyName].GetProperty<T>();
        }
        #endregion

        #region Methods - SetValue
        protected bool SetValue<T>(T value, [CallerMemberName] string propertyName = "")
        {
            return SetValue(value, null, propertyName);
        }
        /// <summary>
        /// Example: setting IsRefreshing to true the first time finds no entry, so the old value is
        /// false, the values differ, an entry is added and true is stored; setting true again hits
        /// Equals and returns false with no event.
        /// </summary>
        protected bool SetValue<T>(T newValue, Action<string, object, object> afterSuccesSet, [CallerMemberName] string propertyName = "")
        {
            if (string.IsNullOrEmpty(propertyName))
                return false;

            var oldValue = _properties.ContainsKey(propertyName) ? (T)_properties[propertyName].GetProperty<object>() : default(T);

            if (Equals(oldValue, newValue))
            {
                return false;
            }

            PropertyValue propertValue;
            if (!_properties.ContainsKey(propertyName))
            {
                try
                {
                    // The callback is stored only when the entry is created, so an afterSuccesSet
                    // passed on later sets is ignored. If adding throws, the set is reported as
                    // failed and no event is raised.
                    _properties.Add(propertyName, (propertValue = new PropertyValue(oldValue, afterSuccesSet)));
                }
                catch
                {
                    return false;
                }
            }
            else
                propertValue = (PropertyValue)_properties[propertyName];

            var value = propertValue.Value;
            // The property's own change notification is the RaisePropertyChanged call below.
            if (SetProperty(ref value, newValue)) // just to make SET event are riase
            {
                propertValue.Value = value;
            }

            RaisePropertyChanged(propertyName);
            // The callback receives the name, the new value and the previous value.
            propertValue.OnAftersuccessfulSet?.Invoke(propertyName, newValue, oldValue);

            return true;
        }
        #endregion

        #region Types

        abstract class Property
        {
            protected Property() { }
            public abstract T GetProperty<T>();
        }

        class PropertyValue : Property
        {
            public PropertyValue(object o, Action<string, object, object> onAfterSuccesfulSet)
            {
                Value = o;
                OnAftersuccessfulSet = onAfterSuccesfulSet;
            }

            public Action<string, object, object> OnAftersuccessfulSet { get; }

            public object Value { get; set; }

            public override T GetProperty<T>() => (T)Value;
        }

        class CommandValue : Property
        {
            public CommandValue(Action onAction)
            {
                Command = new DelegateCommand(onAction);
            }
            ICommand Command { get; }

            /// <summary>
            /// The cast through object lets callers ask for ICommand or the concrete
            /// DelegateCommand type.
            /// </summary>
            public override T GetProperty<T>() => (T)(object)Command;
        }

        class CommandValue<TCommandArgs> : Property
        {
            public CommandValue(Action<TCommandArgs> onAction)
            {
                Command = new DelegateCommand<TCommandArgs>(onAction);
            }
            ICommand Command { get; }

            public override T GetProperty<T>() => (T)(object)Command;
        }

        #endregion
    }
}
