/*
 * Declares an internal marker attribute with no logic of its own, which the generated REST client
 * classes in this program are tagged with. Its usage list admits classes, structs, interfaces,
 * enums, delegates, constructors, methods, properties, fields and events.
 */
namespace BabySleepTrackerRefitInternalGenerated
{
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    [global::System.AttributeUsage(global::System.AttributeTargets.Class | global::System.AttributeTargets.Constructor | global::System.AttributeTargets.Delegate | global::System.AttributeTargets.Enum | global::System.AttributeTargets.Event | global::System.AttributeTargets.Field | global::System.AttributeTargets.Interface | global::System.AttributeTargets.Method | global::System.AttributeTargets.Property | global::System.AttributeTargets.Struct)]
    internal sealed class PreserveAttribute : global::System.Attribute
    {
        /// <summary>
        /// These are public fields rather than properties, and they can still be set as named
        /// arguments wherever the attribute is applied.
        /// </summary>
        public bool AllMembers;
        public bool Conditional;
    }
}
