/*
 * Row control for the payment schedule. One SetData overload fills it from a single month's
 * figures. The other fills it from a year summary, which it shows in semi-bold with purple
 * borders. Amounts use the current culture's currency format.
 */
using cyleLia.Utility;
using cyleLia.Utility.Entity;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace cyleLia.Mortgage.Tool
{
    /// <summary>
    /// MortgageItemControl.xaml 的交互逻辑
    /// </summary>
    public partial class MortgageItemControl : UserControl
    {
        private eLanguage _lang;
        public MortgageItemControl()
        {
            InitializeComponent();
        }

        public eLanguage Lang
        {
            get { return _lang; }
            set { _lang = value; }
        }

        /// <summary>
        /// The date cell shows the string already formatted in the data. Principal, interest and
        /// balance use the "C" format, so 1234.5 shows as $1,234.50 under en-US and with the local
        /// symbol under other cultures.
        /// </summary>
        public void SetData(iMonthMortgageData imt,eLanguage elang)
        {
            Lang = elang;
            this.txtMonth.Content = imt.Month;
            this.txtDate.Content = imt.LoanDate;
            this.txtPrincipalPay.Content = imt.MonthPrincipal.ToString("C");
            this.txtInterestPay.Content = imt.MonthInterest.ToString("C");
            this.txtBalance.Content = imt.Balance.ToString("C");
        }

        /// <summary>
        /// The summary label reads "Year 3" in English and "年 3" otherwise; txtDate is not set for
        /// this kind of row.
        /// </summary>
        public void SetData(iYearMortgageData iyt, eLanguage elang)
        {
            Lang = elang;
            this.txtMonth.FontWeight = FontWeights.SemiBold;
            this.txtMonth.Content = string.Format("{0} {1}", Lang == eLanguage.English ? "Year" : "年", iyt.Year);
            this.txtPrincipalPay.FontWeight = FontWeights.SemiBold;
            this.txtPrincipalPay.Content = iyt.YearPrincipal.ToString("C");
            this.txtInterestPay.FontWeight = FontWeights.SemiBold;
            this.txtInterestPay.Content = iyt.YearInterest.ToString("C");
            this.txtBalance.FontWeight = FontWeights.SemiBold;
            this.txtBalance.Content = iyt.Balance.ToString("C");

            // Each child of gridItem is taken as a StackPanel and gets a new purple Border at
            // index 0, so the border comes first in that stack. Its -10 bottom margin pulls the
            // following elements up to overlap it.
            foreach(object ctl in this.gridItem.Children)
            {
                gridItem.Margin = new Thickness(0, 3, 0, 0);

                StackPanel sp = ctl as StackPanel; 

                UIElementCollection cs = sp.Children;

                Border b = new Border();

                b.BorderThickness = new Thickness(0.6);
                b.HorizontalAlignment = HorizontalAlignment.Stretch;
                b.VerticalAlignment = VerticalAlignment.Top;
                b.BorderBrush = new SolidColorBrush(Colors.Purple);
                b.Margin = new Thickness(0, 0, 0, -10);

                cs.Insert(0,b);
            }
        }
    }
}
