using System;

namespace CALSARIO.Library.Persistence
{
    /// <summary>
    /// This is a helper attribute for indicating a variable which should NOT be persisted
    /// This is useful for variables which are calculated from other variables
    /// e.g. Full Name = First + Last
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true)]
    public sealed class DuplicateAttribute : Attribute
    {
    }
}
