/*
 * Defines the marker attribute placed on the proxy classes and their container. It has no behavior
 * of its own, only two flags for whatever tool reads it.
 */
namespace BabySleepTracker.RestRefitInternalGenerated
{
    using System;

    /// <summary>
    /// Indicates code that should be preserved from trimming or optimization.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    [global::System.AttributeUsage(
        global::System.AttributeTargets.Class |
        global::System.AttributeTargets.Constructor |
        global::System.AttributeTargets.Delegate |
        global::System.AttributeTargets.Enum |
        global::System.AttributeTargets.Event |
        global::System.AttributeTargets.Field |
        global::System.AttributeTargets.Interface |
        global::System.AttributeTargets.Method |
        global::System.AttributeTargets.Property |
        global::System.AttributeTargets.Struct)]
    internal sealed class PreserveAttribute : global::System.Attribute
    {
        /// <summary>
        /// None of the Preserve uses on the proxies sets this, so it stays false there.
        /// </summary>
        public bool AllMembers;

        /// <summary>
        /// Likewise left false by every use on the proxy classes.
        /// </summary>
        public bool Conditional;
    }
}
