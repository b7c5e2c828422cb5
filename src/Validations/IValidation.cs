/*
 * Declares a generic rule that checks a value and carries its message, plus a settable validity
 * flag.
 */
namespace Mobility.Validations
{
    public interface IValidationRule<T>
    {        
        string ValidationMessage { get; set; }
        bool Check(T value);        
    }

    public interface IValidity
    {
        bool IsValid { get; set; }
    }
}
