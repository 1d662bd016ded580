/*
 * Generic contract whose parameterless Create call returns a TOutput.
 */
namespace MelnoNor.Trading.Components.WPF.OrderTemplates
{
    public interface IFactory<TOutput>
    {
        #region Methods

        TOutput Create();

        #endregion
    }
}
