/*
 * Builds the medical-plan screen's display state from the dashboard response held in
 * App.DashboardRs, and does all of that work once, at construction. The page-taking constructor
 * copies plan details and copays into string properties with "n/a" or empty fallbacks and decides
 * whether the dental FYI banner shows. It then fills ten AccumulatorDisplayData objects by looking
 * up each accumulator on the medical plan and passing it to its own Set method. Each Set method
 * filters first on the accumulator's total, then on the exact plan name and the coverage type, and
 * calls AddSpentText to build the styled spending sentence. Commands expand and collapse the two
 * sections and show help text keyed by an accumulator's plan id.
 */
using System;
using System.Linq;
using JaldeTor.Helpers;
using JaldeTor.Models;
using Xamarin.Forms;

namespace JaldeTor.ViewModels
{
    /// <summary>
    /// View model for the medical information page. Most properties are plain auto-properties that
    /// are written once in the constructor. Only the section arrows, section visibility, FYI,
    /// disclaimer flag and disclaimer texts go through SetProperty with their binding names.
    /// </summary>
    class MedicalInfoViewModel : BaseViewModel
    {
        /// <summary>
        /// Image file names for the caret beside the plan information and copays headers. The
        /// constructor starts both at caret_right.png, and the click commands swap them between
        /// caret_right.png and caret_down.png.
        /// </summary>
        string _valuePlanInformationArrowImage, _valueCopaysArrowImage;

        /// <summary>
        /// Expanded state of the plan information and copays sections. Both start collapsed in the
        /// constructor and are flipped by PlanInformationClick and CopaysClick.
        /// </summary>
        bool _valueIsPlanInformationViewVisibility, _valueIsCopaysViewVisibility;

        /// <summary>
        /// Backs FyiImageResource, which the constructor sets to checkbox.png.
        /// </summary>
        string _fyiValueImage;

        /// <summary>
        /// Backs IsFyiMessageViewDisplayed: true means the FYI banner is shown.
        /// </summary>
        bool _isClosed;

        /// <summary>
        /// Set to true only in the constructor's accumulator branch, that is, when the plan has at
        /// least one accumulator and the Medicare status is not exactly "A, B".
        /// </summary>
        bool _accumulatorDisclaimerIsVisible;

        /// <summary>
        /// The plan's copay disclaimer, which the constructor may extend with the
        /// generic-versus-brand medication note.
        /// </summary>
        string _disclaimerCopay;
        /// <summary>
        /// Copied unchanged from the medical plan with no "n/a" fallback, so it stays null when the
        /// plan or its disclaimer is missing.
        /// </summary>
        string _disclaimerMedicare;

        /// <summary>
        /// Set only when the member's first name is non-empty, and it keeps a trailing space after
        /// the name. Otherwise it stays null.
        /// </summary>
        public string WelcomeText { get; set; }

        /// <summary>
        /// Stamped with the device's current date at construction, in month/day/four-digit-year
        /// form. It is not refreshed while the view model lives.
        /// </summary>
        public string InstructionText { get; set; }

        /// <summary>
        /// The constructor assigns a fixed literal here; the value is not derived from the
        /// dashboard response.
        /// </summary>
        public string SavedMoney { get; set; }

        public string PlanName { get; set; }

        public string MemberId { get; set; }

        public string CoverageType { get; set; }

        public string GroupNumber { get; set; }

        public string EffectiveDate { get; set; }

        public string TerminationDate { get; set; }

        public string MedicareStatus { get; set; }

        public string PrimaryCarePhysicianAmount { get; set; }

        public string SpecialistAmount { get; set; }

        public string GenericAmount { get; set; }

        public string PreferredBrandAmount { get; set; }

        public string NonPreferredBrandAmount { get; set; }

        public string PrimaryCarePhysicianCopayName { get; set; }

        public string SpecialistCopayName { get; set; }

        public string GenericCopayName { get; set; }

        public string PreferredCopayName { get; set; }

        public string NonPreferredBrandCopayName { get; set; }

        /// <summary>
        /// Empty when there is no HRA balance. Otherwise it is a dollar sign followed by the
        /// balance, formatted by HelperUtils with FormatUpTo2Decimal.
        /// </summary>
        public string HraAmount { set; get; }

        /// <summary>
        /// True whenever the member's HRA balance string is non-empty. It also selects
        /// DependentsBgColor.
        /// </summary>
        public bool HraVisible { set; get; }

        /// <summary>
        /// True only when the plan has at least one copay entry. It is separate from
        /// IsCopaysViewVisibility, which tracks whether the section is expanded.
        /// </summary>
        public bool CopaysVisibility { set; get; }

        /// <summary>
        /// Taken straight from member information, so it is null when the member record is missing.
        /// </summary>
        public CoveredDependent[] CoveredDependentList { get; set; }

        /// <summary>
        /// InfoBgColor when the HRA row is shown and WhiteColor when it is not, so the dependents
        /// area takes its background from HraVisible.
        /// </summary>
        public Color DependentsBgColor { set; get; }

        // Accumulators
        public AccumulatorDisplayData FamilyDeductibleData { get; set; }
        /// <summary>
        /// All ten display objects are created fresh in the constructor before any Set method runs.
        /// The Set methods can therefore write straight into them, and bindings get an object even
        /// when the accumulator block is skipped.
        /// </summary>
        public AccumulatorDisplayData IndividualDeductibleData { get; set; }
        public AccumulatorDisplayData IndividualInNetworkOutOfPocketMaximumData { get; set; }
        public AccumulatorDisplayData IndividualOutOfNetworkOutOfPocketMaximumData { get; set; }
        public AccumulatorDisplayData IndividualInNetworkDeductibleData { get; set; }
        public AccumulatorDisplayData IndividualOutOfNetworkDeductibleData { get; set; }
        public AccumulatorDisplayData FamilyInNetworkOutOfPocketMaximumData { get; set; }
        public AccumulatorDisplayData FamilyOutOfNetworkOutOfPocketMaximumData { get; set; }
        public AccumulatorDisplayData FamilyInNetworkDeductibleData { get; set; }
        /// <summary>
        /// Unlike the nine above, this name has no Data suffix. SetFamilyOutOfNetworkDeductible and
        /// any binding must use this exact name.
        /// </summary>
        public AccumulatorDisplayData FamilyOutOfNetworkDeductible { get; set; }

        public string FyiImageResource
        {
            get { return _fyiValueImage; }
            set
            {
                _fyiValueImage = value;
                SetProperty(ref _fyiValueImage, value, "FyiImageResource");
            }
        }

        public string PlanInformationArrow
        {
            get { return _valuePlanInformationArrowImage; }
            set
            {
                _valuePlanInformationArrowImage = value;
                SetProperty(ref _valuePlanInformationArrowImage, value, "PlanInformationArrow");
            }
        }

        public string CopaysArrow
        {
            get { return _valueCopaysArrowImage; }
            set
            {
                _valueCopaysArrowImage = value;
                SetProperty(ref _valueCopaysArrowImage, value, "CopaysArrow");
            }
        }

        public bool IsPlanInformationViewVisibility
        {
            get
            {
                return _valueIsPlanInformationViewVisibility;
            }
            set
            {
                _valueIsPlanInformationViewVisibility = value;
                SetProperty(ref _valueIsPlanInformationViewVisibility, value, "IsPlanInformationViewVisibility");
            }
        }

        public bool IsCopaysViewVisibility
        {
            get
            {
                return _valueIsCopaysViewVisibility;
            }
            set
            {
                _valueIsCopaysViewVisibility = value;
                SetProperty(ref _valueIsCopaysViewVisibility, value, "IsCopaysViewVisibility");
            }
        }

        public bool IsFyiMessageViewDisplayed
        {
            get { return _isClosed; }
            set
            {
                _isClosed = value;
                SetProperty(ref _isClosed, value, "IsFyiMessageViewDisplayed");
            }
        }

        public bool AccumulatorDisclaimerIsVisible
        {
            get
            {
                return _accumulatorDisclaimerIsVisible;
            }
            set
            {
                _accumulatorDisclaimerIsVisible = value;
                SetProperty(ref _accumulatorDisclaimerIsVisible, value, "AccumulatorDisclaimerIsVisible");
            }
        }

        /// <summary>
        /// These two setters rely on SetProperty alone to store the value and raise the change
        /// under the given binding name.
        /// </summary>
        public string DisclaimerCopay
        {
            get { return _disclaimerCopay; }
            set { SetProperty(ref _disclaimerCopay, value, "DisclaimerCopay"); }
        }

        public string DisclaimerMedicare
        {
            get { return _disclaimerMedicare; }
            set { SetProperty(ref _disclaimerMedicare, value, "DisclaimerMedicare"); }
        }

        /// <summary>
        /// Leaves every property at its default and reads nothing from App.DashboardRs.
        /// </summary>
        public MedicalInfoViewModel()
        {
        }

        /// <summary>
        /// Does the whole setup in one pass over App.DashboardRs. Order matters: PlanName,
        /// CoverageType and MedicareStatus must be filled before the accumulator Set methods run,
        /// because those methods and the accumulator guard branch on them.
        /// </summary>
        public MedicalInfoViewModel(Page page)
        {
            // A missing member record only raises the page's error flag and message. Construction
            // carries on, and later member-information reads use ?. so they fall back to null,
            // empty or false.
            if (App.DashboardRs.MemberInformation == null)
            {
                IsErrorOccurred = true;
                ErrorMessage = "We apologize for the inconvenience. There was a problem retrieving your member and plan information. " +
                    "Most functionality in the app will not be available until you log out and log in again.";
            }

            var dashboardRs = App.DashboardRs;
            var memberInformation = dashboardRs.MemberInformation;

            //Default Values
            FyiImageResource = "checkbox.png";
            // Both headers start with the right-pointing caret to match the collapsed state set
            // further down.
            PlanInformationArrow = "caret_right.png";
            CopaysArrow = "caret_right.png";

            // FYI Message is visible only if Dental Plans are present
            IsFyiMessageViewDisplayed = dashboardRs.DentalPlans != null && dashboardRs.DentalPlans.Length != 0;
            // The stored per-user flag can only turn the banner off. Its key is the user name
            // joined to AppConstants.IsFyiVisible, and an entry that exists and is true hides the
            // banner. A missing key, or a stored false, keeps it shown.
            if (IsFyiMessageViewDisplayed)
            {
                if ((Application.Current.Properties.ContainsKey(App.UserName + AppConstants.IsFyiVisible)
                    && (bool)Application.Current.Properties[App.UserName + AppConstants.IsFyiVisible]))
                {
                    IsFyiMessageViewDisplayed = false;
                }
                else
                {
                    IsFyiMessageViewDisplayed = true;
                }
            }

            // Both sections start collapsed, which matches the caret_right images assigned above.
            IsPlanInformationViewVisibility = false;
            IsCopaysViewVisibility = false;

            // The {0:MM/dd/yyyy} format renders DateTime.Now as two-digit month, two-digit day and
            // four-digit year.
            InstructionText = String.Format(
                "The amounts displayed above reflect your balance as of {0:MM/dd/yyyy} and do not include any claims submitted but not yet processed.",
                DateTime.Now);

            if (!string.IsNullOrEmpty(memberInformation?.FirstName))
            {
                WelcomeText = "Welcome, " + memberInformation.FirstName + " ";
            }
            SavedMoney = "$1,976";
            // Each plan field becomes the literal "n/a" when the plan or the field is missing. As
            // a result, PlanName, CoverageType and MedicareStatus are never null when StartsWith,
            // Equals and the switch statements use them later.
            PlanName = string.IsNullOrEmpty(dashboardRs.MedicalPlan?.PlanName) ? "n/a" : dashboardRs.MedicalPlan.PlanName;
            // MemberId goes through ToString. When MedicalPlan is null, the ?. chain yields null
            // as a whole, so the value becomes "n/a".
            MemberId = string.IsNullOrEmpty(dashboardRs.MedicalPlan?.MemberId.ToString()) ? "n/a" : dashboardRs.MedicalPlan.MemberId.ToString();
            CoverageType = string.IsNullOrEmpty(dashboardRs.MedicalPlan?.Coverage) ? "n/a" : dashboardRs.MedicalPlan.Coverage;
            GroupNumber = string.IsNullOrEmpty(dashboardRs.MedicalPlan?.GroupNumber) ? "n/a" : dashboardRs.MedicalPlan.GroupNumber;
            EffectiveDate = string.IsNullOrEmpty(dashboardRs.MedicalPlan?.EffectiveDate) ? "n/a" : dashboardRs.MedicalPlan.EffectiveDate;
            TerminationDate = string.IsNullOrEmpty(dashboardRs.MedicalPlan?.TerminationDate) ? "n/a" : dashboardRs.MedicalPlan.TerminationDate;
            MedicareStatus = string.IsNullOrEmpty(dashboardRs.MedicalPlan?.MedicareStatus) ? "n/a" : dashboardRs.MedicalPlan.MedicareStatus;
            DisclaimerMedicare = dashboardRs.MedicalPlan?.DisclaimerMedicare;
            // Both HRA lines test the same balance string, so HraVisible is true exactly when
            // HraAmount is non-empty.
            HraVisible = !string.IsNullOrEmpty(dashboardRs.MemberInformation?.HrAbalance);
            HraAmount = string.IsNullOrEmpty(dashboardRs.MemberInformation?.HrAbalance) ? String.Empty : "$" + HelperUtils.FormatDecimalString(AppConstants.FormatUpTo2Decimal, dashboardRs.MemberInformation.HrAbalance);
            // Copays are read by fixed position: 0 primary care, 1 specialist, 2 generic, 3
            // preferred brand, 4 non-preferred brand. Description fills the label and Terms fills
            // the amount; a position the plan does not list stays empty.
            if (dashboardRs.MedicalPlan?.CopayInformation?.Copays != null && (dashboardRs.MedicalPlan?.CopayInformation?.Copays.Length > 0))
            {
                // ElementAtOrDefault returns null past the end of the array, and the ?. before
                // Description and Terms turns that into null. For example, a plan with two copays
                // fills positions 0 and 1 and leaves positions 2 to 4 null.
                PrimaryCarePhysicianCopayName = dashboardRs.MedicalPlan?.CopayInformation?.Copays.ElementAtOrDefault(0)?.Description;
                SpecialistCopayName = dashboardRs.MedicalPlan?.CopayInformation?.Copays.ElementAtOrDefault(1)?.Description;
                GenericCopayName = dashboardRs.MedicalPlan?.CopayInformation?.Copays.ElementAtOrDefault(2)?.Description;
                PreferredCopayName = dashboardRs.MedicalPlan?.CopayInformation?.Copays.ElementAtOrDefault(3)?.Description;
                NonPreferredBrandCopayName = dashboardRs.MedicalPlan?.CopayInformation?.Copays.ElementAtOrDefault(4)?.Description;
                PrimaryCarePhysicianAmount = dashboardRs.MedicalPlan?.CopayInformation?.Copays.ElementAtOrDefault(0)?.Terms;
                SpecialistAmount = dashboardRs.MedicalPlan?.CopayInformation?.Copays.ElementAtOrDefault(1)?.Terms;
                GenericAmount = dashboardRs.MedicalPlan?.CopayInformation?.Copays.ElementAtOrDefault(2)?.Terms;
                PreferredBrandAmount = dashboardRs.MedicalPlan?.CopayInformation?.Copays.ElementAtOrDefault(3)?.Terms;
                NonPreferredBrandAmount = dashboardRs.MedicalPlan?.CopayInformation?.Copays.ElementAtOrDefault(4)?.Terms;
                // The disclaimer is read only inside this branch, so a plan with no copays leaves
                // DisclaimerCopay null.
                DisclaimerCopay = dashboardRs.MedicalPlan?.CopayInformation?.DisclaimerCopay;
                // The brand-name note is added for every plan name that does not begin with the
                // tested prefix, including "n/a" when no name came back. If the plan's own
                // disclaimer is null, string concatenation leaves the note on its own, starting
                // with its two line breaks.
                if (!PlanName.StartsWith("Elevate Medical Plan"))
                {
                    DisclaimerCopay += "\n\nIf you choose a brand name medication when a generic is available, you will be charged the generic copay plus the difference in cost between the brand name and generic.\n";
                }
                // Shows the copays section header; the section itself still starts collapsed from
                // the line above.
                CopaysVisibility = true;
            }
            else
            {
                // With no copays, the section is hidden and forced collapsed, so CopaysClick has
                // nothing visible to expand.
                CopaysVisibility = false;
                IsCopaysViewVisibility = false;
            }
            // Null when member information is missing, through the ?. access.
            CoveredDependentList = memberInformation?.CoveredDependents;
            // Depends on HraVisible, so it must run after the HRA lines above.
            DependentsBgColor = HraVisible ? AppConstants.InfoBgColor : AppConstants.WhiteColor;

            // Created before the guard below so every data object exists whichever branch runs.
            FamilyDeductibleData = new AccumulatorDisplayData();
            IndividualDeductibleData = new AccumulatorDisplayData();
            IndividualInNetworkOutOfPocketMaximumData = new AccumulatorDisplayData();
            IndividualOutOfNetworkOutOfPocketMaximumData = new AccumulatorDisplayData();
            IndividualInNetworkDeductibleData = new AccumulatorDisplayData();
            IndividualOutOfNetworkDeductibleData = new AccumulatorDisplayData();
            FamilyInNetworkOutOfPocketMaximumData = new AccumulatorDisplayData();
            FamilyOutOfNetworkOutOfPocketMaximumData = new AccumulatorDisplayData();
            FamilyInNetworkDeductibleData = new AccumulatorDisplayData();
            FamilyOutOfNetworkDeductible = new AccumulatorDisplayData();

            // Font size 14 on iOS, 16 on Android and 14 on any other platform. Every span that
            // AddSpentText builds uses it.
            int fontSize = Device.RuntimePlatform == Device.iOS ? 14 : (Device.RuntimePlatform == Device.Android ? 16 : 14);

            // The whole accumulator block is skipped when the plan has no accumulators or the
            // Medicare status is exactly "A, B". The data objects then keep the state of a freshly
            // constructed AccumulatorDisplayData, and the disclaimer stays hidden.
            if (dashboardRs.MedicalPlan?.Accumulators == null || dashboardRs.MedicalPlan.Accumulators.Count <= 0 || MedicareStatus.Equals("A, B"))
            {
                AccumulatorDisclaimerIsVisible = false;
            }
            else
            {
                // Each accumulator is fetched by its AccumulatorEnums value and handed to its own
                // Set method. The calls can run in any order because each one writes a different
                // display object and only reads PlanName and CoverageType.
                SetFamilyDeductibleData(dashboardRs.MedicalPlan.GetAccumulator(AccumulatorEnums.FamilyDeductible), fontSize);
                SetIndividualDeductibleData(dashboardRs.MedicalPlan.GetAccumulator(AccumulatorEnums.IndividualDeductible), fontSize);
                SetIndividualInNetworkOutOfPocketMaximum(dashboardRs.MedicalPlan.GetAccumulator(AccumulatorEnums.IndividualInNetworkOutOfPocketMaximum), fontSize);
                SetIndividualOutOfNetworkOutOfPocketMaximum(dashboardRs.MedicalPlan.GetAccumulator(AccumulatorEnums.IndividualOutOfNetworkOutOfPocketMaximum), fontSize);
                SetIndividualInNetworkDeductibleData(dashboardRs.MedicalPlan.GetAccumulator(AccumulatorEnums.IndividualInNetworkDeductible), fontSize);
                SetIndividualOutOfNetworkDeductibleData(dashboardRs.MedicalPlan.GetAccumulator(AccumulatorEnums.IndividualOutOfNetworkDeductible), fontSize);
                SetFamilyInNetworkOutOfPocketData(dashboardRs.MedicalPlan.GetAccumulator(AccumulatorEnums.FamilyInNetworkOutOfPocketMaximum), fontSize);
                SetFamilyOutOfNetworkOutOfPocketData(dashboardRs.MedicalPlan.GetAccumulator(AccumulatorEnums.FamilyOutOfNetworkOutOfPocketMaximum), fontSize);
                SetFamilyInNetworkDeductible(dashboardRs.MedicalPlan.GetAccumulator(AccumulatorEnums.FamilyInNetworkDeductible), fontSize);
                SetFamilyOutOfNetworkDeductible(dashboardRs.MedicalPlan.GetAccumulator(AccumulatorEnums.FamilyOutOfNetworkDeductible), fontSize);
                // The disclaimer shows whenever this branch runs, even if every single accumulator
                // ends up hidden.
                AccumulatorDisclaimerIsVisible = true;
            }
        }

        /// <summary>
        /// Shown only for the four standard and high option plan names, and only when coverage is
        /// anything but "Self Only". Any other plan name hides it. A listed plan with "Self Only"
        /// coverage leaves IsVisible and AccFormattedString as they were, although PlanId, Name and
        /// Progress are still filled.
        /// </summary>
        private void SetFamilyDeductibleData(Accumulator accumulator, int fontSize)
        {
            if (!IsAccummulatorVisible(accumulator))
            {
                FamilyDeductibleData.IsVisible = false;
            }
            else
            {
                FamilyDeductibleData.PlanId = accumulator.ID;
                FamilyDeductibleData.Name = accumulator.Name;
                // A missing percentage shows as an empty bar rather than failing; the bar takes 0 to 1.
                FamilyDeductibleData.Progress = (accumulator.ProgressPercent ?? 0) / 100;
                // The case labels are compared exactly and case-sensitively against PlanName, so
                // any variation in the returned name falls to the default branch.
                switch (PlanName)
                {
                    case "Standard Option Medical FEHB":
                    case "Standard Option Medical MC A FEHB":
                    case "High Option Medical FEHB":
                    case "High Option Medical MC A FEHB":
                        {
                            if (!CoverageType.Equals("Self Only"))
                            {
                                FamilyDeductibleData.IsVisible = true;
                                FamilyDeductibleData.AccFormattedString = AddSpentText(accumulator.ProgressPercent, accumulator.Progress, accumulator.Total, fontSize);
                            }
                        }
                        break;

                    default:
                        {
                            FamilyDeductibleData.IsVisible = false;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Unlike the other Set methods, this switch has no default branch. A plan outside the four
        /// standard and high option names leaves IsVisible untouched instead of setting it to
        /// false. For the four listed names it shows regardless of coverage type.
        /// </summary>
        private void SetIndividualDeductibleData(Accumulator accumulator, int fontSize)
        {
            if (!IsAccummulatorVisible(accumulator))
            {
                IndividualDeductibleData.IsVisible = false;
            }
            else
            {
                IndividualDeductibleData.PlanId = accumulator.ID;
                IndividualDeductibleData.Name = accumulator.Name;
                // Converts the percentage the same way as the family deductible, with a null
                // percent treated as 0.
                IndividualDeductibleData.Progress = (accumulator.ProgressPercent ?? 0) / 100;

                switch (PlanName)
                {
                    case "Standard Option Medical FEHB":
                    case "Standard Option Medical MC A FEHB":
                    case "High Option Medical FEHB":
                    case "High Option Medical MC A FEHB":
                        {
                            IndividualDeductibleData.IsVisible = true;
                            IndividualDeductibleData.AccFormattedString = AddSpentText(accumulator.ProgressPercent, accumulator.Progress, accumulator.Total, fontSize);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Shown for all twelve listed plan names with no coverage check, so a "Self Only" member
        /// sees it too. Any unlisted name, including "n/a", hides it.
        /// </summary>
        private void SetIndividualInNetworkOutOfPocketMaximum(Accumulator accumulator, int fontSize)
        {
            if (!IsAccummulatorVisible(accumulator))
            {
                IndividualInNetworkOutOfPocketMaximumData.IsVisible = false;
            }
            else
            {
                IndividualInNetworkOutOfPocketMaximumData.PlanId = accumulator.ID;
                IndividualInNetworkOutOfPocketMaximumData.Name = accumulator.Name;
                IndividualInNetworkOutOfPocketMaximumData.Progress = (accumulator.ProgressPercent ?? 0) / 100;

                switch (PlanName)
                {
                    case "HDHP Option Medical HRA FEHB":
                    case "HDHP Option Medical HSA FEHB":
                    case "HDHP Option Medical Unknown Reimbursement FEHB":
                    case "HDHP Option Medical MC A FEHB":
                    case "Standard Option Medical FEHB":
                    case "Standard Option Medical MC A FEHB":
                    case "High Option Medical FEHB":
                    case "High Option Medical MC A FEHB":
                    case "Elevate Medical Plan":
                    case "Elevate Medical Plan MCA":
                    case "Elevate Plus Medical Plan":
                    case "Elevate Plus Medical Plan MCA":
                        {
                            IndividualInNetworkOutOfPocketMaximumData.AccFormattedString = AddSpentText(accumulator.ProgressPercent, accumulator.Progress, accumulator.Total, fontSize);
                            IndividualInNetworkOutOfPocketMaximumData.IsVisible = true;
                        }
                        break;

                    default:
                        {
                            IndividualInNetworkOutOfPocketMaximumData.IsVisible = false;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Same twelve plan names and same rules as the in-network maximum, but it writes the
        /// out-of-network display object.
        /// </summary>
        private void SetIndividualOutOfNetworkOutOfPocketMaximum(Accumulator accumulator, int fontSize)
        {
            if (!IsAccummulatorVisible(accumulator))
            {
                IndividualOutOfNetworkOutOfPocketMaximumData.IsVisible = false;
            }
            else
            {
                IndividualOutOfNetworkOutOfPocketMaximumData.PlanId = accumulator.ID;
                IndividualOutOfNetworkOutOfPocketMaximumData.Name = accumulator.Name;
                IndividualOutOfNetworkOutOfPocketMaximumData.Progress = (accumulator.ProgressPercent ?? 0) / 100;

                switch (PlanName)
                {
                    case "HDHP Option Medical HRA FEHB":
                    case "HDHP Option Medical HSA FEHB":
                    case "HDHP Option Medical Unknown Reimbursement FEHB":
                    case "HDHP Option Medical MC A FEHB":
                    case "Standard Option Medical FEHB":
                    case "Standard Option Medical MC A FEHB":
                    case "High Option Medical FEHB":
                    case "High Option Medical MC A FEHB":
                    case "Elevate Medical Plan":
                    case "Elevate Medical Plan MCA":
                    case "Elevate Plus Medical Plan":
                    case "Elevate Plus Medical Plan MCA":
                        {
                            IndividualOutOfNetworkOutOfPocketMaximumData.AccFormattedString = AddSpentText(accumulator.ProgressPercent, accumulator.Progress, accumulator.Total, fontSize);
                            IndividualOutOfNetworkOutOfPocketMaximumData.IsVisible = true;
                        }
                        break;

                    default:
                        {
                            IndividualOutOfNetworkOutOfPocketMaximumData.IsVisible = false;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// For the four HDHP names it shows only with "Self Only" coverage; other coverage leaves
        /// IsVisible as it was. The next two names show it whatever the coverage. The two plus
        /// variants and every other name fall to default and hide it.
        /// </summary>
        private void SetIndividualInNetworkDeductibleData(Accumulator accumulator, int fontSize)
        {
            if (!IsAccummulatorVisible(accumulator))
            {
                IndividualInNetworkDeductibleData.IsVisible = false;
            }
            else
            {
                IndividualInNetworkDeductibleData.PlanId = accumulator.ID;
                IndividualInNetworkDeductibleData.Name = accumulator.Name;
                IndividualInNetworkDeductibleData.Progress = (accumulator.ProgressPercent ?? 0) / 100;

                switch (PlanName)
                {
                    case "HDHP Option Medical HRA FEHB":
                    case "HDHP Option Medical HSA FEHB":
                    case "HDHP Option Medical Unknown Reimbursement FEHB":
                    case "HDHP Option Medical MC A FEHB":
                        {
                            // The check uses Equals on the "n/a"-defaulted CoverageType, so a
                            // missing coverage value counts as not "Self Only".
                            if (CoverageType.Equals("Self Only"))
                            {
                                IndividualInNetworkDeductibleData.AccFormattedString = AddSpentText(accumulator.ProgressPercent, accumulator.Progress, accumulator.Total, fontSize);
                                IndividualInNetworkDeductibleData.IsVisible = true;
                            }
                        }
                        break;

                    case "Elevate Medical Plan":
                    case "Elevate Medical Plan MCA":
                        {
                            IndividualInNetworkDeductibleData.AccFormattedString = AddSpentText(accumulator.ProgressPercent, accumulator.Progress, accumulator.Total, fontSize);
                            IndividualInNetworkDeductibleData.IsVisible = true;
                        }
                        break;

                    default:
                        {
                            IndividualInNetworkDeductibleData.IsVisible = false;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Same rules as the in-network version, except that all four names in the second group
        /// show it, plus variants included.
        /// </summary>
        private void SetIndividualOutOfNetworkDeductibleData(Accumulator accumulator, int fontSize)
        {
            if (!IsAccummulatorVisible(accumulator))
            {
                IndividualOutOfNetworkDeductibleData.IsVisible = false;
            }
            else
            {
                IndividualOutOfNetworkDeductibleData.PlanId = accumulator.ID;
                IndividualOutOfNetworkDeductibleData.Name = accumulator.Name;
                IndividualOutOfNetworkDeductibleData.Progress = (accumulator.ProgressPercent ?? 0) / 100;

                switch (PlanName)
                {
                    case "HDHP Option Medical HRA FEHB":
                    case "HDHP Option Medical HSA FEHB":
                    case "HDHP Option Medical Unknown Reimbursement FEHB":
                    case "HDHP Option Medical MC A FEHB":
                        {
                            if (CoverageType.Equals("Self Only"))
                            {
                                IndividualOutOfNetworkDeductibleData.AccFormattedString = AddSpentText(accumulator.ProgressPercent, accumulator.Progress, accumulator.Total, fontSize);
                                IndividualOutOfNetworkDeductibleData.IsVisible = true;
                            }
                        }
                        break;

                    case "Elevate Medical Plan":
                    case "Elevate Medical Plan MCA":
                    case "Elevate Plus Medical Plan":
                    case "Elevate Plus Medical Plan MCA":
                        {
                            IndividualOutOfNetworkDeductibleData.AccFormattedString = AddSpentText(accumulator.ProgressPercent, accumulator.Progress, accumulator.Total, fontSize);
                            IndividualOutOfNetworkDeductibleData.IsVisible = true;
                        }
                        break;

                    default:
                        {
                            IndividualOutOfNetworkDeductibleData.IsVisible = false;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// All twelve names qualify, but only for coverage other than "Self Only". A listed plan
        /// with "Self Only" coverage leaves IsVisible untouched, and unlisted names hide it.
        /// </summary>
        private void SetFamilyInNetworkOutOfPocketData(Accumulator accumulator, int fontSize)
        {
            if (!IsAccummulatorVisible(accumulator))
            {
                FamilyInNetworkOutOfPocketMaximumData.IsVisible = false;
            }
            else
            {
                FamilyInNetworkOutOfPocketMaximumData.PlanId = accumulator.ID;
                FamilyInNetworkOutOfPocketMaximumData.Name = accumulator.Name;
                FamilyInNetworkOutOfPocketMaximumData.Progress = (accumulator.ProgressPercent ?? 0) / 100;

                switch (PlanName)
                {
                    case "HDHP Option Medical HRA FEHB":
                    case "HDHP Option Medical HSA FEHB":
                    case "HDHP Option Medical Unknown Reimbursement FEHB":
                    case "HDHP Option Medical MC A FEHB":
                    case "Standard Option Medical FEHB":
                    case "Standard Option Medical MC A FEHB":
                    case "High Option Medical FEHB":
                    case "High Option Medical MC A FEHB":
                    case "Elevate Medical Plan":
                    case "Elevate Medical Plan MCA":
                    case "Elevate Plus Medical Plan":
                    case "Elevate Plus Medical Plan MCA":
                        {
                            // A missing coverage value becomes "n/a", which is not "Self Only", so
                            // the family figure is shown in that case.
                            if (!CoverageType.Equals("Self Only"))
                            {
                                FamilyInNetworkOutOfPocketMaximumData.AccFormattedString = AddSpentText(accumulator.ProgressPercent, accumulator.Progress, accumulator.Total, fontSize);
                                FamilyInNetworkOutOfPocketMaximumData.IsVisible = true;
                            }
                        }
                        break;

                    default:
                        {
                            FamilyInNetworkOutOfPocketMaximumData.IsVisible = false;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Same twelve names and the same family-only rule as the in-network family maximum,
        /// writing the out-of-network display object.
        /// </summary>
        private void SetFamilyOutOfNetworkOutOfPocketData(Accumulator accumulator, int fontSize)
        {
            if (!IsAccummulatorVisible(accumulator))
            {
                FamilyOutOfNetworkOutOfPocketMaximumData.IsVisible = false;
            }
            else
            {
                FamilyOutOfNetworkOutOfPocketMaximumData.PlanId = accumulator.ID;
                FamilyOutOfNetworkOutOfPocketMaximumData.Name = accumulator.Name;
                FamilyOutOfNetworkOutOfPocketMaximumData.Progress = (accumulator.ProgressPercent ?? 0) / 100;

                switch (PlanName)
                {
                    case "HDHP Option Medical HRA FEHB":
                    case "HDHP Option Medical HSA FEHB":
                    case "HDHP Option Medical Unknown Reimbursement FEHB":
                    case "HDHP Option Medical MC A FEHB":
                    case "Standard Option Medical FEHB":
                    case "Standard Option Medical MC A FEHB":
                    case "High Option Medical FEHB":
                    case "High Option Medical MC A FEHB":
                    case "Elevate Medical Plan":
                    case "Elevate Medical Plan MCA":
                    case "Elevate Plus Medical Plan":
                    case "Elevate Plus Medical Plan MCA":
                        {
                            if (!CoverageType.Equals("Self Only"))
                            {
                                FamilyOutOfNetworkOutOfPocketMaximumData.AccFormattedString = AddSpentText(accumulator.ProgressPercent, accumulator.Progress, accumulator.Total, fontSize);
                                FamilyOutOfNetworkOutOfPocketMaximumData.IsVisible = true;
                            }
                        }
                        break;

                    default:
                        {
                            FamilyOutOfNetworkOutOfPocketMaximumData.IsVisible = false;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Only the four HDHP names and the two base names of the second group qualify, and only
        /// for family coverage. The plus variants and the standard and high option names hide it.
        /// </summary>
        private void SetFamilyInNetworkDeductible(Accumulator accumulator, int fontSize)
        {
            if (!IsAccummulatorVisible(accumulator))
            {
                FamilyInNetworkDeductibleData.IsVisible = false;
            }
            else
            {
                FamilyInNetworkDeductibleData.PlanId = accumulator.ID;
                FamilyInNetworkDeductibleData.Name = accumulator.Name;
                FamilyInNetworkDeductibleData.Progress = (accumulator.ProgressPercent ?? 0) / 100;

                switch (PlanName)
                {
                    case "HDHP Option Medical HRA FEHB":
                    case "HDHP Option Medical HSA FEHB":
                    case "HDHP Option Medical Unknown Reimbursement FEHB":
                    case "HDHP Option Medical MC A FEHB":
                    case "Elevate Medical Plan":
                    case "Elevate Medical Plan MCA":
                        {
                            if (!CoverageType.Equals("Self Only"))
                            {
                                FamilyInNetworkDeductibleData.AccFormattedString = AddSpentText(accumulator.ProgressPercent, accumulator.Progress, accumulator.Total, fontSize);
                                FamilyInNetworkDeductibleData.IsVisible = true;
                            }
                        }
                        break;

                    default:
                        {
                            FamilyInNetworkDeductibleData.IsVisible = false;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// The four HDHP names and all four names of the second group qualify, for coverage other
        /// than "Self Only"; everything else hides it.
        /// </summary>
        private void SetFamilyOutOfNetworkDeductible(Accumulator accumulator, int fontSize)
        {
            if (!IsAccummulatorVisible(accumulator))
            {
                FamilyOutOfNetworkDeductible.IsVisible = false;
            }
            else
            {
                FamilyOutOfNetworkDeductible.PlanId = accumulator.ID;
                FamilyOutOfNetworkDeductible.Name = accumulator.Name;
                FamilyOutOfNetworkDeductible.Progress = (accumulator.ProgressPercent ?? 0) / 100;

                switch (PlanName)
                {
                    case "HDHP Option Medical HRA FEHB":
                    case "HDHP Option Medical HSA FEHB":
                    case "HDHP Option Medical Unknown Reimbursement FEHB":
                    case "HDHP Option Medical MC A FEHB":
                    case "Elevate Medical Plan":
                    case "Elevate Medical Plan MCA":
                    case "Elevate Plus Medical Plan":
                    case "Elevate Plus Medical Plan MCA":
                        {
                            if (!CoverageType.Equals("Self Only"))
                            {
                                FamilyOutOfNetworkDeductible.AccFormattedString = AddSpentText(accumulator.ProgressPercent, accumulator.Progress, accumulator.Total, fontSize);
                                FamilyOutOfNetworkDeductible.IsVisible = true;
                            }
                        }
                        break;
                    default:
                        {
                            FamilyOutOfNetworkDeductible.IsVisible = false;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Builds the "You have spent $X out of Y." sentence as styled spans. Null progress values
        /// become 0 first. The spent amount is formatted with up to two decimals and the total with
        /// FormatUpTo2DecimalNoCents, both through HelperUtils. The total arrives as a string and
        /// is passed straight to the formatter. familyPlan only switches the opening words to "Your
        /// family has ".
        /// </summary>
        private FormattedString AddSpentText(double? progressPercent, double? progress, string total, int fontSize, bool familyPlan = false)
        {
            var formattedString = new FormattedString();
            var opening = familyPlan ? "Your family has " : "You have ";

            // Defaulting to 0 keeps ToString and the comparison below from seeing null; a missing
            // spent amount is formatted from "0".
            progress = progress ?? 0;
            progressPercent = progressPercent ?? 0;
            // The cast truncates toward zero. A percent of 100.6 becomes 100 and takes the
            // single-colour branch, while 99.9 becomes 99 and takes the three-span branch.
            if ((int)progressPercent == 100)
            {
                // At exactly 100 percent, the whole sentence is one plain span in
                // ProgressFullColor.
                formattedString.Spans.Add(new Span
                {
                    Text = opening + "spent $" + HelperUtils.FormatDecimalString(AppConstants.FormatUpTo2Decimal, progress.ToString()) + " out of " + HelperUtils.FormatDecimalString(AppConstants.FormatUpTo2DecimalNoCents, total) + ".",
                    ForegroundColor = AppConstants.ProgressFullColor,
                    FontAttributes = FontAttributes.None,
                    FontSize = fontSize
                });
            }
            else
            {
                // Below 100 percent, the sentence is split into three spans: black opening, bold
                // LogoColor "spent" amount, then black " out of" total. Only the middle part is
                // emphasised.
                formattedString.Spans.Add(new Span { Text = opening, ForegroundColor = Color.Black, FontAttributes = FontAttributes.None, FontSize = fontSize });
                formattedString.Spans.Add(new Span { Text = "spent $" + HelperUtils.FormatDecimalString(AppConstants.FormatUpTo2Decimal, progress.ToString()), ForegroundColor = AppConstants.LogoColor, FontAttributes = FontAttributes.Bold, FontSize = fontSize });
                formattedString.Spans.Add(new Span { Text = " out of " + HelperUtils.FormatDecimalString(AppConstants.FormatUpTo2DecimalNoCents, total) + ".", ForegroundColor = Color.Black, FontAttributes = FontAttributes.None, FontSize = fontSize });
            }

            return formattedString;
        }

        /// <summary>
        /// An accumulator counts as displayable only when its Total is non-empty and is not the
        /// string "0.0". The comparison is textual, so other spellings of zero still pass.
        /// </summary>
        private bool IsAccummulatorVisible(Accumulator accumulator)
        {
            if (string.IsNullOrEmpty(accumulator.Total) || accumulator.Total.Equals("0.0"))
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Each read of this property returns a new Command that flips the plan information
        /// section. The caret is set before the visibility flag, so caret_down.png always goes with
        /// an expanded section.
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
        /// Same toggle pattern as PlanInformationClick, applied to the copays caret and section.
        /// </summary>
        public Command CopaysClick
        {
            get
            {
                return new Command(() =>
                {
                    if (IsCopaysViewVisibility)
                    {
                        CopaysArrow = "caret_right.png";
                        IsCopaysViewVisibility = false;
                    }
                    else
                    {
                        CopaysArrow = "caret_down.png";
                        IsCopaysViewVisibility = true;
                    }
                });
            }
        }

        /// <summary>
        /// Takes an int plan id, such as an AccumulatorDisplayData.PlanId, and looks up the title
        /// and message in the two AppConstants dictionaries.
        /// </summary>
        public Command AccumulatorInfoCommand
        {
            get
            {
                return new Command<int>((planId) =>
                {
                    string title;
                    // When the id has no entry, TryGetValue leaves title or message null, and that
                    // null is still passed to ShowToastMessage.
                    AppConstants.AccumulatorHelpTxtTitle.TryGetValue(planId, out title);
                    string message;
                    AppConstants.AccumulatorHelpTxt.TryGetValue(planId, out message);

                    ShowToastMessage(title, message);
                });
            }
        }
    }
}
