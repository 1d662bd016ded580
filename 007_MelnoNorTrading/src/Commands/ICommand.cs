namespace MelnoNor.Trading.Commands
{
    /// <summary>A command the host hands to a component, e.g. to place an order.</summary>
    public interface ICommand
    {
        bool CanExecute(object parameter);
        void Execute(object parameter);
    }
}
