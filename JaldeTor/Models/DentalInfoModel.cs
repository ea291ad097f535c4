/*
 * View model for one dental plan's panel, built on BaseViewModel. It carries plan fields as plain
 * properties and adds a collapsible plan-information section. PlanInformationClick toggles that
 * section's visibility and its arrow image together. CalendarYearMaximumCommand shows a fixed
 * title and message through ShowToastMessage.
 */
using JaldeTor.Helpers;
using JaldeTor.ViewModels;


using Xamarin.Essentials;
using Xamarin.Forms;

namespace JaldeTor.Models
{
    public class DentalInfoModel : BaseViewModel
    {
        private string _valuePlanInformationArrowImage;
        private bool _valueIsPlanInformationViewVisibility;

        /// <summary>
        /// Gets or sets the Arrow image of the PlanInformation.
        /// </summary>
        public string PlanInformationArrow
        {
            get { return _valuePlanInformationArrowImage; }
            set
            {
                _valuePlanInformationArrowImage = value;
                // The backing field is written directly and then again through SetProperty with
                // the same value.
                SetProperty(ref _valuePlanInformationArrowImage, value);
            }
        }

        /// <summary>
        /// Gets or sets if the PlanInformation View is visible or not.
        /// </summary>
        public bool IsPlanInformationViewVisibility
        {
            get { return _valueIsPlanInformationViewVisibility; }
            set
            {
                _valueIsPlanInformationViewVisibility = value;
                SetProperty(ref _valueIsPlanInformationViewVisibility, value);
            }
        }

        public string PlanId { get; set; }
        public string PlanName { get; set; }
        /// <summary>
        /// A long here, while the JSON-bound DentalPlan keeps MemberId as a string, so copying
        /// between them needs a conversion.
        /// </summary>
        public long MemberId { get; set; }
        public string Coverage { get; set; }
        public string GroupNumber { get; set; }
        public bool IsEligible { get; set; }
        public string EffectiveDate { get; set; }
        public string TerminationDate { get; set; }
        public bool IsActive { get; set; }
        public object ContactAddress { get; set; }
        public Accumulator[] Accumulators { get; set; }
        public int ListViewHight { get; set; }


        /// <summary>
        /// Action performed when PlanInformation clicked
        /// </summary>
        public Command PlanInformationClick
        {
            // Each read builds a new Command. Opening sets the arrow to caret_down.png and
            // visibility to true; closing sets caret_right.png and false, so the two stay in step.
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

        #region Accumulator commands
        public Command CalendarYearMaximumCommand
        {
            get
            {
                // As with PlanInformationClick, a new Command is created on every read; running it
                // only shows the two constants as a toast.
                return new Command(() =>
                {
                    ShowToastMessage(AppConstants.CalendarYearMaxTitle, AppConstants.CalendarYearMaxMessage);
                });
            }
        }
        #endregion

    }
}
