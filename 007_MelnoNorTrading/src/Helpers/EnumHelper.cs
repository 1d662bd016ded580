using System;
using System.Collections.Generic;
using System.Linq;

namespace MelnoNor.Trading.Helpers
{
    public static class EnumHelper
    {
        /// <summary>The enum's values, each once (names that alias a value don't repeat it).</summary>
        public static IEnumerable<T> GetValues<T>()
        {
            return Enum.GetValues(typeof(T)).Cast<T>().Distinct();
        }
    }
}
