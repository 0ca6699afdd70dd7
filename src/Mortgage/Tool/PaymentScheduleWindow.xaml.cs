/*
 * Shows a mortgage payment schedule. The constructor stores the loan inputs, derives the monthly
 * rate and totals, fills the summary labels, then builds one iMonthMortgageData row per month.
 * Without an extra payment, each row comes from the closed-form annuity balance. With one, rows
 * are computed month by month until the balance reaches zero. Rows are paged twelve at a time.
 * GoPage builds a page's row controls plus a summary row on first visit and caches them. The pager
 * TextBlocks reach it through OnTextBlock_MouseDown.
 */
using cyleLia.Utility;
using cyleLia.Utility.Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace cyleLia.Mortgage.Tool
{
    /// <summary>
    /// PaymentScheduleWindow.xaml 的交互逻辑
    /// </summary>
    public partial class PaymentScheduleWindow : Window
    {
        #region variables
        /// <summary>
        /// Built row controls per 1-based page index, filled lazily by GoPage so each page's
        /// controls are created once and reused.
        /// </summary>
        Dictionary<int, List<MortgageItemControl>> dicPages;
        private eLanguage _lang;
        private float _floanamount;
        private float _fmonthpayment;
        private float _fextrapayment;
        private float _fyearrate;
        private float _fmonthrate;
        private int _iyear;
        private int _imonth;
        private DateTime _dtloandate;
        private float _ftotalpayment;
        private float _ftotalinterest;

        /// <summary>
        /// Schedule rows in month order, filled once by doShowSchedule; GoPage slices this list
        /// into pages.
        /// </summary>
        List<iMonthMortgageData> _mortgages;
        #endregion

        #region properties
        private eLanguage Lang
        {
            get { return _lang; }
            set { _lang = value; }
        }

        private float LoanAmount
        {
            get { return _floanamount; }
            set { _floanamount = value; }
        }

        private float MonthPayment
        {
            get { return _fmonthpayment; }
            set { _fmonthpayment = value; }
        }

        private float ExtraPayment
        {
            get { return _fextrapayment; }
            set { _fextrapayment = value; }
        }

        private float YearRate
        {
            get { return _fyearrate; }
            set { _fyearrate = value; }
        }

        private float MonthRate
        {
            get { return _fmonthrate; }
            set { _fmonthrate = value; }
        }

        private int TermYear
        {
            get { return _iyear; }
            set { _iyear = value; }
        }

        private int TermMonth
        {
            get { return _imonth; }
            set { _imonth = value; }
        }

        private DateTime LoanDate
        {
            get { return _dtloandate; }
            set { _dtloandate = value; }
        }

        private float TotalPayment
        {
            get { return _ftotalpayment; }
            set { _ftotalpayment = value; }
        }

        private float TotalInterest
        {
            get { return _ftotalinterest; }
            set { _ftotalinterest = value; }
        }

        private List<iMonthMortgageData> Mortgages
        {
            get
            {
                return _mortgages;
            }
            set
            {
                _mortgages = value;
            }
        }

        #endregion

        #region constructors 
        public PaymentScheduleWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Order matters. PageSize must be set before doShowSchedule divides by it, and doCalculate
        /// must run before doUpdateBasic shows the totals. fterm is truncated, so 15.9 becomes 15
        /// years and 180 months.
        /// </summary>
        public PaymentScheduleWindow(float floan,float fpayment,float fextra, float frate, float fterm,DateTime dtloan,eLanguage elang) : this()
        {
            setLanguage(elang);

            LoanAmount = floan;
            MonthPayment = fpayment;
            ExtraPayment = fextra;
            YearRate = frate;
            TermYear = (int)fterm;
            TermMonth = 12 * TermYear;
            LoanDate = dtloan;

            Mortgages = new List<iMonthMortgageData>();

            PageSize = 12;

            doCalculate();

            doUpdateBasic();

            doShowSchedule();
        }

        /// <summary>
        /// Only Chinese replaces the captions; any other language keeps the XAML text.
        /// doShowSchedule later overwrites tbLastCount's text to add the page count.
        /// </summary>
        private void setLanguage(eLanguage elang)
        {
            this.Lang = elang;

            if(Lang == eLanguage.Chinese)
            {
                this.Title = "还款时间表";

                ps_summary.Text = "总算";
                ps_rate.Content = "利息";
                ps_term.Content = "年期";
                ps_loan.Content = "贷款总额";
                ps_extra.Content = "多付";
                ps_payment.Content = "预还款额";

                ps_schedule.Text = "还款时间";
                this.ps_s_month.Content = "月";
                this.ps_s_date.Content = "日期";
                this.ps_s_principal.Content = "本金";
                this.ps_s_interest.Content = "利息";
                this.ps_s_balance.Content = "贷款余额";

                this.tbFirst.Text = "始页";
                this.tbPrevious.Text = "上页";
                this.tbNext.Text = "下页";
                this.tbLastCount.Text = "末页";
            }
        }

        #endregion

        #region methods
        /// <summary>
        /// YearRate is a percentage, so 6 gives 6 / 1200 = 0.005 a month. The totals assume
        /// MonthPayment every month with no extra: 1000 over 360 months on a 200000 loan gives
        /// 360000 paid and 160000 interest.
        /// </summary>
        private void doCalculate()
        {
            MonthRate = YearRate / (12 * 100);

            TotalPayment = MonthPayment * TermMonth;

            TotalInterest = TotalPayment - LoanAmount;
        }

        /// <summary>
        /// These totals come from doCalculate and ignore ExtraPayment; doShowSchedule shows the
        /// extra-payment totals separately.
        /// </summary>
        private void doUpdateBasic()
        {
            txtRate.Content = string.Format("{0}%", YearRate);
            txtTerm.Content = string.Format("{0} {1}", TermYear, Lang == eLanguage.English ? "yrs" : "年");
            txtLoan.Content = LoanAmount.ToString("C");

            txtExtra.Content = ExtraPayment.ToString("C");
            txtMonthlyPayment.Content = MonthPayment.ToString("C");

            tbTotalPay.Text = string.Format("T: {0}  ",TotalPayment.ToString("C"));
            tbTotalInterest.Text = string.Format("I: {0}  ", TotalInterest.ToString("C"));
        }

        /// <summary>
        /// 显示还款时间表
        /// </summary>
        private void doShowSchedule()
        {
            // 还款月数
            int nPayTimes = TermMonth;

            // With zero or negative extra, the balance after payment i is L((1+r)^n - (1+r)^i) /
            // ((1+r)^n - 1), and month i's interest is r times the previous balance. Example: L =
            // 1200, r = 0.1, n = 2 gives B1 = 1200 × 0.11 / 0.21 ≈ 628.57, month 1 interest 120
            // and B2 = 0.
            if (ExtraPayment <= 0)
            {
                iMonthMortgageData imt;
                for (int i = 1; i <= nPayTimes; i++)
                {
                    // Month 1 uses LoanDate itself; month i adds i - 1 months, formatted as
                    // two-digit year, month and day.
                    string sLoanDate = (i > 1 ? LoanDate.AddMonths(i - 1) : LoanDate).ToString("yy-MM-dd");
                    float f = MonthRate;
                    float fBalance = (float)(LoanAmount * (Math.Pow(1 + f, nPayTimes) - Math.Pow(1 + f, i)) / (Math.Pow(1 + f, nPayTimes) - 1));
                    float fMonthInterest = (float)(LoanAmount * f * (Math.Pow(1 + f, nPayTimes) - Math.Pow(1 + f, i - 1)) / (Math.Pow(1 + f, nPayTimes) - 1));
                    // Principal is MonthPayment minus the formula's interest. It matches the
                    // balance drop only when MonthPayment equals the annuity payment for these
                    // inputs.
                    float fMonthPrincipal = MonthPayment - fMonthInterest + ExtraPayment;

                    imt = new iMonthMortgageData()
                    {
                        Month = i,
                        LoanDate = sLoanDate,
                        MonthPrincipal = fMonthPrincipal,
                        MonthInterest = fMonthInterest,
                        Balance = fBalance
                    };
                    Mortgages.Add(imt);
                }
            }
            else
            {
                // With a positive extra, rows are built iteratively. dic maps each month number to
                // its row so month i can read month i - 1's balance.
                Dictionary<int, iMonthMortgageData> dic = new Dictionary<int, iMonthMortgageData>();

                bool isEarlyEnd = false;

                for (int i = 1; i <= nPayTimes; i++)
                {
                    string sLoanDate = (i > 1 ? LoanDate.AddMonths(i - 1) : LoanDate).ToString("yy-MM-dd");
                    float fThisPrincipal = i == 1 ? LoanAmount : dic[i - 1].Balance;

                    // Example: balance 1000, rate 0.01, payment 100 and extra 50 give interest 10,
                    // principal 140 and a new balance of 860.
                    float fMonthInterest = fThisPrincipal * MonthRate;

                    float fMonthPrincipal = MonthPayment - fMonthInterest + ExtraPayment;
                    // The last payment is capped at what is still owed: with 100 left and 149 due,
                    // principal becomes 100 and the balance 0.
                    if (fMonthPrincipal > fThisPrincipal)
                    {
                        fMonthPrincipal = fThisPrincipal;
                    }
                    float fBalance = fThisPrincipal - fMonthPrincipal;

                    // A zero balance ends the schedule. The row is still added before the loop
                    // breaks, so Mortgages can hold fewer than TermMonth rows.
                    if (fBalance <= 0)
                    {
                        fBalance = 0;
                        isEarlyEnd = true;
                    }

                    iMonthMortgageData imt = new iMonthMortgageData()
                    {
                        Month = i,
                        LoanDate = sLoanDate,
                        MonthPrincipal = fMonthPrincipal,
                        MonthInterest = fMonthInterest,
                        Balance = fBalance
                    };

                    dic.Add(i, imt);

                    Mortgages.Add(imt);

                    if (isEarlyEnd)
                    {
                        break;
                    }
                }
                #region calculate total money
                try
                {
                    // Total paid is the loan plus every row's interest, and total interest is that
                    // same interest sum. spExtra is made visible only here; if this block throws,
                    // the empty catch leaves it unchanged.
                    float fPay = LoanAmount;
                    float fInterest = 0;
                    foreach (KeyValuePair<int, iMonthMortgageData> kv in dic)
                    {
                        fPay += kv.Value.MonthInterest;
                        fInterest += kv.Value.MonthInterest;
                    }
                    tbTotalPay2.Text = string.Format("T: {0}  ", fPay.ToString("C"));
                    tbTotalInterest2.Text = string.Format("I: {0}  ", fInterest.ToString("C"));

                    this.spExtra.Visibility = Visibility.Visible;
                }
                catch { }
                #endregion
            }

            int icount = Mortgages.Count;

            // The page count rounds up: 30 rows with PageSize 12 give 2 full pages plus 6 rows, so
            // 3 pages.
            int iFullPages = icount / PageSize;
            int iRemainder = icount % PageSize;

            PageCount = iRemainder > 0 ? iFullPages + 1 : iFullPages;

            this.tbLastCount.Text = string.Format("{0} ({1})  ",Lang == eLanguage.English ? "Last" : "末页", this.PageCount);

            GoPage(1);
        }

        private int CurrentPage { get; set; }

        private int PageCount
        {
            get;
            set;
        }

        private int PageSize
        {
            get;
            set;
        }

        /// <summary>
        /// Shows a 1-based page, clamped to the range 1..PageCount. It does nothing while Mortgages
        /// is null or empty, so requests such as page 0 land on the nearest valid page.
        /// </summary>
        private void GoPage(int ipage_index)
        {
            if (Mortgages != null && Mortgages.Count > 0)
            {
                if (ipage_index < 1)
                {
                    ipage_index = 1;
                }
                if (ipage_index > PageCount)
                {
                    ipage_index = PageCount;
                }

                if (null == this.dicPages)
                {
                    this.dicPages = new Dictionary<int, List<MortgageItemControl>>();
                }

                if (!this.dicPages.ContainsKey(ipage_index))
                {
                    // A page is the next PageSize rows; with PageSize 12, page 3 holds months 25
                    // to 36.
                    List<iMonthMortgageData> list = Mortgages.Skip((ipage_index - 1) * PageSize).Take(PageSize).ToList<iMonthMortgageData>();
                    if (null != list && list.Count > 0)
                    {
                        // The summary numbers itself by page index, which equals the year because
                        // a page holds 12 months. Its balance is the page's last row, and the loop
                        // below sums principal and interest.
                        iYearMortgageData iyt = new iYearMortgageData()
                        {
                            Year = ipage_index,
                            YearPrincipal = 0,
                            YearInterest = 0,
                            Balance = list[list.Count - 1].Balance
                        };

                        List<MortgageItemControl> listec = new List<MortgageItemControl>();

                        foreach (iMonthMortgageData iit in list)
                        {
                            iyt.YearPrincipal += iit.MonthPrincipal;
                            iyt.YearInterest += iit.MonthInterest;
                            MortgageItemControl mic = new MortgageItemControl();
                            mic.SetData(iit,Lang);
                            listec.Add(mic);
                        }
                        MortgageItemControl r = new MortgageItemControl();
                        r.SetData(iyt,Lang);
                        listec.Add(r);
                        this.dicPages.Add(ipage_index, listec);
                    }
                }
                if (this.dicPages.ContainsKey(ipage_index))
                {
                    List<MortgageItemControl> pageControls = this.dicPages[ipage_index];
                    if (null != pageControls)
                    {
                        // Clearing first detaches cached controls from an earlier visit before
                        // they are added again, as a WPF element can sit in only one panel.
                        this.page.Children.Clear();
                        foreach (MortgageItemControl uc in pageControls)
                        {
                            if (null != uc)
                            {
                                this.page.Children.Add(uc);
                            }
                        }
                    }
                }

                // First and Previous are disabled and grey on page 1, and Last and Next on the
                // final page. A single-page schedule disables all four, and active links are red.
                if(ipage_index == 1)
                {
                    tbFirst.IsEnabled = false;
                    tbFirst.Foreground = new SolidColorBrush(Colors.Gray);

                    tbPrevious.IsEnabled = false;
                    tbPrevious.Foreground = new SolidColorBrush(Colors.Gray);

                }
                else
                {
                    tbFirst.IsEnabled = true;
                    tbFirst.Foreground = new SolidColorBrush(Colors.Red);

                    tbPrevious.IsEnabled = true;
                    tbPrevious.Foreground = new SolidColorBrush(Colors.Red);
                }
                if (ipage_index == PageCount)
                {
                    tbLastCount.IsEnabled = false;
                    tbLastCount.Foreground = new SolidColorBrush(Colors.Gray);

                    tbNext.IsEnabled = false;
                    tbNext.Foreground = new SolidColorBrush(Colors.Gray);

                }
                else
                {
                    tbLastCount.IsEnabled = true;
                    tbLastCount.Foreground = new SolidColorBrush(Colors.Red);

                    tbNext.IsEnabled = true;
                    tbNext.Foreground = new SolidColorBrush(Colors.Red);
                }
                // CurrentPage is kept so the Previous and Next links can step from it.
                this.CurrentPage = ipage_index;
            }
        }

        /// <summary>
        /// The TextBlock's Tag picks the target page, compared case-insensitively, and an
        /// unrecognised tag gives page 1. GoPage clamps Previous from page 1 and Next from the last
        /// page.
        /// </summary>
        private void OnTextBlock_MouseDown(object sender, MouseButtonEventArgs e)
        {
            TextBlock tb = sender as TextBlock;
            if (null != tb)
            {
                string tag = tb.Tag.ToString();
                int ipage_index = 1;
                if (tag.Equals("first", StringComparison.OrdinalIgnoreCase))
                {
                    ipage_index = 1;
                }
                else if (tag.Equals("last", StringComparison.OrdinalIgnoreCase))
                {
                    ipage_index = this.PageCount;
                }
                else if (tag.Equals("previous", StringComparison.OrdinalIgnoreCase))
                {
                    ipage_index = this.CurrentPage - 1;
                }
                else if (tag.Equals("next", StringComparison.OrdinalIgnoreCase))
                {
                    ipage_index = this.CurrentPage + 1;
                }
                this.GoPage(ipage_index);
            }
        }
        #endregion
    }
}
