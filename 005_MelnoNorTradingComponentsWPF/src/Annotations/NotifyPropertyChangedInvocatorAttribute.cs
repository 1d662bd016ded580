using System;

namespace MelnoNor.Trading.Components.WPF.Annotations
{
    /// <summary>
    /// Indicates that the marked method is the method that calls the INotifyPropertyChanged.PropertyChanged event,
    /// and the field identified with some name can be inferred from the method name
    /// (e.g. field= "UserName" for the method "OnUserNameChanged"), or passed as parameter whose name is provided.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public sealed class NotifyPropertyChangedInvocatorAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NotifyPropertyChangedInvocatorAttribute"/> class.
        /// </summary>
        public NotifyPropertyChangedInvocatorAttribute()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NotifyPropertyChangedInvocatorAttribute"/> class.
        /// </summary>
        /// <param name="parameterName">Name of the parameter.</param>
        public NotifyPropertyChangedInvocatorAttribute(string parameterName)
        {
            // parameterName names the parameter that carries the property name.
            // TickerSymbol.OnPropertyChanged uses the parameterless form.
            this.ParameterName = parameterName;
        }

        /// <summary>
        /// Gets the name of the parameter.
        /// </summary>
        /// <value>The name of the parameter.</value>
        public string ParameterName
        {
            // Null when the parameterless constructor was used. The attribute marks methods only,
            // once each, and is inherited by overrides.
            get; private set;
        }
    }
}
