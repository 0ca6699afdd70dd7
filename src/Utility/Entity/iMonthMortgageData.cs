/*
 * One schedule row: the 1-based month number, the payment date as a formatted string, the
 * principal and interest paid that month, and the balance left after the payment.
 * PaymentScheduleWindow fills it and MortgageItemControl displays it.
 */
namespace cyleLia.Utility.Entity
{
    public class iMonthMortgageData
    {
        private int _iMonth;
        private string _sLoanDate;
        private float _fMonthPrincipal;
        private float _fMonthInterest;
        private float _fBalance;

        public iMonthMortgageData() { }

        public int Month
        {
            get { return _iMonth; }
            set { _iMonth = value; }
        }

        public string LoanDate
        {
            get { return _sLoanDate; }
            set { _sLoanDate = value; }
        }

        public float MonthPrincipal
        {
            get { return _fMonthPrincipal; }
            set { _fMonthPrincipal = value; }
        }

        public float MonthInterest
        {
            get { return _fMonthInterest; }
            set { _fMonthInterest = value; }
        }

        public float Balance
        {
            get { return _fBalance; }
            set { _fBalance = value; }
        }
    }
}
