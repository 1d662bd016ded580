using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Threading;
using MelnoNor.Trading.Chart;

namespace MelnoNor.Trading.ComponentModel
{
    /// <summary>The kinds of the platform's components.</summary>
    public enum TradingComponent { BidAskChart, BinaryOptionsSimple, DealingRateControlWin, MarketDepthGrid, Ticker, OrderTemplates }

    /// <summary>A component that runs work on its UI thread.</summary>
    public interface ISynchronizationProvider
    {
        ISynchronizeInvoke Invoker { get; }
        SynchronizationContext Synchronizer { get; }
        bool IsHandleCreated { get; }
    }

    public class EventArgs<T> : EventArgs
    {
        public EventArgs(T data) { Data = data; }

        public T Data { get; }
    }

    /// <summary>A property whose grid column is hidden; CanCustomize lets the user show it again.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class HiddenPropertyAttribute : Attribute
    {
        public HiddenPropertyAttribute(bool canCustomize = false) { CanCustomize = canCustomize; }

        public bool CanCustomize { get; }
    }

    /// <summary>The ids of a property's localized column header and tool tip (0 leaves either alone).</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class LocalizablePropertyAttribute : Attribute
    {
        public LocalizablePropertyAttribute(uint localizationId, uint toolTipId = 0)
        {
            LocalizationId = localizationId;
            ToolTipId = toolTipId;
        }

        public uint LocalizationId { get; }
        public uint ToolTipId { get; }
    }

    /// <summary>The id of a property's localized caption in the column chooser.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class CustomizationLocalizablePropertyAttribute : Attribute
    {
        public CustomizationLocalizablePropertyAttribute(uint localizationId) { LocalizationId = localizationId; }

        public uint LocalizationId { get; }

        public bool Valid { get { return LocalizationId != 0; } }
    }

    /// <summary>The saved layout of a grid's column.</summary>
    [Serializable]
    public class ColumnDataInfo
    {
    }

    public static class PropertyUtils
    {
        /// <summary>The name of the property that the expression reads, e.g. x => x.TradeDate gives "TradeDate".</summary>
        public static string GetPropertyName<T>(T instance, Expression<Func<T, object>> property)
        {
            Expression body = property.Body;
            if (body is UnaryExpression unary) { body = unary.Operand; }
            return ((MemberExpression)body).Member.Name;
        }
    }

    /// <summary>Instances to name members by.</summary>
    public static class DummyInstances
    {
        public static BarData BarData { get; } = new BarData();
    }

    public static class SynchronizationContextEx
    {
        /// <summary>Runs the callback on the context, without a state.</summary>
        public static void Post(this SynchronizationContext context, SendOrPostCallback callback)
        {
            context.Post(callback, null);
        }
    }
}

namespace MelnoNor.Trading.ComponentModel.AsyncOperations
{
    public static class AsyncHelper
    {
        /// <summary>An operation that posts back to the context of the calling thread.</summary>
        public static AsyncOperation CreateOperation() { return AsyncOperationManager.CreateOperation(null); }

        public static void Post(this AsyncOperation operation, Action action)
        {
            operation.Post(_ => action(), null);
        }
    }
}
