using cyleLia.Utility;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace cyleLia.Mortgage.Tool
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Backing field for Lang. The constructor sets it to English, and updateLanguage changes
        /// it.
        /// </summary>
        private eLanguage _lang;
        /// <summary>
        /// Becomes true the first time the borrow calculator is run and is never reset. After that,
        /// btnMPC_Click stops copying rate and term into that calculator, so values the user typed
        /// there are kept.
        /// </summary>
        private bool isClickHMYB = false;
        private bool isClickWCIA = false;
        public MainWindow()
        {
            // Setting Lang here only stores the field. The visible labels come from the XAML until
            // a language radio button calls updateLanguage.
            this.InitializeComponent();
            Lang = eLanguage.English;
        }

        /// <summary>
        /// Returns true only when CxUtils.NotEmpty accepts the text and the trimmed text parses as
        /// a float in the current culture. The parsed value is thrown away. The default
        /// float.TryParse styles allow thousands separators, so "1,234.5" passes in an English
        /// culture while "abc" and "" fail.
        /// </summary>
        public bool IsFloat(string sinput)
        {
            // This starting value is overwritten in both branches, so it never reaches the return.
            bool bRtn = true;
            if (CxUtils.NotEmpty(sinput))
            {
                float fRtn;
                bRtn = float.TryParse(sinput.Trim(), out fRtn);                
            }
            else
            {
                bRtn = false;
            }
            return bRtn;
        }

        /// <summary>
        /// Checks loan amount, rate and term, then computes the monthly payment. It writes a
        /// one-line result, shows a summary box, and copies the rate and term text into the other
        /// two calculators unless they have already been run.
        /// </summary>
        private void btnMPC_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                float interest = 0;
                float terms = 0;
                float loanAmount = 0;

                bool bInputFine = true;
                // The && chain skips every later check once one fails. The user therefore sees one
                // warning, and focus lands on the first bad box.
                bInputFine = CheckTextBox(this.txtMPC_LoanAmount, Lang == eLanguage.English ? "Loan Amount" : "贷款总额", out loanAmount);
                bInputFine = bInputFine && CheckTextBox(this.txtMPC_Interest, Lang == eLanguage.English ? "Rate" : "利息", out interest);
                bInputFine = bInputFine && CheckTextBox(this.txtMPC_TermYears, Lang == eLanguage.English ? "Term" : "年期", out terms);

                if (bInputFine)
                {
                    string msg = string.Empty;
                    // An empty msg means success. Any other text is an error message from
                    // CxMortgage.
                    float monthPayment = CxMortgage.CaculateMonthlyPayment(loanAmount, interest, terms, out msg);

                    if (CxUtils.IsEmpty(msg))
                    {
                        // The "C" format uses the current culture's currency, not Lang, so Chinese
                        // mode still shows the system's currency sign.
                        string resultMsg = string.Format("{0}: {1}", Lang == eLanguage.English ? "Monthly Payment" : "每月付款", monthPayment.ToString("C"));
                        this.txtMPC_Result.Text = resultMsg;

                        // Interest is shown as parsed with a literal % added. For example, a rate
                        // of 4.5 prints "4.5%". The term is shown as a plain number followed by
                        // "years".
                        string mbMsg = Lang == eLanguage.English ? "Loan amount: {0} \nInterest rate: {1}% \nTerm: {2} years \nMonthly Payment: {3} " : "贷款总额: {0} \n利息: {1}% \n年期: {2} 年 \n每月付款: {3} ";
                        ShowMessage(string.Format(mbMsg, loanAmount.ToString("C"), interest, terms, monthPayment.ToString("C")), MessageBoxImage.Information);

                        // The raw text is copied rather than the parsed float, so the user's
                        // formatting carries over unchanged.
                        if (!isClickHMYB)
                        {
                            txtHMYB_Interest.Text = txtMPC_Interest.Text;
                            txtHMYB_TermYears.Text = txtMPC_TermYears.Text;
                        }

                        if (!isClickWCIA)
                        {
                            txtWCIA_Interest.Text = txtMPC_Interest.Text;
                            txtWCIA_TermYears.Text = txtMPC_TermYears.Text;
                        }
                    }
                    else
                    {
                        // Throwing sends the CxMortgage message into the catch below, which shows
                        // it as a warning.
                        throw new Exception(msg);
                    }
                }    
                
            }
            catch (Exception ex)
            {
                // Show exceptions
                ShowMessage(ex.Message, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Does the same payment calculation as btnMPC_Click, adding an extra monthly payment and a
        /// start date, and then opens the schedule dialog. It shows no summary box and copies
        /// nothing to the other calculators.
        /// </summary>
        private void btnMPC_Schedule_Click(object sender, RoutedEventArgs e)
        {
            
            try
            {
                float interest = 0;
                float terms = 0;
                float loanAmount = 0;
                float extraPayment = 0;
                // Reads the date picker's displayed text and parses it below, rather than reading
                // a selected date value.
                string strLoanDate = dpMPC_DateLoan.Text;
                DateTime datLoan = DateTime.Now;
                try
                {
                    // An empty or unreadable date falls back to the current moment, so the
                    // schedule always has a start date.
                    if (!DateTime.TryParse(strLoanDate, out datLoan))
                    {
                        datLoan = DateTime.Now;
                    }
                }
                catch (Exception)
                {
                }

                bool bInputFine = true;
                bInputFine = CheckTextBox(this.txtMPC_LoanAmount, Lang == eLanguage.English ? "Loan Amount" : "贷款总额", out loanAmount);
                bInputFine = bInputFine && CheckTextBox(this.txtMPC_Interest, Lang == eLanguage.English ? "Rate" : "利息", out interest);
                bInputFine = bInputFine && CheckTextBox(this.txtMPC_TermYears, Lang == eLanguage.English ? "Term" : "年期", out terms);
                // The extra payment must also be a number. "0" passes, but an empty box fails
                // because IsFloat rejects empty text.
                bInputFine = bInputFine && CheckTextBox(this.txtMPC_ExtraPayment, Lang == eLanguage.English ? "Extra Payment" : "每月额外付款", out extraPayment);

                if (bInputFine)
                {
                    string msg = string.Empty;
                    float monthPayment = CxMortgage.CaculateMonthlyPayment(loanAmount, interest, terms, out msg);

                    if (CxUtils.IsEmpty(msg))
                    {
                        string resultMsg = string.Format("{0}: {1}", Lang == eLanguage.English ? "Monthly Payment" : "每月付款", monthPayment.ToString("C"));
                        this.txtMPC_Result.Text = resultMsg;

                    }
                    else
                    {
                        throw new Exception(msg);
                    }


                    // The dialog is reached only after a successful calculation, because the error
                    // branch throws first. It receives the monthly payment computed here together
                    // with the raw inputs and the current language.
                    PaymentScheduleWindow psw = new PaymentScheduleWindow(loanAmount, monthPayment, extraPayment, interest, terms, datLoan, Lang);
                    // ShowDialog blocks this handler until the schedule window is closed.
                    psw.ShowDialog();
                }

            }
            catch (Exception exShow)
            {
                // Show exceptions
                ShowMessage(exShow.Message, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Checks salary, debt, price, rate and down payment, and works out the down payment amount
        /// from a percent when needed. It then checks term, tax and insurance and asks CxMortgage
        /// how much can be borrowed. The result goes to a one-line box and a summary message.
        /// </summary>
        private void btnHMYB_Click(object sender, RoutedEventArgs e)
        {
            // The flag is set before any check, so even a failed or rejected attempt stops later
            // copying from the monthly payment calculator.
            isClickHMYB = true;
            try
            {
                float interest = 0;
                float terms = 0;
                float purchasePrice = 0;
                float annualSalary = 0;
                float monthDebt = 0;
                float downPayAmount = 0;
                float yearTax = 0;
                float yearInsurance = 0;

                bool bInputFine = true;
                bInputFine = CheckTextBox(this.txtHMYB_AnnualSalary, Lang == eLanguage.English ? "Annual Salary" : "年薪", out annualSalary);
                bInputFine = bInputFine && CheckTextBox(this.txtHMYB_MonthlyDebt, Lang == eLanguage.English ? "Monthly Debt" : "每月负债", out monthDebt);
                bInputFine = bInputFine && CheckTextBox(this.txtHMYB_PurchasePrice, Lang == eLanguage.English ? "Purchase Price" : "房产价格", out purchasePrice);
                bInputFine = bInputFine && CheckTextBox(this.txtHMYB_Interest, Lang == eLanguage.English ? "Rate" : "利息", out interest);

                // Down payment is checked before term, tax and insurance because its value decides
                // whether the percent box is used below.
                bInputFine = bInputFine && CheckTextBox(this.txtHMYB_DownPayment_Amount, Lang == eLanguage.English ? "Down payment" : "预付款", out downPayAmount);

                if (bInputFine)
                {
                    // A zero or negative amount means the amount is derived from the percent box.
                    // A positive amount wins, and the percent box is then reset.
                    if (downPayAmount <= 0)
                    {
                        // When the percent box is not a number, downPayAmount keeps its parsed
                        // value of zero or less, and the calculation still goes ahead with it.
                        if (this.IsFloat(this.txtHMYB_DownPayment_Percent.Text))
                        {
                            float percentDownpayment = CxFloat.ParseFloat(this.txtHMYB_DownPayment_Percent.Text, 0);
                            // The percent is turned into a whole-dollar amount and written back in
                            // the money format, then read again. For example, price 300000 at 20
                            // gives (int)60000, shown as "$60,000.00" and trimmed of the current
                            // culture's currency sign and zero cents to "60,000".
                            // float.TryParse accepts thousands separators, so the reread sets
                            // downPayAmount to 60000.
                            this.txtHMYB_DownPayment_Amount.Text = ((int)(purchasePrice * percentDownpayment * 0.01)).ToString("C").Replace(NumberFormatInfo.CurrentInfo.CurrencySymbol, "").Replace(NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator + "00", "").Trim();
                            bInputFine = bInputFine && CheckTextBox(this.txtHMYB_DownPayment_Amount, Lang == eLanguage.English ? "Down payment" : "预付款", out downPayAmount);
                        }
                    }
                    else
                    {
                        // Writing "0" shows that the typed amount, not a percent, was used for
                        // this calculation.
                        this.txtHMYB_DownPayment_Percent.Text = "0";
                    }
                }
                

                // These three checks run only when everything before them passed. If the first
                // block failed, the && chain skips them and no second warning appears.
                bInputFine = bInputFine && CheckTextBox(this.txtHMYB_TermYears, Lang == eLanguage.English ? "Terms" : "年期", out terms);
                bInputFine = bInputFine && CheckTextBox(this.txtHMYB_YearlyTax, Lang == eLanguage.English ? "Yearly Tax" : "房产税", out yearTax);
                bInputFine = bInputFine && CheckTextBox(this.txtHMYB_YearlyInsurance, Lang == eLanguage.English ? "Yearly Insurance" : "房产保险", out yearInsurance);

                if (bInputFine)
                {
                    string msg = string.Empty;
                    float monthPayment = 0;
                    float totalMortgage = 0;
                    // Returns the amount that can be borrowed and fills the monthly payment, the
                    // total principal and interest, and the error message through out parameters.
                    float mortgageCanBorrow = CxMortgage.CaculateHowMuchBorrow(annualSalary, monthDebt,
                        purchasePrice, interest, downPayAmount, terms, yearTax, yearInsurance, out monthPayment, out totalMortgage, out msg);

                    if (CxUtils.IsEmpty(msg))
                    {
                        // Two formats are used: a one-line format for the result box and a
                        // multi-line one for the message box.
                        string msgFmt = Lang == eLanguage.English ? "You can afford: {0}, Monthly pay: {1}, Total P&I: {2}" : "你的贷款能力: {0}, 每月付款: {1}, 本利和: {2}";
                        string resultMsg = string.Format(msgFmt, mortgageCanBorrow.ToString("C"), monthPayment.ToString("C"), totalMortgage.ToString("C"));
                        this.txtHMYB_Result.Text = resultMsg;

                        msgFmt = Lang == eLanguage.English ? "You can afford: {0} \n Your monthly payment is: {1} \nTotal P&I is: {2} " : "你的贷款能力: {0} \n每月付款: {1} \n本利和: {2}";
                        ShowMessage(string.Format(msgFmt, mortgageCanBorrow.ToString("C"), monthPayment.ToString("C"), totalMortgage.ToString("C")), MessageBoxImage.Information);

                    }
                    else
                    {
                        throw new Exception(msg);
                    }
                }  


            }
            catch (Exception ex)
            {
                ShowMessage(ex.Message, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Checks desired monthly payment, rate and term, and asks CxMortgage for the loan size
        /// that payment supports. The result is shown in the result box and a message box.
        /// </summary>
        private void btnWCIA_Click(object sender, RoutedEventArgs e)
        {
            // As in btnHMYB_Click, the flag is set before checking, so any attempt stops
            // btnMPC_Click from overwriting this calculator's rate and term.
            isClickWCIA = true;
            try
            {
                float interest = 0;
                float terms = 0;
                float desireMonthPayment = 0;

                bool bInputFine = true;
                bInputFine = CheckTextBox(this.txtWCIA_DesireMonthPayment, Lang == eLanguage.English ? "Desired Monthly Payment" : "每月期望付款额", out desireMonthPayment);
                bInputFine = bInputFine && CheckTextBox(this.txtWCIA_Interest, Lang == eLanguage.English ? "Rate" : "利息", out interest);
                bInputFine = bInputFine && CheckTextBox(this.txtWCIA_TermYears, Lang == eLanguage.English ? "Terms" : "年期", out terms);

                if (bInputFine)
                {
                    string msg = string.Empty;
                    float result = CxMortgage.CaculateWhatCanIAfford(desireMonthPayment, interest, terms, out msg);

                    if (CxUtils.IsEmpty(msg))
                    {
                        string msgFmt = Lang == eLanguage.English ? "Your loan will be {0}" : "你的贷款能力: {0}";
                        string msgResult = string.Format(msgFmt, result.ToString("C"));
                        this.txtWCIA_Result.Text = msgResult;

                        // Unlike the other calculators, the same one-line format is used for both
                        // the result box and the message box.
                        ShowMessage(string.Format(msgFmt, result.ToString("C")), MessageBoxImage.Information);
                    }
                    else
                    {
                        throw new Exception(msg);
                    }
                }                
            }
            catch (Exception ex)
            {
                ShowMessage(ex.Message, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Uses an empty caption for None and "Information" for Information. For any other image it
        /// uses the enum's ToString name, which also serves as the caption.
        /// </summary>
        private void ShowMessage(string smessage, MessageBoxImage mbi)
        {
            // Several MessageBoxImage names share one value, so the caption is whichever name
            // ToString returns for that value.
            string caption = (mbi == MessageBoxImage.None) ? "" : (mbi == MessageBoxImage.Information) ? "Information" : mbi.ToString(); 
            MessageBox.Show(smessage, caption, MessageBoxButton.OK, mbi);
        }

        /// <summary>
        /// Returns true and the parsed value when IsFloat accepts the box's text. Otherwise it
        /// shows a warning naming the field in the current language, moves focus to the box, and
        /// returns false with fvalue left at 0. It calls MessageBox directly with a fixed "Warning"
        /// caption instead of going through ShowMessage.
        /// </summary>
        private bool CheckTextBox(TextBox tb, string sobjectName, out float fvalue)
        {
            fvalue = 0;
            if (IsFloat(tb.Text))
            {
                fvalue = CxFloat.ParseFloat(tb.Text, 0);
                return true;
            }
            else
            {
                MessageBox.Show(string.Format("{0} {1}.", sobjectName, Lang == eLanguage.English ? "is invalid" : "无效"), "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                tb.Focus();
                return false;
            }
        }

        private void onTermYears_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox txt = sender as TextBox;
            if (null != txt)
            {
                // Commas are removed only for this check, and the box keeps its text. So "1,0"
                // counts as a number here and stays as typed.
                string txtText = txt.Text.Replace(",", "");
                if (!IsFloat(txtText))
                {
                    // Any non-number, including an empty box, becomes a 30-year term.
                    txt.Text = "30";
                }

            }
        }

        /// <summary>
        /// Reformats a money box when it loses focus. Thousands separators are stripped first, then
        /// the value is shown with thousands separators and no currency sign. For example, "1234.5"
        /// becomes "1,234.50" and "2000" becomes "2,000". Text that is not a number becomes "0".
        /// </summary>
        private void onMoney_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox txt = sender as TextBox;
            if (null != txt)
            {
                try
                {
                    string txtText = txt.Text.Replace(NumberFormatInfo.CurrentInfo.NumberGroupSeparator, "");
                    if (IsFloat(txtText))
                    {
                        float ftxt = CxFloat.ParseFloat(txtText, 0);
                        // The current culture's currency sign and zero cents are removed, so the
                        // text reads back as a number in that culture.
                        txt.Text = ftxt.ToString("C").Replace(NumberFormatInfo.CurrentInfo.CurrencySymbol, "").Replace(NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator + "00", "").Trim();
                    }
                    else
                    {
                        txt.Text = "0";
                    }
                }
                catch (Exception exShow)
                {
                    // Includes the box's name so the failing field can be found.
                    this.ShowMessage(string.Format("LostFocus - onMoney - {0}\n{1}", txt.Name, exShow.Message), MessageBoxImage.Error);
                }


            }
        }

        private void onInterest_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox txt = sender as TextBox;
            if (null != txt)
            {
                // Commas are stripped only for the check, as in onTermYears_LostFocus.
                string txtText = txt.Text.Replace(",", "");
                if (!IsFloat(txtText))
                {
                    // A non-number is cleared rather than replaced. The next Calculate then fails
                    // in CheckTextBox with a "Rate is invalid" warning, because empty text is not
                    // a float.
                    txt.Text = "";
                }
            }
        }

        /// <summary>
        /// A plain property. Setting it changes only the language of messages built afterwards,
        /// while updateLanguage is what rewrites the labels.
        /// </summary>
        public eLanguage Lang
        {
            get { return _lang; }
            set { _lang = value; }
        }

        /// <summary>
        /// Matches the button text in either language because updateLanguage rewrites the radio
        /// button contents. For example, after switching to Chinese the English button reads "英文".
        /// Nothing happens when the chosen language is already active.
        /// </summary>
        private void onRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton rb = sender as RadioButton;
            if (null != rb)
            {
                string rbContent = rb.Content.ToString();
                if (rbContent.Equals("English", StringComparison.OrdinalIgnoreCase) || rbContent.Equals("英文", StringComparison.OrdinalIgnoreCase))
                {
                    if (Lang != eLanguage.English)
                    {
                        this.updateLanguage(eLanguage.English);
                    }
                }
                else if (rbContent.Equals("Chinese", StringComparison.OrdinalIgnoreCase) || rbContent.Equals("中文", StringComparison.OrdinalIgnoreCase))
                {
                    if (Lang != eLanguage.Chinese)
                    {
                        this.updateLanguage(eLanguage.Chinese);
                    }
                }
            }
        }

        /// <summary>
        /// Sets Lang first so later messages use the new language, then rewrites the title, the
        /// radio buttons and the labels and buttons of all three calculators.
        /// </summary>
        private void updateLanguage(eLanguage eLang)
        {
            Lang = eLang;
            if (eLang == eLanguage.Chinese)
            {
                this.Title = "贷款计算器 v1.0 - 山姆";
                this.lang_en.Content = "英文";
                this.lang_cn.Content = "中文";

                this.mpc_header.Text = "月还款计算 & 时间表";
                this.mpc_schedule.Text = "还款时间表";
                this.btnMPC.Content = "计算";
                this.mpc_loan.Content = "贷款总额: ";
                this.mpc_interest.Content = "利率: ";
                this.mpc_term_year.Content = "年期: ";
                this.mpc_year_suffix.Content = "年";
                this.mpc_schedule_extra.Content = "每月額外还款: ";
                this.mpc_schedule_loan_start.Content = "始还日期: ";
                this.btnMPC_Schedule.Content = "还款时间表";
                // In both languages every result box is reset to "$00.00", so switching language
                // clears any shown results.
                this.txtMPC_Result.Text = "$00.00";

                this.wcia_header.Text = "负担能力计算";
                this.wcia_desired_month_payment.Content = "每月期望还款额: ";
                this.wcia_rate.Content = "利率: ";
                this.wcia_term_year.Content = "年期: ";
                this.wcia_year_suffix.Content = "年";
                this.btnWCIA.Content = "计算";
                this.txtWCIA_Result.Text = "$00.00";

                this.hmyb_header.Text = "贷款能力计算";
                this.hmyb_salary.Content = "年薪: ";
                this.hmyb_debt_month.Content = "每月负债: ";
                this.hmyb_debt_month_detail.Content = "(只包括十個月未能付清的負債)";
                this.hmyb_loan_term_desire.Text = "期望的贷款规约: ";
                this.hmyb_price.Content = "房屋价格: ";
                this.hmyb_rate.Content = "利率: ";
                this.hmyb_down_payment.Content = "预付金: ";
                this.hmyb_term_year.Content = "年期: ";
                this.hmyb_year_suffix.Content = "年";
                this.hmyb_property_tax_insurance.Text = "预期房产税及房产保险费用(年):";
                this.hmyb_tax.Content = "房产税: ";
                this.hmyb_insurance.Content = "房产保险";
                this.btnHMYB.Content = "计算";
                this.txtHMYB_Result.Text = "$00.00";
            }
            else
            {
                this.Title = "Mortgage Calculators v1.0 - SAM L.";
                this.lang_en.Content = "English";
                this.lang_cn.Content = "Chinese";

                this.mpc_header.Text = "Monthly Payment Calculator & Schedule";
                this.mpc_schedule.Text = "Payment Schedule";
                this.btnMPC.Content = "Calculate";
                this.mpc_loan.Content = "Loan Amount: ";
                this.mpc_interest.Content = "Rate: ";
                this.mpc_term_year.Content = "Term: ";
                this.mpc_year_suffix.Content = "years";
                this.mpc_schedule_extra.Content = "Extra Monthly Payment: ";
                this.mpc_schedule_loan_start.Content = "Loam Start Date: ";
                this.btnMPC_Schedule.Content = "Payment Schedule";
                this.txtMPC_Result.Text = "$00.00";
                this.wcia_header.Text = "What Can I Afford Calculator";
                this.wcia_desired_month_payment.Content = "Desired Monthly Payment: ";
                this.wcia_rate.Content = "Rate: ";
                this.wcia_term_year.Content = "Term: ";
                this.wcia_year_suffix.Content = "years";
                this.btnWCIA.Content = "Calculate";
                this.txtWCIA_Result.Text = "$00.00";
                this.hmyb_header.Text = "How Much Can I Borrow Calculator";
                this.hmyb_salary.Content = "Annual Salary: ";
                this.hmyb_debt_month.Content = "Monthly Debt: ";
                this.hmyb_debt_month_detail.Content = "(Include only loans that won't be paid off in 10 months.)";
                this.hmyb_loan_term_desire.Text = "Loan Terms You Desire: ";
                this.hmyb_price.Content = "Purchase Price: ";
                this.hmyb_rate.Content = "Rate: ";
                this.hmyb_down_payment.Content = "Down Pay: ";
                this.hmyb_term_year.Content = "Term: ";
                this.hmyb_year_suffix.Content = "years";
                this.hmyb_property_tax_insurance.Text = "Property - Expected Taxes / Insurance (yearly):";
                this.hmyb_tax.Content = "Tax: ";
                this.hmyb_insurance.Content = "Insurance";
                this.btnHMYB.Content = "Calculate";
                this.txtHMYB_Result.Text = "$00.00";
            }
        }
    }

    /// <summary>
    /// Only these two values are tested in this window. Any other value would be treated like
    /// English by updateLanguage and by the message formats.
    /// </summary>
    public enum eLanguage
    {
        English = 0,
        Chinese = 1
    }
}
