using System;
using System.Windows;

namespace NNViewModel
{
    /// <summary>
    /// View model of a window: Apply and Close both accept the dialog; a cancel is the window's
    /// own IsCancel button or its close box.
    /// </summary>
    public abstract class ElementViewModel : ViewModel
    {
        protected ElementViewModel()
        {
            ApplyCommand = new Command(ApplyExecute, parameter => IsDirty);
            CloseCommand = new Command(CloseExecute, CloseCanExecute);
        }

        public Window Win { get; private set; }

        public void Add<T>(T window) where T : Window
        {
            Win = window;
            window.Loaded += Loaded;
        }

        protected abstract void Loaded(object sender, RoutedEventArgs e);

        public bool IsDirty
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public Command ApplyCommand { get; }

        protected virtual void ApplyExecute(object parameter) => Win.DialogResult = true;

        public Command CloseCommand { get; }

        protected virtual bool CloseCanExecute(object parameter) => true;

        public virtual void CloseExecute(object parameter) => Win.DialogResult = true;

        protected override void OnIdle(object sender, EventArgs e)
        {
            ApplyCommand.RaiseCanExecute();
            CloseCommand.RaiseCanExecute();
        }
    }
}
