/*
 * Builds a read-only summary of the member's dental plans from App.DashboardRs, all during
 * construction. The first plan in the list fills the FEDVIP fields and the second fills the CDP
 * fields; this is decided by position, not by plan id. Only the first accumulator of each plan is
 * used, through SetFEDVIPData or SetCDPData. Most properties are plain auto-properties with no
 * change notice, so the view reads them as they stand after the constructor. Only the two
 * collapsible sections, toggled by PlanInformationClick and PlanInformationFEDVIPClick, raise
 * change notices.
 */
using JaldeTor.Models;
using JaldeTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace JaldeTor.ViewModels
{
    public class DentalInfoViewModel : BaseViewModel
    {
        readonly Page _page;
        /// <summary>
        /// Auto-properties: setting these after construction does not update bound views.
        /// </summary>
        public string InstuctionText { get; set; }
        public bool InstuctionVisibility { get; set; }
        public List<DentalInfoModel> DentalPlansList { get; set; }

        public string FEDVIPPlanName { get; set; }
        public string FEDVIPMemberId { get; set; }
        public string FEDVIPCoverage { get; set; }
        public string FEDVIPGroupNumber { get; set; }
        public string FEDVIPEffectiveDate { get; set; }
        public string FEDVIPTerminationDate { get; set; }
        public string FEDVIPAccumulatorsName { get; set; }
        public string FEDVIPAccumulatorsTotal { get; set; }
        public double FEDVIPAccumulatorsProgress { get; set; }
        public double FEDVIPAccumulatorsProgressPercent { get; set; }
        public FormattedString FEDVIPAccumulatorsFormattedString { get; set; }
        public bool FEDVIPPlanVisibility { get; set; }
        public bool FEDVIPAccumulatorsVisibility { get; set; }
        public string CDPPlanName { get; set; }
        public string CDPMemberId { get; set; }
        public string CDPCoverage { get; set; }
        public string CDPGroupNumber { get; set; }
        public string CDPEffectiveDate { get; set; }
        public string CDPTerminationDate { get; set; }
        public string CDPAccumulatorsName { get; set; }
        public string CDPAccumulatorsTotal { get; set; }
        public double CDPAccumulatorsProgress { get; set; }
        public double CDPAccumulatorsProgressPercent { get; set; }
        public FormattedString CDPAccumulatorsFormattedString { get; set; }
        public bool CDPPlanVisibility { get; set; }
        public bool CDPPAccumulatorsVisibility { get; set; }

        string _valuePlanInformationArrowImage;
        /// <summary>
        /// Holds an image file name ("caret_right.png" or "caret_down.png") that the toggle
        /// commands switch along with IsPlanInformationViewVisibility.
        /// </summary>
        public string PlanInformationArrow
        {
            get { return _valuePlanInformationArrowImage; }
            set { _valuePlanInformationArrowImage = value; SetProperty(ref _valuePlanInformationArrowImage, value); }
        }

        bool _valueIsPlanInformationViewVisibility;
        public bool IsPlanInformationViewVisibility
        {
            get { return _valueIsPlanInformationViewVisibility; }
            set { _valueIsPlanInformationViewVisibility = value; SetProperty(ref _valueIsPlanInformationViewVisibility, value); }
        }

        string _valueFEDVIPArrowImage;
        public string PlanInformationFEDVIPArrow
        {
            get { return _valueFEDVIPArrowImage; }
            set { _valueFEDVIPArrowImage = value; SetProperty(ref _valueFEDVIPArrowImage, value); }
        }

        bool _valueIsFEDVIPViewVisibility;
        public bool IsPlanInformationFEDVIPViewVisibility
        {
            get { return _valueIsFEDVIPViewVisibility; }
            set { _valueIsFEDVIPViewVisibility = value; SetProperty(ref _valueIsFEDVIPViewVisibility, value); }
        }

        /// <summary>
        /// The error check and the data load are independent: with no member information an error
        /// is flagged, yet any dental plans present are still loaded.
        /// </summary>
        public DentalInfoViewModel(Page page)
        {
            _page = page;

            if (App.DashboardRs.MemberInformation == null)
            {
                IsErrorOccurred = true;
                ErrorMessage = "We apologize for the inconvenience. There was a problem retrieving your member and plan information. Most functionality in the app will not be available until you log out and log in again.";
            }

            var rs = App.DashboardRs;

            //Plan Information
            PlanInformationArrow = "caret_right.png";
            IsPlanInformationViewVisibility = false;
            PlanInformationFEDVIPArrow = "caret_right.png";
            IsPlanInformationFEDVIPViewVisibility = false;

            // Stamps the current device date in MM/dd/yyyy form when the view model is created,
            // not when the balances were fetched.
            InstuctionText = string.Format("The amounts displayed above reflect your balance as of {0:MM/dd/yyyy} and do not include any claims submitted but not yet processed.", DateTime.Now);

            // InstuctionVisibility ends up false in both branches, so the note stays hidden.
            if (App.DashboardRs.DentalPlans != null && App.DashboardRs.DentalPlans.Any())
            {
                InstuctionVisibility = false;
                FEDVIPPlanVisibility = true;
                // Every text field falls back to "n/a" when the plan's value is null or empty.
                FEDVIPPlanName = string.IsNullOrEmpty(rs.DentalPlans[0].PlanName) ? "n/a" : rs.DentalPlans[0].PlanName;
                FEDVIPMemberId = string.IsNullOrEmpty(rs.DentalPlans[0].MemberId.ToString()) ? "n/a" : rs.DentalPlans[0].MemberId.ToString();
                FEDVIPCoverage = string.IsNullOrEmpty(rs.DentalPlans[0].Coverage) ? "n/a" : rs.DentalPlans[0].Coverage;
                FEDVIPGroupNumber = string.IsNullOrEmpty(rs.DentalPlans[0].GroupNumber) ? "n/a" : rs.DentalPlans[0].GroupNumber;
                FEDVIPEffectiveDate = string.IsNullOrEmpty(rs.DentalPlans[0].EffectiveDate) ? "n/a" : rs.DentalPlans[0].EffectiveDate;
                FEDVIPTerminationDate = string.IsNullOrEmpty(rs.DentalPlans[0].TerminationDate) ? "n/a" : rs.DentalPlans[0].TerminationDate;

                // Only Accumulators[0] is shown; the accumulator block is hidden when the list is
                // null or empty.
                if (rs.DentalPlans[0].Accumulators != null && rs.DentalPlans[0].Accumulators.Any())
                {
                    SetFEDVIPData(rs.DentalPlans[0].Accumulators[0]);
                    FEDVIPAccumulatorsVisibility = true;
                }
                else
                    FEDVIPAccumulatorsVisibility = false;

                // A second plan fills the CDP fields. If that entry is null, CDPPlanVisibility is
                // never assigned and keeps its default of false.
                if (App.DashboardRs.DentalPlans.Count() > 1)
                {
                    if (App.DashboardRs.DentalPlans[1] != null)
                    {
                        CDPPlanVisibility = true;
                        CDPPlanName = string.IsNullOrEmpty(rs.DentalPlans[1].PlanName) ? "n/a" : rs.DentalPlans[1].PlanName;
                        CDPMemberId = string.IsNullOrEmpty(rs.DentalPlans[1].MemberId.ToString()) ? "n/a" : rs.DentalPlans[1].MemberId.ToString();
                        CDPCoverage = string.IsNullOrEmpty(rs.DentalPlans[1].Coverage) ? "n/a" : rs.DentalPlans[1].Coverage;
                        CDPGroupNumber = string.IsNullOrEmpty(rs.DentalPlans[1].GroupNumber) ? "n/a" : rs.DentalPlans[1].GroupNumber;
                        CDPEffectiveDate = string.IsNullOrEmpty(rs.DentalPlans[1].EffectiveDate) ? "n/a" : rs.DentalPlans[1].EffectiveDate;
                        CDPTerminationDate = string.IsNullOrEmpty(rs.DentalPlans[1].TerminationDate) ? "n/a" : rs.DentalPlans[1].TerminationDate;

                        // Same rule as for the first plan: only the first accumulator is used, and
                        // the block is hidden when there are none.
                        if (rs.DentalPlans[1].Accumulators != null && rs.DentalPlans[1].Accumulators.Any())
                        {
                            SetCDPData(rs.DentalPlans[1].Accumulators[0]);
                            CDPPAccumulatorsVisibility = true;
                        }
                        else
                            CDPPAccumulatorsVisibility = false;
                    }
                }
                else
                    CDPPlanVisibility = false;
            }
            else
            {
                // With no plans, both plan sections are hidden; the FEDVIP and CDP text fields
                // stay null.
                CDPPlanVisibility = false;
                FEDVIPPlanVisibility = false;
                InstuctionVisibility = false;
            }           
           
        }

        /// <summary>
        /// Progress and ProgressPercent are read through .Value, so a null in either throws. The
        /// label reads "Name: total", for example "Annual Max: " followed by the formatted Total.
        /// FormattedString is left empty.
        /// </summary>
        private void SetFEDVIPData(Accumulator accumulator)
        {
            FEDVIPAccumulatorsName = string.IsNullOrEmpty(accumulator.Name) ? "n/a" : 
                accumulator.Name + ": " + HelperUtils.FormatDecimalString(AppConstants.FormatUpTo2DecimalNoCents, accumulator.Total);
            FEDVIPAccumulatorsTotal = accumulator.Total;
            FEDVIPAccumulatorsProgress = accumulator.Progress.Value;
            FEDVIPAccumulatorsProgressPercent = accumulator.ProgressPercent.Value;
            FEDVIPAccumulatorsFormattedString = new FormattedString();
        }

        /// <summary>
        /// Fills the CDP fields with the same rules as SetFEDVIPData, so a null Progress or
        /// ProgressPercent throws here too.
        /// </summary>
        private void SetCDPData(Accumulator accumulator)
        {
            CDPAccumulatorsName = string.IsNullOrEmpty(accumulator.Name) ? "n/a" :
                accumulator.Name + ": " + HelperUtils.FormatDecimalString(AppConstants.FormatUpTo2DecimalNoCents, accumulator.Total);
            CDPAccumulatorsTotal = accumulator.Total;
            CDPAccumulatorsProgress = accumulator.Progress.Value;
            CDPAccumulatorsProgressPercent = accumulator.ProgressPercent.Value;
           
            CDPAccumulatorsFormattedString = new FormattedString();
        }

        /// <summary>
        /// Builds a coloured label for an accumulator. The cast truncates, so 100.7 counts as
        /// reached while 99.99 becomes 99 and takes the three-span path. That path is black lead-in
        /// text, a bold middle span that formats progressPercent itself with two decimals, and a
        /// black "out of" total.
        /// </summary>
        private FormattedString AddSpentText(double progressPercent, string total, int fontSize)
        {
            var formattedString = new FormattedString();

            if ((int)progressPercent == 100)
            {
                formattedString.Spans.Add(new Span
                {
                    Text = "You have reached your " + HelperUtils.FormatDecimalString(AppConstants.FormatUpTo2DecimalNoCents, total) + ".",
                    ForegroundColor = AppConstants.ProgressFullColor,
                    FontAttributes = FontAttributes.None,
                    FontSize = fontSize,
                });
            }
            else
            {
                formattedString.Spans.Add(new Span
                {
                    Text = "Your family has ",
                    ForegroundColor = Color.Black,
                    FontAttributes = FontAttributes.None,
                    FontSize = fontSize,
                });

                formattedString.Spans.Add(new Span
                {
                    Text = "spent $" + HelperUtils.FormatDecimalString(AppConstants.FormatUpTo2Decimal, progressPercent.ToString()),
                    ForegroundColor = AppConstants.LogoColor,
                    FontAttributes = FontAttributes.Bold,
                    FontSize = fontSize,
                });

                formattedString.Spans.Add(new Span
                {
                    Text = " out of " + HelperUtils.FormatDecimalString(AppConstants.FormatUpTo2DecimalNoCents, total) + ".",
                    ForegroundColor = Color.Black,
                    FontAttributes = FontAttributes.None,
                    FontSize = fontSize,
                });
            }
            return formattedString;
        }

        /// <summary>
        /// Shows a toast with the calendar-year maximum title and message from AppConstants.
        /// </summary>
        public Command CalendarYearMaximumCommand
        {
            get { return new Command(() => { ShowToastMessage(AppConstants.CalendarYearMaxTitle, AppConstants.CalendarYearMaxMessage); }); }
        }

        /// <summary>
        /// Toggles the plan information section, pairing caret_right.png with hidden and
        /// caret_down.png with shown.
        /// </summary>
        public Command PlanInformationClick
        {
            get
            {
                return new Command(() =>
                {
                    if (IsPlanInformationViewVisibility)
                    {
                        PlanInformationArrow = "caret_right.png";
                        IsPlanInformationViewVisibility = false;
                    }
                    else
                    {
                        PlanInformationArrow = "caret_down.png";
                        IsPlanInformationViewVisibility = true;
                    }
                });
            }
        }

        /// <summary>
        /// Same toggle as PlanInformationClick, for the FEDVIP section's own arrow and visibility
        /// flag.
        /// </summary>
        public Command PlanInformationFEDVIPClick
        {
            get
            {
                return new Command(() =>
                {
                    if (IsPlanInformationFEDVIPViewVisibility)
                    {
                        PlanInformationFEDVIPArrow = "caret_right.png";
                        IsPlanInformationFEDVIPViewVisibility = false;
                    }
                    else
                    {
                        PlanInformationFEDVIPArrow = "caret_down.png";
                        IsPlanInformationFEDVIPViewVisibility = true;
                    }
                });
            }
        }
    }
}
