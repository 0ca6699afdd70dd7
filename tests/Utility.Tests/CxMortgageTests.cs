/*
 * Checks CxMortgage against hand-worked figures: each formula alone, then the 28/36 borrowing
 * limit capped once by the purchase and once by income, then rejected inputs that return 0 with a
 * message.
 */
using cyleLia.Utility;
using Xunit;

namespace cyleLia.Utility.Tests
{
    public class CxMortgageTests
    {
        [Fact]
        public void MonthlyPaymentIsTheAnnuity()
        {
            string msg;
            // Here r = 0.005 and n = 360, so (1+r)^n ≈ 6.0226 and 200000 · 0.005 · 6.0226 / 5.0226
            // ≈ 1199.10.
            Assert.Equal(1199.10, CxMortgage.CaculateMonthlyPayment(200000, 6, 30, out msg), 0.01);
            Assert.Equal(string.Empty, msg);
        }

        [Fact]
        public void WhatCanIAffordIsTheLoanThePaymentPaysOff()
        {
            string msg;
            Assert.Equal(126455.24, CxMortgage.CaculateWhatCanIAfford(1000, 5, 15, out msg), 0.02);
            Assert.Equal(string.Empty, msg);
        }

        [Fact]
        public void HowMuchBorrowIsCappedByThePurchase()
        {
            float monthPayment, totalMortgage;
            string msg;
            // Income of 10000 a month gives min(2800, 3600 − 500) − 400 tax and insurance = 2400,
            // which affords about 400300, so the 240000 the purchase needs is the smaller and
            // wins.
            float loan = CxMortgage.CaculateHowMuchBorrow(120000, 500, 300000, 6, 60000, 30, 3600, 1200, out monthPayment, out totalMortgage, out msg);
            Assert.Equal(string.Empty, msg);
            Assert.Equal(240000, loan, 0.01);
            Assert.Equal(1438.92, monthPayment, 0.01);
            Assert.Equal(518011.65, totalMortgage, 0.02);
        }

        [Fact]
        public void HowMuchBorrowIsCappedByIncome()
        {
            float monthPayment, totalMortgage;
            string msg;
            // Income of 5000 gives min(1400, 1800 − 500) − 400 = 900, which affords 150112.45,
            // below 240000, so the payment comes back as 900 and the total as 360 · 900.
            float loan = CxMortgage.CaculateHowMuchBorrow(60000, 500, 300000, 6, 60000, 30, 3600, 1200, out monthPayment, out totalMortgage, out msg);
            Assert.Equal(string.Empty, msg);
            Assert.Equal(150112.45, loan, 0.02);
            Assert.Equal(900.00, monthPayment, 0.01);
            Assert.Equal(324000, totalMortgage, 0.02);
        }

        [Fact]
        public void RejectedInputsGiveAMessageAndZero()
        {
            string msg;
            Assert.Equal(0, CxMortgage.CaculateMonthlyPayment(200000, 0, 30, out msg));
            Assert.NotEmpty(msg);
            Assert.Equal(0, CxMortgage.CaculateWhatCanIAfford(1000, 5, 0, out msg));
            Assert.NotEmpty(msg);

            float monthPayment, totalMortgage;
            // Income of 1000 leaves a budget of min(280, 360 − 500) − 400 = −540, so the budget
            // check fails.
            Assert.Equal(0, CxMortgage.CaculateHowMuchBorrow(12000, 500, 300000, 6, 60000, 30, 3600, 1200, out monthPayment, out totalMortgage, out msg));
            Assert.NotEmpty(msg);
            // The down payment equals the price, leaving no loan.
            Assert.Equal(0, CxMortgage.CaculateHowMuchBorrow(120000, 500, 300000, 6, 300000, 30, 3600, 1200, out monthPayment, out totalMortgage, out msg));
            Assert.NotEmpty(msg);
            // On rejection both out values stay 0.
            Assert.Equal(0, monthPayment + totalMortgage);
        }
    }
}
