using System;
using System.Windows.Input;

namespace AudioEnhance.Helper
{
    /// <summary>
    /// 总是可执行的命令，执行时调用给定的动作
    /// </summary>
    public class AlwaysExecutableCommand : ICommand
    {
        private readonly Action _action;

        public AlwaysExecutableCommand(Action action)
        {
            _action = action;
        }

        // Always executable, so the state never changes.
        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            _action();
        }
    }
}
