/*
 * Puts the WPF order-template view inside a WinForms control through an ElementHost, with the
 * given view model as its DataContext. LoadTemplate replaces the view model's rows with a saved
 * template's rows, then restores its configure panel from the same saved template.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using MelnoNor.Trading.ComponentModel;
using MelnoNor.Trading.Components.Common;

namespace MelnoNor.Trading.Components.WPF.OrderTemplates
{
    /// <summary>WinForms host of the order templates: the WPF view over its view model.</summary>
    public class OrderTemplateControlWin : TradingUserControl
    {
        private readonly ElementHost host = new ElementHost { Dock = DockStyle.Fill };

        public OrderTemplateControlWin(IOrderTemplateViewModel templateViewModel)
        {
            if (templateViewModel == null) throw new ArgumentNullException("templateViewModel");
            TemplateViewModel = templateViewModel;
            // Rows and configure settings are reached through this same view model, so anything
            // LoadTemplate changes shows in the view.
            host.Child = new OrderTemplateView { DataContext = templateViewModel };
            Controls.Add(host);
            // Index 0 is the front of the z-order and is docked last, so the fill-docked host
            // takes whatever space the base control's other docked children leave.
            Controls.SetChildIndex(host, 0);
        }

        public IOrderTemplateViewModel TemplateViewModel { get; private set; }

        public override TradingComponent ComponentType
        {
            get { return TradingComponent.OrderTemplates; }
        }

        /// <summary>Restores the rows and the configure panel of a saved template.</summary>
        public void LoadTemplate(OrderTemplatesDataTemplate template)
        {
            // Clearing first makes a load replace the rows instead of appending to them.
            TemplateViewModel.OrderTemplateList.OrderTemplateItems.Clear();
            // A template saved without rows loads as an empty list.
            foreach (var item in template.ItemsInfo ?? new OrderTemplateItemSerializationInfo[0])
            {
                TemplateViewModel.OrderTemplateList.AddSerialziedOrderTemplateItem(item);
            }
            // A null configure info is allowed, because the configure view model returns without
            // changes on null.
            TemplateViewModel.ConfigureViewModel.LoadSerializedConfigureView(template.ConfigureOrderInfo);
        }
    }
}
