/*
 * Summary of one schedule page: principal and interest summed over its months, and the balance
 * after its last month. Year holds the 1-based page index given by PaymentScheduleWindow.
 */
namespace cyleLia.Utility.Entity
{
    public class iYearMortgageData
    {
        private int _iYear;
        private float _fYearPrincipal;
        private float _fYearInterest;
        private float _fBalance;

        public iYearMortgageData() { }

        public int Year
        {
            get { return _iYear; }
            set { _iYear = value; }
        }

        public float YearPrincipal
        {
            get { return _fYearPrincipal; }
            set { _fYearPrincipal = value; }
        }

        public float YearInterest
        {
            get { return _fYearInterest; }
            set { _fYearInterest = value; }
        }

        public float Balance
        {
            get { return _fBalance; }
            set { _fBalance = value; }
        }
    }
}
