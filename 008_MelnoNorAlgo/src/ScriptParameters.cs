using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Trading.Chart.Indicators;
using MelnoNor.Trading.Indicators;

namespace MelnoNor.Algo
{
    /// <summary>
    /// The scripts of the indicator library and their [InputParameter] and [OutputParameter] properties.
    /// </summary>
    public static class ScriptParameters
    {
        /// <summary>The enabled indicators of the library that IndicatorFinder locates.</summary>
        public static IList<Type> Indicators()
        {
            return Scripts(typeof(AlgoIndicator)).Where(t => t.GetCustomAttribute<IndicatorAttribute>() != null).ToList();
        }

        /// <summary>The concrete strategies of the library.</summary>
        public static IList<Type> Strategies()
        {
            return Scripts(typeof(AlgoStrategy)).ToList();
        }

        private static IEnumerable<Type> Scripts(Type kind)
        {
            return IndicatorFinder.Type.Assembly.GetTypes()
                .Where(t => kind.IsAssignableFrom(t) && t.IsPublic && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null)
                .OrderBy(t => t.Name);
        }

        public static IList<PropertyInfo> Inputs(Type type)
        {
            return type.GetProperties().Where(p => p.CanWrite && p.GetCustomAttribute<InputParameterAttribute>() != null).ToList();
        }

        public static IList<PropertyInfo> Outputs(Type type)
        {
            return type.GetProperties().Where(p => p.GetCustomAttribute<OutputParameterAttribute>() != null).ToList();
        }

        /// <summary>Sets each input that names a default value to that value.</summary>
        public static void SetDefaults(object script)
        {
            foreach (var p in Inputs(script.GetType()))
            {
                var value = p.GetCustomAttribute<InputParameterAttribute>().DefaultValue;
                if (value != null) { p.SetValue(script, Convert(value, p.PropertyType)); }
            }
        }

        /// <summary>A value (or its text) as the given property type; enums by name or number.</summary>
        public static object Convert(object value, Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            var text = value as string;
            if (type.IsEnum) { return text != null ? Enum.Parse(type, text, true) : Enum.ToObject(type, value); }
            return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        /// <summary>Gives each output an empty series and the script the series and services the host provides.</summary>
        public static void Prepare(AlgoScript script, IChartDataSeries series, IIndicators indicators)
        {
            foreach (var p in Outputs(script.GetType()).Where(p => p.CanWrite))
            {
                p.SetValue(script, IndicatorDataHelper.CreateIndicatorDataSeries(p.Name));
            }
            script.MainSeries = series;
            script.Indicators = indicators;
            script.IndicatatorDataFactory = new DataFactory();
            script.TimeFrame = new TimeFrame();
            script.IsBacktesting = false;
        }
    }
}
