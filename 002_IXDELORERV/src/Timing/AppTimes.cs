using System;
using Abp.Dependency;

namespace IXDELOR.ERV.Timing
{
    /// <summary>
    /// Singleton; StartupTime is set once in ERVCoreModule.PostInitialize.
    /// </summary>
    public class AppTimes : ISingletonDependency
    {
        /// <summary>
        /// Startup time of the application.
        /// </summary>
        public DateTime StartupTime { get; set; }
    }
}
