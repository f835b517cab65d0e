/*
 * Checks text typed into a WPF binding against a whole-number range and reports each outcome
 * twice: as the returned ValidationResult and through the static OnValidate event, whose
 * ValidEventArgs carry IsError. Every path through Validate raises OnValidate exactly once before
 * returning. A null value or null text counts as valid. Empty text fails with a message chosen by
 * IsComboBox. Any non-empty combo-box text passes. Other text must parse as UInt32 in the range 1
 * to Maximum−1.
 */
using System;
using System.Windows.Controls;
using System.Globalization;
using System.Text.RegularExpressions;
namespace Calculator.View
{
    /// <summary>
    /// Класс для кастомного обработчика валидации. правило валидации применялось по изменению каждого нажатия клавиши, сейчас проходится по LostFocus
    /// </summary>
    public class MyValidationRule : ValidationRule
    {
        //максимальное значение
        public UInt32 Maximum { get; set; }
        /// <summary>
        /// When true, any non-empty text is accepted without parsing.
        /// </summary>
        public Boolean IsComboBox { get; set; }
        public Int32 Index { get; set; }
        //для процедуры обработки ошибки; нет обработки ошибки - это УГ. 
        public static event ErrorDelegate OnValidate;
        /// <summary>
        /// The empty handler makes OnValidate non-null, so Validate can raise it without a null
        /// check.
        /// </summary>
        static MyValidationRule()
        {
            OnValidate += new ErrorDelegate(GagOnValidateFail);
        }
        private static void GagOnValidateFail(object sender, ValidEventArgs e) { }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if (value == null)
            {
                OnValidate(this, new ValidEventArgs() { });
                return new ValidationResult(true, null);
            }
            String input = value.ToString();
            String ErrNotFromList = "Пожалуйста, выбирите из списка!";
            String ErrEmpty = "Пожалуйста, введите значение.";
            String ErrNotPositiveInteger = "Пожалуйста, введите целочисленное и положительное значение!";
            String ErrOutOfRange = String.Format("Значение должно быть больше 0 и меньше {0}", Maximum);

            if (input == null)
            {
                OnValidate(this, new ValidEventArgs() { });
                return new ValidationResult(true, null);
            }
            if (input == "")
            {
                ValidationResult result = IsComboBox ? new ValidationResult(false, ErrNotFromList) : new ValidationResult(false, ErrEmpty);
                OnValidate(this, new ValidEventArgs(true));
                return result;
            }

            UInt32 number;
            Boolean isOk = UInt32.TryParse(input, out number);
            if (!IsComboBox)
            {
                if (!isOk)
                {
                    // Parsing failed, so this tells an out-of-range integer from non-numeric text:
                    // with Maximum 100, "-5" and "99999999999" match and get ErrOutOfRange, while
                    // "abc" or "1.5" gets ErrNotPositiveInteger.
                    Regex regex = new Regex(@"^(-?\d+)$");
                    ValidationResult result = regex.IsMatch(input) ? new ValidationResult(false, ErrOutOfRange) : new ValidationResult(false, ErrNotPositiveInteger);
                    OnValidate(this, new ValidEventArgs(true));
                    return result;
                }
                //min значение - 1
                if (number < 1 || number >= Maximum)
                {
                    OnValidate(this, new ValidEventArgs(true));
                    return new ValidationResult(false, ErrOutOfRange);
                }
            }
            // Reached by combo boxes with any non-empty text, or by a number from 1 to Maximum−1,
            // e.g. 1 to 99 for Maximum 100.
            OnValidate(this, new ValidEventArgs());
            return new ValidationResult(true, null);
        }
    }
    //на выходе - есть ошибка или нет
    public class ValidEventArgs : EventArgs
    {
        public Boolean IsError { get; set; }
        public ValidEventArgs() { IsError = false; }
        public ValidEventArgs(Boolean HasError) { IsError = HasError; }
    }
}
