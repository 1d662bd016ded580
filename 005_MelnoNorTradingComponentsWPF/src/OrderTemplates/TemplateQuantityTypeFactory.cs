namespace MelnoNor.Trading.Components.WPF.OrderTemplates
{
}
