// Working replacement for Altium.Controls.Wpf, Altium's unpublished MVVM library: only the members that the view models call.
using System;
using System.ComponentModel;
using System.Windows.Input;

namespace Altium.Controls.Wpf;

public abstract class NotifyPropertyChangedBase : INotifyPropertyChanged
{
    public event PropertyChangedEventHandler PropertyChanged;

    protected void RaisePropertyChanged(string propertyName) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
}

public class RelayCommand<T> : ICommand
{
    private readonly Action<T> execute;

    public RelayCommand(Action<T> execute)
    {
        this.execute = execute;
    }

    public event EventHandler CanExecuteChanged { add { } remove { } }

    public bool CanExecute(object parameter) => true;

    public void Execute(object parameter) => execute((T)parameter);
}

public class SimpleCommand : RelayCommand<object>
{
    public SimpleCommand(Action execute) : base(_ => execute())
    {
    }
}
