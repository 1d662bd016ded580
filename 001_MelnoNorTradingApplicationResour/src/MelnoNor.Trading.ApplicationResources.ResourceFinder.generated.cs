using System;
using System.Linq.Expressions;
using System.Reflection;

namespace MelnoNor.Trading.ApplicationResources {
    public class ResourceFinder
    {
        /// <summary>
		/// The default resource file name (containing all the resource strings in a compiled form readable by .Net runtime).
		/// </summary>
		public const String DefaultResourceFileName = "MelnoNor.Trading.Resources.resources.dll";
        /// <summary>
        /// The type is fixed when the class is first used, so Type and Assembly always refer to
        /// ResourceFinder's own assembly, not to the assembly that calls them.
        /// </summary>
        private static Type type = typeof(ResourceFinder);
        /// <summary>
        /// The type of the class <see cref="ResourceFinder"/>.
        /// </summary>
        static public Type Type
        {
            get { return type; }
        }

        /// <summary>
        /// The assembly containing the class <see cref="ResourceFinder"/>.
        /// </summary>
        static public System.Reflection.Assembly Assembly
        {
            // Each call asks the runtime for the assembly again rather than holding a copy.
            get { return Type.Assembly; }
        }
    }
}
