namespace MelnoNor.Trading.Components.WPF.OrderTemplates
{
    /// <summary>
    /// Defines type of calculation of quantity in TemplateOrder object
    /// </summary>
    public enum TemplateQuantityType
    {
        /// <summary>
        /// None means no quantity calculation is applied.
        /// </summary>
        None,
        /// <summary>
        /// Each allocate value names the account figure the quantity is derived from.
        /// </summary>
        AllocateOnMargin,
        AllocateOnEquity,
        AllocateOnBalance,
        AllocateOnEquityProportionally,
        AllocateMultiplesOfBaseQuantity,
        CopyQuantity
    }
}
