using System;

namespace cyleLia.Utility
{
    /// <summary>
    /// Mortgage calculators. interest is a yearly percentage (6 means 6 %) and terms is in years.
    /// msg is empty on success; on input that cannot be taken it names the field, and the result
    /// and every other out value are 0.
    /// </summary>
    public static class CxMortgage
    {
        /// <summary>
        /// Annuity payment L·r·(1+r)^n / ((1+r)^n − 1), with r = interest / 1200 and n = terms · 12.
        /// </summary>
        public static float CaculateMonthlyPayment(float loanAmount, float interest, float terms, out string msg)
        {
            msg = string.Empty;
            if (loanAmount <= 0)
            {
                msg = "Loan amount must be greater than zero.";
            }
            else if (interest <= 0)
            {
                msg = "Interest rate must be greater than zero.";
            }
            else if (terms <= 0)
            {
                msg = "Term must be greater than zero.";
            }
            else
            {
                double r = interest / 1200.0;
                double pow = Math.Pow(1 + r, terms * 12.0);
                return (float)(loanAmount * r * pow / (pow - 1));
            }
            return 0;
        }

        /// <summary>
        /// The loan that the desired payment pays off: P·((1+r)^n − 1) / (r·(1+r)^n).
        /// </summary>
        public static float CaculateWhatCanIAfford(float desireMonthPayment, float interest, float terms, out string msg)
        {
            msg = string.Empty;
            if (desireMonthPayment <= 0)
            {
                msg = "Desired monthly payment must be greater than zero.";
            }
            else if (interest <= 0)
            {
                msg = "Interest rate must be greater than zero.";
            }
            else if (terms <= 0)
            {
                msg = "Term must be greater than zero.";
            }
            else
            {
                double r = interest / 1200.0;
                double pow = Math.Pow(1 + r, terms * 12.0);
                return (float)(desireMonthPayment * (pow - 1) / (r * pow));
            }
            return 0;
        }

        /// <summary>
        /// 28/36 rule: the housing budget is the smaller of 28 % of the monthly income and 36 % of
        /// it less monthDebt; less the monthly tax and insurance, it pays principal and interest.
        /// Returns the smaller of the loan that budget pays off and the loan the purchase needs.
        /// </summary>
        public static float CaculateHowMuchBorrow(float annualSalary, float monthDebt, float purchasePrice, float interest, float downPayAmount, float terms, float yearTax, float yearInsurance, out float monthPayment, out float totalMortgage, out string msg)
        {
            monthPayment = 0;
            totalMortgage = 0;
            double income = annualSalary / 12.0;
            double budget = Math.Min(income * 0.28, income * 0.36 - monthDebt) - (yearTax + yearInsurance) / 12.0;
            if (annualSalary <= 0)
            {
                msg = "Annual salary must be greater than zero.";
            }
            else if (purchasePrice <= 0)
            {
                msg = "Purchase price must be greater than zero.";
            }
            else if (purchasePrice - downPayAmount <= 0)
            {
                msg = "Down payment leaves no loan.";
            }
            else if (budget <= 0)
            {
                msg = "Monthly debt, tax and insurance leave nothing for a loan.";
            }
            else
            {
                // Rejects the rate and the term.
                float loan = Math.Min(CxMortgage.CaculateWhatCanIAfford((float)budget, interest, terms, out msg), purchasePrice - downPayAmount);
                if (msg.Length == 0)
                {
                    monthPayment = CxMortgage.CaculateMonthlyPayment(loan, interest, terms, out msg);
                    totalMortgage = (float)(12.0 * terms * monthPayment);
                    return loan;
                }
            }
            return 0;
        }
    }
}
