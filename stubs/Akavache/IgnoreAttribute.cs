// Stands in for Akavache.Sqlite3.Internal's [Ignore]: marks a property to leave out of a table mapping.
// The JSON file cache here stores whole objects, so the marker changes nothing.
using System;

namespace Akavache.Sqlite3.Internal
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class IgnoreAttribute : Attribute
    {
    }
}
