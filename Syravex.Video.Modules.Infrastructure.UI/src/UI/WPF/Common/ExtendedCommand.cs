using System;
using System.Windows.Input;

namespace Infrastructure.UI.WPF.Common
{
    /// <summary>
    /// A WPF command that runs a delegate and can be switched on and off through
    /// <see cref="CanExecuteCommand"/>; controls bound to it follow the switch.
    /// </summary>
    /// <typeparam name="T">the type of the command parameter</typeparam>
    public class ExtendedCommand<T> : ICommand
    {
        private readonly Action<T> m_Execute;
        private bool m_CanExecuteCommand;

        /// <summary>
        /// Creates the command.
        /// </summary>
        /// <param name="execute">the action run with the command parameter</param>
        /// <param name="canExecute">whether the command starts enabled</param>
        public ExtendedCommand(Action<T> execute, bool canExecute)
        {
            if (execute == null)
                throw new ArgumentNullException("execute");
            m_Execute = execute;
            m_CanExecuteCommand = canExecute;
        }

        /// <summary>
        /// Creates the command with the name a view shows for it.
        /// </summary>
        /// <param name="execute">the action run with the command parameter</param>
        /// <param name="canExecute">whether the command starts enabled</param>
        /// <param name="name">the command's display name</param>
        public ExtendedCommand(Action<T> execute, bool canExecute, string name)
            : this(execute, canExecute)
        {
            Name = name;
        }

        /// <summary>
        /// The command's display name (for a button's tool tip), null when none was given.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Whether the command can run; changing it raises <see cref="CanExecuteChanged"/>.
        /// </summary>
        public bool CanExecuteCommand
        {
            get { return m_CanExecuteCommand; }
            set
            {
                if (m_CanExecuteCommand == value)
                    return;
                m_CanExecuteCommand = value;
                EventHandler handler = CanExecuteChanged;
                if (handler != null)
                    handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Raised when <see cref="CanExecuteCommand"/> changes.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Returns <see cref="CanExecuteCommand"/>.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            return m_CanExecuteCommand;
        }

        /// <summary>
        /// Runs the action with the parameter (the type's default when none is given) if the
        /// command is enabled.
        /// </summary>
        public void Execute(object parameter)
        {
            if (!m_CanExecuteCommand)
                return;
            m_Execute(parameter is T ? (T)parameter : default(T));
        }
    }
}
