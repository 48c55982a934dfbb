/*
 * Base for view models: property values live in one dictionary keyed by the calling property's
 * name, and SetValue raises PropertyChanged only when the value changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Interop;

namespace NNViewModel
{
    /// <summary>
    /// Base of every view model and item: property values are kept by property name, and a
    /// changed value raises PropertyChanged through PropertyHasChanged.
    /// </summary>
    public abstract class ViewModel : INotifyPropertyChanged
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public event PropertyChangedEventHandler PropertyChanged;

        protected ViewModel()
        {
            // Subscribes to the dispatcher's idle event, so OnIdle runs each time the UI thread
            // goes idle.
            ComponentDispatcher.ThreadIdle += OnIdle;
        }

        protected abstract void OnIdle(object sender, EventArgs e);

        /// <summary>
        /// An unset property returns default(T): null, false or zero.
        /// </summary>
        protected T GetValue<T>([CallerMemberName] string propertyName = "")
            => _values.TryGetValue(propertyName, out var value) ? (T)value : default(T);

        protected void SetValue<T>(T value, [CallerMemberName] string propertyName = "")
        {
            // An equal value, compared with Equals, raises nothing.
            if (Equals(GetValue<T>(propertyName), value))
                return;

            _values[propertyName] = value;
            PropertyHasChanged(propertyName);
        }

        protected virtual bool PropertyHasChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            return true;
        }
    }
}
