/*
 * Wraps one bound form field with its Value, rule list, messages and validity, and each setter
 * raises a change notification so the view refreshes. Setting Value does not validate it; callers
 * run Validate when they want a check.
 */
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace Mobility.Validations
{
    /// <summary>
    /// A form value with its rules; Validate fills Errors with the messages of the rules it breaks.
    /// </summary>
    public class ValidatableObject<T> : BindableObject, IValidity
    {
        private List<string> _errors = new List<string>();
        private T _value;
        /// <summary>
        /// Starts true so a field shows no error before its first Validate.
        /// </summary>
        private bool _isValid = true;

        public List<IValidationRule<T>> Validations { get; } = new List<IValidationRule<T>>();

        public List<string> Errors
        {
            get => _errors;
            set
            {
                _errors = value;
                OnPropertyChanged();
            }
        }

        public T Value
        {
            get => _value;
            set
            {
                _value = value;
                OnPropertyChanged();
            }
        }

        public bool IsValid
        {
            get => _isValid;
            set
            {
                _isValid = value;
                OnPropertyChanged();
            }
        }

        public bool Validate()
        {
            // Assigning a new list, rather than editing the old one, is what raises the Errors
            // change; rules run in list order, so the messages come out in that order.
            Errors = Validations.Where(v => !v.Check(Value)).Select(v => v.ValidationMessage).ToList();
            // Set after Errors, so anything reacting to IsValid already sees the new messages.
            IsValid = !Errors.Any();
            return IsValid;
        }
    }
}
