/*
 * Rejects a bound value whose text fails DecFilterVM.isValidFormula, returning an error that joins
 * the IncorrectFormula message, " - " and the offending text; a null value always passes as valid.
 */
using System.Windows.Controls;
using RENTERIX.PL.ViewModels;

namespace RENTERIX.PL.Validations
{
	public class ValidationFormula : ValidationRule
    {
        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
			string formula = value == null ? null : value.ToString();
        	if ((formula != null) && !DecFilterVM.isValidFormula(formula))
            {
                return new ValidationResult(
                		false, ODataFamily_Errors_CAT.IncorrectFormula + " - " + formula);
            }
            return ValidationResult.ValidResult;
        }
	}
}
