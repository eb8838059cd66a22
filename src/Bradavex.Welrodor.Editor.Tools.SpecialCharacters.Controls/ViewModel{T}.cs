/*
 * Base for view models that wrap one model value and raise PropertyChanged. Replacing Model calls
 * OnModelChanging, swaps the value, then calls OnModelChanged, the hook subclasses use to announce
 * their derived properties.
 */
using System;
using System.ComponentModel;

namespace Bradavex.Welrodor.Editor.Tools.SpecialCharacters
{
    public class ViewModel<T> : INotifyPropertyChanged
    {
        private T _model;

        protected ViewModel(T model)
        {
            _model = model;
        }

        public T Model
        {
            get { return _model; }
            protected set
            {
                OnModelChanging();
                _model = value;
                OnModelChanged();
            }
        }

        /// <summary>
        /// Throws by default, so Model can only be replaced in subclasses that override this.
        /// </summary>
        protected virtual void OnModelChanging()
        {
            throw new NotSupportedException();
        }

        protected virtual void OnModelChanged()
        {
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(params string[] propertyNames)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                // Raises one event per name, in the order given.
                foreach (var propertyName in propertyNames)
                    handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
