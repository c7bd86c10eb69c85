// Stand-in for Prism (Prism.Mvvm, Prism.Commands, Prism.Ioc), which no registry serves here.
// Small real implementations of what the code uses: BindableBase.SetProperty raising
// PropertyChanged, and DelegateCommand running its action.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace Prism.Mvvm
{
    public abstract class BindableBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value))
                return false;
            storage = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            return true;
        }
    }
}

namespace Prism.Commands
{
    public class DelegateCommand : ICommand
    {
        private readonly Action execute;

        public DelegateCommand(Action execute)
        {
            this.execute = execute ?? throw new ArgumentNullException(nameof(execute));
        }

        // The command can always run, so this never fires.
        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter) => true;

        public void Execute(object parameter) => execute();
    }
}

namespace Prism.Ioc
{
    // Only so that the namespace exists: Jingjian/InputBox.cs imports it and uses nothing from it.
    internal static class NamespaceMarker
    {
    }
}
