/*
 * Adapts plain delegates to ICommand, whose execute and can-execute calls pass three object
 * arguments. Each variant casts and forwards only as many leading arguments as it has type
 * parameters and ignores the rest. Without a can-execute delegate a command is always allowed.
 */
namespace Utils.UI
{
    using System;

    public class RelayCommand : ICommand
    {
        /// <summary>
        /// Required: ExecuteCommand invokes it without a check, so it must be non-null.
        /// </summary>
        private Action _execute;
        /// <summary>
        /// Optional; left null by the one-argument constructor.
        /// </summary>
        private Func<bool> _canExecute;

        public RelayCommand(Action execute)
        {
            this._execute = execute;
        }

        public RelayCommand(Action execute, Func<bool> canexecute)
        {
            this._execute = execute;
            this._canExecute = canexecute;
        }

        public void ExecuteCommand(object arg1, object arg2, object arg3)
        {
            this._execute();
        }

        public bool CanExecuteCommand(object arg1, object arg2, object arg3)
        {
            return this._canExecute == null ? true : this._canExecute();
        }
    }

    public class RelayCommand<T> : ICommand
    {
        private Action<T> _execute;
        private Func<T,bool> _canExecute;

        public RelayCommand(Action<T> execute)
        {
            this._execute = execute;
        }

        public RelayCommand(Action<T> execute, Func<T,bool> canExecute)
        {
            this._execute = execute;
            this._canExecute = canExecute;
        }

        public void ExecuteCommand(object arg1, object arg2, object arg3)
        {
            // The cast throws InvalidCastException when arg1 is not a T, and unboxing null throws
            // when T is a value type.
            this._execute((T)arg1);
        }

        public bool CanExecuteCommand(object arg1, object arg2, object arg3)
        {
            // The predicate sees the same cast argument that ExecuteCommand would pass.
            return this._canExecute == null ? true : this._canExecute((T)arg1);
        }
    }

    public class RelayCommand<T, U> : ICommand
    {
        private Action<T, U> _execute;
        private Func<T, U, bool> _canExecute;

        public RelayCommand(Action<T, U> execute)
        {
            this._execute = execute;
        }

        public RelayCommand(Action<T, U> execute, Func<T, U, bool> canExecute)
        {
            this._execute = execute;
            this._canExecute = canExecute;
        }

        public void ExecuteCommand(object arg1, object arg2, object arg3)
        {
            // Only arg1 and arg2 are used; arg3 is ignored.
            this._execute((T)arg1, (U)arg2);
        }

        public bool CanExecuteCommand(object arg1, object arg2, object arg3)
        {
            // Uses the same casts as ExecuteCommand, so a mismatched argument throws here too.
            return this._canExecute == null ? true : this._canExecute((T)arg1, (U)arg2);
        }
    }

    public class RelayCommand<T, U, V> : ICommand
    {
        private Action<T, U, V> _execute;
        private Func<T, U, V, bool> _canExecute;

        public RelayCommand(Action<T, U, V> execute)
        {
            this._execute = execute;
        }

        public RelayCommand(Action<T, U, V> execute, Func<T, U, V, bool> canExecute)
        {
            this._execute = execute;
            this._canExecute = canExecute;
        }

        public void ExecuteCommand(object arg1, object arg2, object arg3)
        {
            // All three arguments are consumed, in order, as T, U and V.
            this._execute((T)arg1, (U)arg2, (V)arg3);
        }

        public bool CanExecuteCommand(object arg1, object arg2, object arg3)
        {
            return this._canExecute == null ? true : this._canExecute((T)arg1, (U)arg2, (V)arg3);
        }
    }
}
