/*
 * Connects the generic data template manager to the order template window. When a template is
 * saved, the window's current state is copied into an OrderTemplatesDataTemplate: each row's order
 * becomes an item record, and the configuration panel becomes one record. New templates are always
 * created as OrderTemplatesDataTemplate of type OrderTemplates.
 */
using System;
using System.Linq;
using MelnoNor.Trading.Components.Common;
using MelnoNor.Trading.Components.Templates;
using MelnoNor.Trading.Templates;
using MelnoNor.Trading.Components.WPF.OrderTemplates.Services;

namespace MelnoNor.Trading.Components.WPF.OrderTemplates
{
    public class OrderTemplatesDataTemplatesController : DataTemplatesController
    {
        public OrderTemplatesDataTemplatesController(DataTemplatesManager manager, TradingUserControl control) : base(manager, control)
        {
        }
        private OrderTemplateControlWin TemplatesWindow
        {
            get
            {
                // The cast throws InvalidCastException if the controller was built with a control
                // of any other type.
                return (OrderTemplateControlWin)Control;
            }
        }
        protected override DataTemplate CreateDataTemplateInfo(string templateName)
        {
            return new OrderTemplatesDataTemplate(DataTemplateType.OrderTemplates, templateName);
        }
        protected override DataTemplate GetCurrentDataTemplateInfo(DataTemplate templateInfo)
        {
            if (templateInfo == null) throw new ArgumentNullException("templateInfo");
            // Relies on the base returning an OrderTemplatesDataTemplate; any other type makes the
            // cast throw.
            var orderTemplatesInfo = (OrderTemplatesDataTemplate)base.GetCurrentDataTemplateInfo(templateInfo);
            orderTemplatesInfo.ItemsInfo = GetItemsInfo();
            orderTemplatesInfo.ConfigureOrderInfo = GetConfigureOrderInfo();
            return orderTemplatesInfo;
        }
        private ConfigureOrderSerializationInfo GetConfigureOrderInfo()
        {
            var viewModel = TemplatesWindow.TemplateViewModel.ConfigureViewModel;
            return new ConfigureOrderSerializationInfo
            {
                AccountId = (viewModel.SelectedAccount != null)?viewModel.SelectedAccount.AccountId:-1,
                Quantity = viewModel.SelectedQuantity,
                OrderType = viewModel.SelectedOrderType,
                Symbol = (viewModel.SelectedSymbol != null)?viewModel.SelectedSymbol.ItemCode:String.Empty,
                QuantityType = viewModel.SelectedQuantityType,
                IsSymbolSelected = viewModel.IsSymbolSelected,
                IsAccountSelected = viewModel.IsAccountSelected,
                IsOrderTypeSelected = viewModel.IsOrderTypeSelected,
                IsQuantitySelected = viewModel.IsQuantitySelected
            };
        }
        private OrderTemplateItemSerializationInfo[] GetItemsInfo()
        {
            // Every row must have an account and a symbol, because both are dereferenced without
            // checks. The AccountId and ItemCode stored here are what
            // AddSerialziedOrderTemplateItem later matches to restore a row.
            return TemplatesWindow.TemplateViewModel.OrderTemplateList.OrderTemplateItems.Select(x => new OrderTemplateItemSerializationInfo
            {
                AccountId = x.TemplateOrder.Account.AccountId,
                Symbol = x.TemplateOrder.Symbol.ItemCode,
                OrderType = x.TemplateOrder.OrderType,
                OrderSide = x.TemplateOrder.OrderSide,
                OrderPrice = x.TemplateOrder.OrderPrice,
                BaseQuantity = x.TemplateOrder.BaseQuantity,
                IsSelected = x.IsOrderSelected
            }).ToArray();
        }
    }
}
