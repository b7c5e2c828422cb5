/*
 * Defines TinyIoC option enums that choose between registering, attempting resolution or failing
 * for duplicate registrations, failed named lookups and unregistered types.
 */
namespace TinyIoC
{
    public enum DuplicateImplementationActions
    {
        RegisterSingle,
        RegisterMultiple,
        Fail
    }

    public enum NamedResolutionFailureActions
    {
        AttemptUnnamedResolution,
        Fail
    }

    public enum UnregisteredResolutionActions
    {
        AttemptResolve,
        Fail,
        GenericsOnly
    }
}
