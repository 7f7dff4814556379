namespace Utils.UI
{
    /// <summary>
    /// An action a control runs through BindingManager.BindCommand.
    /// </summary>
    public interface ICommand
    {
        void ExecuteCommand(object arg1, object arg2, object arg3);

        bool CanExecuteCommand(object arg1, object arg2, object arg3);
    }
}
