/*
 * Validates text typed into bound TextBox and ComboBox controls during WPF binding, and reports
 * every outcome through one static event shared by all rule instances. Each Validate call returns
 * a ValidationResult and also invokes the shared handler with a ValidEventArgs whose IsError marks
 * a failure, so a listener can follow error state across all fields. The static constructor
 * subscribes an empty method, so the delegate already has a target before any real subscriber
 * joins.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using System.Text.RegularExpressions;

namespace Calculator.View
{
    public class ValidEventArgs :EventArgs
    {
        /// <summary>
        /// True when the validation that raised the event failed; the parameterless constructor
        /// reports success.
        /// </summary>
        public bool IsError { get; set; }
        public ValidEventArgs()
        {
            IsError = false;
        }
        public ValidEventArgs(Boolean HasError)
        {
            IsError = HasError;
        }
    }
    /// <summary>
    /// Правило для управления Validation для TexBox и комбобоксов(boolean-флаг)
    /// </summary>
    public class MyValidationRule : ValidationRule
    {
        /// <summary>
        /// Exclusive upper bound for TextBox values; left at 0, every parsed number fails the range
        /// check below.
        /// </summary>
        public uint Maximum { get; set; }

        /// <summary>
        /// When true, only emptiness is checked, and any non-empty text passes.
        /// </summary>
        public bool IsComboBox { get; set; }

        public int Index { get; set; }

        #region static

        /// <summary>
        /// Holds the combined subscribers of OnValidate for every rule instance; the custom
        /// accessors write straight into this field.
        /// </summary>
        static ErrorDelegate handler;

        public static event ErrorDelegate OnValidate
        {
            add { handler = (ErrorDelegate)System.Delegate.Combine(handler, value); }
            remove { handler = (ErrorDelegate)System.Delegate.Remove(handler, value); }
        }

        static MyValidationRule()
        {
            // Makes handler non-null before any subscriber joins, so Validate can invoke it
            // without a null check.
            OnValidate += new ErrorDelegate(GagOnValidateFail);
        }

        static void GagOnValidateFail(object sender, ValidEventArgs e)
        {

        }



        #endregion


        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {

            // A null value counts as valid and is reported to listeners as a success.
            if (value == null)
            {
                handler(this, new ValidEventArgs());
                return new ValidationResult(true, null);
            }
            string input = value.ToString();
            string ErrNotFromList = "Пожалуйста, выбирите из списка!";
            string ErrEmpty = "Пожалуйста, введите значение.";
            string ErrNotPositiveInteger = "Пожалуйста, введите целочисленное и положительное значение!";
            string ErrOutOfRange = String.Format("Значение должно быть больше 0 и меньше {0}", Maximum);
            if (input == null)
            {
                handler(this, new ValidEventArgs());
                return new ValidationResult(true, null);

            }
            // An empty entry is an error for both kinds of control; only the message differs,
            // telling combo users to pick from the list.
            if (input == "")
            {
                ValidationResult result = IsComboBox ? new ValidationResult(false, ErrNotFromList) : new ValidationResult(false, ErrEmpty);
                handler(this, new ValidEventArgs(true));
                return result;
            }

            UInt32 number;
            // TryParse fails for negative numbers, non-digit text and values above
            // UInt32.MaxValue.
            bool isOk = UInt32.TryParse(input, out number);
            if (!IsComboBox)
            {
                if (!isOk)
                {
                    // Splits parse failures by shape: "-5" or "5000000000" look like integers and
                    // get the range message, while "abc" or "1.5" get the positive-integer
                    // message.
                    Regex risNumber = new Regex(@"^(-?\d+)$");
                    ValidationResult result = risNumber.IsMatch(input) ? new ValidationResult(false, ErrOutOfRange) : new ValidationResult(false, ErrNotPositiveInteger);
                    handler(this, new ValidEventArgs(true));
                    return result;
                }
                else
                {
                    // Because number is unsigned, the lower test only catches 0; with Maximum 100,
                    // the accepted range is 1 through 99.
                    if (number <= 0 || number >= Maximum)
                    {
                        handler(this, new ValidEventArgs(true));
                        return new ValidationResult(false, ErrOutOfRange);
                    }
                }
            }

            handler(this, new ValidEventArgs());
            return new ValidationResult(true, null);



        }
    }
}
