using System.Reflection;

namespace OBROTRA.ExceptionHandling
{
    /// <summary>
    /// Settings read by ExceptionManager while it publishes an error.
    /// </summary>
    public static class ExceptionSettings
    {
        /// <summary>
        /// Assembly whose title captions the error window; when null, the entry assembly is used.
        /// </summary>
        public static Assembly ParentAssembly { get; set; }
    }
}
