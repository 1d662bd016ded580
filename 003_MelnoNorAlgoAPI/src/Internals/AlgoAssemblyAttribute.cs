using System;
using System.Linq;

namespace MelnoNor.Algo.API.Internals
{
    /// <summary>
    /// specifies that the assembly is an algo-script assembly from our
    /// own trading system.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, Inherited = false, AllowMultiple = false)]
    public sealed class AlgoAssemblyAttribute : Attribute
    {
        /// <summary>
        /// The minimum name with which an assembly must be specified.
        /// </summary>
        /// <param name="assemblyName">specifies the name of the assembly</param>
        public AlgoAssemblyAttribute(string assemblyName)
        {
            // The name is kept exactly as given, with no check that it matches the real assembly
            // name.
            AssemblyName = assemblyName;
        }

        /// <summary>
        /// Gets the assembly name (i.e. the .Net assembly name).
        /// </summary>
        public string AssemblyName
        {
            // Private setter: the name is fixed once the attribute is constructed.
            get;
            private set;
        }

        /// <summary>
        /// Gets/Sets a Guid string representing this assembly.
        /// 
        /// The unique id enables the Algo provider service to control when the indicator
        /// or other class is reloaded.
        /// 
        /// You must change the unique-id value if you want the execution engine to reload
        /// the algo as soon as the indicator has been rebuilt (i.e. the dll has been changed).
        /// 
        /// When the unique-Id is set to null (default) the indicator will be reloaded once the
        /// engine has been closed and opened again.
        /// </summary>
        public string UniqueId { get; set; }
    }
}
