// Stands in for Xamarin.Essentials' FeatureNotSupportedException and PermissionException, which callers
// catch around the pickers; the stand-in's pickers never throw them.
using System;

namespace Xamarin.Essentials
{
    public class FeatureNotSupportedException : NotSupportedException
    {
    }

    public class PermissionException : UnauthorizedAccessException
    {
    }
}
