/*
 * A validation rule that passes any value whose ToString has a non-whitespace character: "  "
 * fails and 0 passes.
 */
namespace Mobility.Validations
{
    public class IsNotNullOrEmptyRule<T> : IValidationRule<T>
    {
        public string ValidationMessage { get; set; }

        public bool Check(T value)
        {
            return value != null && !string.IsNullOrWhiteSpace(value.ToString());
        }
    }
}
