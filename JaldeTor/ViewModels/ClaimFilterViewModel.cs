using System;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Input;
using JaldeTor.Helpers;
using JaldeTor.Models;
using Xamarin.Forms;

namespace JaldeTor.ViewModels
{
    class ClaimFilterViewModel : BaseViewModel
    {
        #region Fields
        /// <summary>
        /// Default custom range runs from 18 months before today up to today. ClearFilters resets
        /// the pickers and service dates to this pair, and CustomDateRangeIsChecked treats an
        /// unchanged pair as "no date filter". Both values are fixed when the view model is built.
        /// </summary>
        private readonly DateTime _defaultMinimumDate = DateTime.Today.AddMonths(-18);
        private readonly DateTime _defaultMaximumDate = DateTime.Today;
        private bool _viewClaimsButtonEnabled;
        private string _viewClaimsButtonMessage;
        private bool _clearAllIsEnabled;
        private bool _planTypeIsVisible;
        private bool _memberIsVisible;
        private bool _fromDatePickerIsOpen;
        private bool _toDatePickerIsOpen;
        private bool _dateOfServiceFromToIsEnabled;
        /// <summary>
        /// The plan, date, count and dependent properties pass fields of this object by ref to
        /// SetProperty, so every change is written straight into the settings the caller passed in
        /// rather than into a copy held here.
        /// </summary>
        private readonly ClaimFilterSettings _filterSettings;
        #endregion

        #region Constructor
        /// <summary>
        /// Visibility is worked out before any command exists, and SetPlanTypeVisibility reads
        /// App.DashboardRs, so the dashboard data must already be loaded. Nothing is filtered here;
        /// InitFilter or a later property change does that.
        /// </summary>
        public ClaimFilterViewModel(ref ClaimFilterSettings filterSettings)
        {
            _filterSettings = filterSettings;
            SetPlanTypeVisibility();
            SetMemberVisibility();

            // The second lambda is the CanExecute check, so closing is only possible while
            // ViewClaimsButtonEnabled is true. Unlike CancelFilterPage, closing keeps the current
            // filter choices.
            CloseFilterPage = new Command(
                async () =>
                {
                    App.ExtendSession();
                    await Application.Current.MainPage.Navigation.PopModalAsync(true);
                },
                () => ViewClaimsButtonEnabled);

            ShowFromDatePicker = new Command(() =>
            {
                App.ExtendSession();
                FromDatePickerIsOpen = true;
            });

            ShowToDatePicker = new Command(() =>
            {
                App.ExtendSession();
                ToDatePickerIsOpen = true;
            });
        }
        #endregion

        #region Close Command
        /// <summary>
        /// The setter does not raise a property change. It asks CloseFilterPage to re-run its
        /// CanExecute check, and that is how the bound button becomes enabled or disabled. The ?.
        /// skips the call if the command has not been assigned yet.
        /// </summary>
        public bool ViewClaimsButtonEnabled
        {
            get => _viewClaimsButtonEnabled;
            set
            {
                _viewClaimsButtonEnabled = value;
                (CloseFilterPage as Command)?.ChangeCanExecute();
            }
        }

        public string ViewClaimsButtonMessage
        {
            get => _viewClaimsButtonMessage;
            set => SetProperty(ref _viewClaimsButtonMessage, value);
        }
        #endregion

        #region Plan Type Properties
        public bool MedicalPlanIsChecked
        {
            get => _filterSettings.MedicalPlan;
            // The count is set before filtering because FilterClaims reads FilterCount to enable
            // Clear All and to choose the button message.
            set => SetProperty(ref _filterSettings.MedicalPlan, value, onChanged: () =>
            {
                FilterCount = CountFilters();
                FilterClaims();
            });
        }

        public bool DentalPlanIsChecked
        {
            get => _filterSettings.DentalPlan;
            set => SetProperty(ref _filterSettings.DentalPlan, value, onChanged: () =>
            {
                FilterCount = CountFilters();
                FilterClaims();
            });
        }
        #endregion

        #region Clear All Filters
        public bool ClearAllIsEnabled
        {
            get => _clearAllIsEnabled;
            set => SetProperty(ref _clearAllIsEnabled, value);
        }
        #endregion

        #region Visibilities
        public bool PlanTypeIsVisible
        {
            get => _planTypeIsVisible;
            set => SetProperty(ref _planTypeIsVisible, value);
        }

        public bool MemberIsVisible
        {
            get => _memberIsVisible;
            set => SetProperty(ref _memberIsVisible, value);
        }
        #endregion

        #region Filter by Date Range Properties
        /// <summary>
        /// Each preset stores its own flag but acts only when it becomes true, setting the service
        /// range to today minus 30 days through today. Unchecking leaves the service dates where
        /// they were until another choice replaces them.
        /// </summary>
        public bool ThirtyDaysIsChecked
        {
            get => _filterSettings.ThirtyDaysIsChecked;
            set => SetProperty(ref _filterSettings.ThirtyDaysIsChecked, value,
                onChanged: () =>
                {
                    FilterOnDateRange(value, DateTime.Today.AddDays(-30), DateTime.Today);
                });
        }

        public bool SixtyDaysIsChecked
        {
            get => _filterSettings.SixtyDaysIsChecked;
            set => SetProperty(ref _filterSettings.SixtyDaysIsChecked, value,
                onChanged: () =>
                {
                    FilterOnDateRange(value, DateTime.Today.AddDays(-60), DateTime.Today);
                });
        }

        public bool NinetyDaysIsChecked
        {
            get => _filterSettings.NinetyDaysIsChecked;
            set => SetProperty(ref _filterSettings.NinetyDaysIsChecked, value,
                onChanged: () =>
                {
                    FilterOnDateRange(value, DateTime.Today.AddDays(-90), DateTime.Today);
                });
        }

        public bool YearToDateIsChecked
        {
            get => _filterSettings.YearToDateIsChecked;
            set => SetProperty(ref _filterSettings.YearToDateIsChecked, value,
                onChanged: () =>
                {
                    // The window here is the twelve months ending today.
                    FilterOnDateRange(value, DateTime.Today.AddMonths(-12), DateTime.Today);
                });
        }

        public bool CustomDateRangeIsChecked
        {
            get => _filterSettings.CustomDateIsChecked;
            // The date pickers follow this flag. When checked, DateRangeSet is false only if both
            // custom dates still equal the defaults, so the untouched 18-month window is not
            // counted as a filter. The custom dates then become the service range and the claims
            // are refiltered. Unchecking changes neither the flag nor the dates.
            set => SetProperty(ref _filterSettings.CustomDateIsChecked, value, onChanged: () =>
            {
                DateOfServiceFromToIsEnabled = value;

                if (value == true && CustomFromDate == _defaultMinimumDate && CustomToDate == _defaultMaximumDate)
                {
                    _filterSettings.DateRangeSet = false;
                }
                else if (value == true)
                {
                    _filterSettings.DateRangeSet = true;
                }

                if (value == true)
                {
                    DateOfServiceFrom = CustomFromDate;
                    DateOfServiceTo = CustomToDate;
                    FilterCount = CountFilters();
                    FilterClaims();
                }
            });
        }

        /// <summary>
        /// CustomFromDate and FromDatePickerDate read and write the same settings field under two
        /// property names. The same holds for CustomToDate and ToDatePickerDate.
        /// </summary>
        public DateTime CustomFromDate
        {
            get => _filterSettings.CustomFromDate;
            set => SetProperty(ref _filterSettings.CustomFromDate, value);
        }

        public DateTime CustomToDate
        {
            get => _filterSettings.CustomToDate;
            set => SetProperty(ref _filterSettings.CustomToDate, value);
        }

        /// <summary>
        /// DateOfServiceFrom and DateOfServiceTo are the bounds FilterClaims applies. The presets,
        /// the custom range and the picker commands all end up setting these two.
        /// </summary>
        public DateTime DateOfServiceFrom
        {
            get => _filterSettings.DateOfServiceFrom;
            set => SetProperty(ref _filterSettings.DateOfServiceFrom, value);
        }

        public DateTime DateOfServiceTo
        {
            get => _filterSettings.DateOfServiceTo;
            set => SetProperty(ref _filterSettings.DateOfServiceTo, value);
        }

        public bool DateOfServiceFromToIsEnabled
        {
            get => _dateOfServiceFromToIsEnabled;
            set => SetProperty(ref _dateOfServiceFromToIsEnabled, value);
        }

        public bool FromDatePickerIsOpen
        {
            get => _fromDatePickerIsOpen;
            set => SetProperty(ref _fromDatePickerIsOpen, value);
        }

        public bool ToDatePickerIsOpen
        {
            get => _toDatePickerIsOpen;
            set => SetProperty(ref _toDatePickerIsOpen, value);
        }

        public DateTime FromDatePickerDate
        {
            get => _filterSettings.CustomFromDate;
            set => SetProperty(ref _filterSettings.CustomFromDate, value);
        }
        public DateTime ToDatePickerDate
        {
            get => _filterSettings.CustomToDate;
            set => SetProperty(ref _filterSettings.CustomToDate, value);
        }

        /// <summary>
        /// The picker limits are tightened by the SetDateOfService commands. Choosing a from date
        /// raises the to picker's minimum, and choosing a to date lowers the from picker's maximum,
        /// so the pickers cannot offer a from date after the to date.
        /// </summary>
        public DateTime FromDatePickerMinimumDate
        {
            get => _filterSettings.FromMinimumDate;
            set => SetProperty(ref _filterSettings.FromMinimumDate, value);
        }

        public DateTime FromDatePickerMaximumDate
        {
            get => _filterSettings.FromMaximumDate;
            set => SetProperty(ref _filterSettings.FromMaximumDate, value);
        }

        public DateTime ToDatePickerMinimumDate
        {
            get => _filterSettings.ToMinimumDate;
            set => SetProperty(ref _filterSettings.ToMinimumDate, value);
        }

        public DateTime ToDatePickerMaximumDate
        {
            get => _filterSettings.ToMaximumDate;
            set => SetProperty(ref _filterSettings.ToMaximumDate, value);
        }
        #endregion

        #region Filter by Member
        public CoveredDependent[] CoveredDependents => _filterSettings.CoveredDependents;
        #endregion

        #region Filter Count
        /// <summary>
        /// Stored in the shared settings without a change notification. FilterClaims and
        /// EnableDisableViewClaimsButton read it from there, which is why callers recount before
        /// filtering.
        /// </summary>
        public int FilterCount
        {
            get => _filterSettings.FilterCount;
            set => _filterSettings.FilterCount = value;
        }
        #endregion

        public ICommand CloseFilterPage { get; set; }

        /// <summary>
        /// Cancelling resets every filter before the modal closes, so choices made on the page are
        /// discarded. A new Command is built each time the property is read.
        /// </summary>
        public ICommand CancelFilterPage => new Command(async () =>
        {
            App.ExtendSession();
            ClearFilters();
            await Application.Current.MainPage.Navigation.PopModalAsync(true);
        });

        public ICommand ClearAllFilters => new Command(() =>
        {
            App.ExtendSession();
            ClearFilters();
        });

        private void ClearFilters()
        {
            // Each setter below fires its change handler, so the claims are refiltered several
            // times during one clear. The count and the list are worked out once more at the end,
            // after the members are deselected.
            DentalPlanIsChecked = false;
            MedicalPlanIsChecked = false;
            ThirtyDaysIsChecked = false;
            SixtyDaysIsChecked = false;
            NinetyDaysIsChecked = false;
            YearToDateIsChecked = false;
            // The custom dates are reset before CustomDateRangeIsChecked is set, so its handler
            // finds the default pair and copies it into the service range.
            CustomFromDate = _defaultMinimumDate;
            CustomToDate = _defaultMaximumDate;
            DateOfServiceFrom = _defaultMinimumDate;
            DateOfServiceTo = _defaultMaximumDate;
            FromDatePickerMinimumDate = _defaultMinimumDate;
            FromDatePickerMaximumDate = _defaultMaximumDate;
            FromDatePickerDate = _defaultMinimumDate;
            ToDatePickerMinimumDate = _defaultMinimumDate;
            ToDatePickerMaximumDate = _defaultMaximumDate;
            ToDatePickerDate = _defaultMaximumDate;
            // A cleared filter still leaves the custom range checked. The default 18-month window
            // therefore stays as the active service range, and older claims are left out even
            // though no filter is counted.
            CustomDateRangeIsChecked = true;
            // Forced to false here whatever the handler above did, so a cleared filter never
            // counts a date range.
            _filterSettings.DateRangeSet = false;

            // Dependents are renumbered 0, 1, 2 and so on in array order, and all are deselected.
            var index = 0;
            foreach (CoveredDependent cd in CoveredDependents)
            {
                cd.Index = index;
                cd.IsSelected = false;
                index++;
            }

            FilterCount = CountFilters();
            FilterClaims();
        }

        /// <summary>
        /// Clears once per settings object, because the flag lives in the shared settings. A later
        /// opening of the page keeps the earlier choices.
        /// </summary>
        public void InitFilter()
        {
            if (!_filterSettings.HasBeenInitialized)
            {
                ClearFilters();
                _filterSettings.HasBeenInitialized = true;
            }
        }

        public ICommand ShowFromDatePicker { get; set; }

        public ICommand ShowToDatePicker { get; set; }

        /// <summary>
        /// Runs when a from date is confirmed. The to picker's minimum is raised first, then the
        /// custom date is stored and the range is marked as set. This happens even if the custom
        /// range is not checked. FilterOnDateRange then recounts and refilters using the stored to
        /// date.
        /// </summary>
        public ICommand SetDateOfServiceFrom => new Command(() =>
        {
            ToDatePickerMinimumDate = FromDatePickerDate;
            CustomFromDate = FromDatePickerDate;
            _filterSettings.DateRangeSet = true;
            FilterOnDateRange(true, FromDatePickerDate, CustomToDate);
            FilterCount = CountFilters();
        });

        /// <summary>
        /// The mirror of SetDateOfServiceFrom. The to date lowers the from picker's maximum and is
        /// applied together with the stored from date.
        /// </summary>
        public ICommand SetDateOfServiceTo => new Command(() =>
        {
            FromDatePickerMaximumDate = ToDatePickerDate;
            CustomToDate = ToDatePickerDate;
            _filterSettings.DateRangeSet = true;
            FilterOnDateRange(true, CustomFromDate, ToDatePickerDate);
            FilterCount = CountFilters();
        });

        /// <summary>
        /// Rebuilds FilteredClaims from StableClaims. The plan, member and date groups are joined
        /// with AND, and choices inside one group are joined with OR. A group with nothing selected
        /// adds no condition. For example, Medical and Dental checked plus one member gives
        /// (medical or dental) and (that member's name) and (date in range).
        /// </summary>
        public void FilterClaims()
        {
            _filterSettings.FilteredClaims.Clear();
            // Uses the count the caller set before calling, not one worked out from the new
            // results.
            ClearAllIsEnabled = _filterSettings.FilterCount > 0;

            // The overall predicate starts from True so each group can be joined with And. The
            // plan and member groups start from False so each selection adds an alternative with
            // Or.
            Expression<Func<Claim, bool>> predicate = PredicateBuilder.True<Claim>();

            // Filter by Plan Type (Medical or Dental)
            if (PlanTypeIsVisible)
            {
                Expression<Func<Claim, bool>> planTypePredicate = PredicateBuilder.False<Claim>();
                if (MedicalPlanIsChecked)
                {
                    planTypePredicate = PredicateBuilder.Or(planTypePredicate,
                        pt => AppConstants.MedicalPlanTypes.Contains(pt.PlanId));
                }
                if (DentalPlanIsChecked)
                {
                    planTypePredicate = PredicateBuilder.Or(planTypePredicate,
                        pt => AppConstants.DentalPlanTypes.Contains(pt.PlanId));
                }
                if (MedicalPlanIsChecked || DentalPlanIsChecked)
                {
                    predicate = predicate.And(planTypePredicate);
                }
            }

            // The member group applies only when there is more than one covered dependent.
            if (MemberIsVisible)
            {
                var selectedCoveredDependents = _filterSettings.CoveredDependents.Where(m => m.IsSelected).ToList();
                
                // Filter by Covered Dependents (Covered Dependents = Logged In User & All Covered Dependents)
                Expression<Func<Claim, bool>> coveredDependentsPredicate = PredicateBuilder.False<Claim>();
                foreach(CoveredDependent member in selectedCoveredDependents)
                {
                    // Claims are matched on first and last name, so two dependents with the same
                    // name select the same claims. Each loop pass captures its own member.
                    coveredDependentsPredicate = PredicateBuilder.Or(coveredDependentsPredicate,
                        m => m.MemberFirstName == member.FirstName && m.MemberLastName == member.LastName);
                }

                if (selectedCoveredDependents.Any())
                {
                    predicate = predicate.And(coveredDependentsPredicate);
                }
            }

            // Filter by Date of Service From/To
            predicate = predicate.And(claim => claim.DateOfService >= DateOfServiceFrom && claim.DateOfService <= DateOfServiceTo);

            // StableClaims is filtered in memory through AsQueryable, and matches are added in
            // their original order.
            var filteredCollection = _filterSettings.StableClaims.AsQueryable().Where(predicate);
            foreach (Claim claim in filteredCollection)
            {
                _filterSettings.FilteredClaims.Add(claim);
            }

            EnableDisableViewClaimsButton();
        }

        /// <summary>
        /// Three results give an enabled button reading "VIEW 3 CLAIMS". No results with no filters
        /// give a disabled "VIEW CLAIMS". No results with at least one counted filter give a
        /// disabled "NO RESULTS FOUND".
        /// </summary>
        private void EnableDisableViewClaimsButton()
        {
            string message = "VIEW CLAIMS";
            bool isEnabled;

            if (_filterSettings.FilteredClaims.Count > 0)
            {
                isEnabled = true;
                message= $"VIEW {_filterSettings.FilteredClaims.Count} CLAIMS";
            }
            else
            {
                isEnabled = false;
            }

            if (_filterSettings.FilterCount > 0 && _filterSettings.FilteredClaims.Count == 0)
            {
                isEnabled = false;
                message = "NO RESULTS FOUND";
            }

            ViewClaimsButtonEnabled = isEnabled;
            ViewClaimsButtonMessage = message;
        }

        private void SetPlanTypeVisibility()
        {
            // DentalPlans?.Length > 0 is false when the array is null, because a lifted comparison
            // with null gives false.
            var medicalPlan = App.DashboardRs.MedicalPlan != null;
            var dentalPlan = App.DashboardRs.DentalPlans?.Length > 0;
            PlanTypeIsVisible = medicalPlan && dentalPlan;
        }

        private void SetMemberVisibility()
        {
            // False when there are no dependents or only one, since filtering by a single member
            // would change nothing.
            MemberIsVisible = CoveredDependents?.Length > 1;
        }

        /// <summary>
        /// Does nothing when the flag is false, so unchecking a preset keeps the current range.
        /// Otherwise it sets the range, marks it as set, recounts and refilters, in that order.
        /// </summary>
        private void FilterOnDateRange(bool dateRangeIsChecked, DateTime fromDate, DateTime toDate)
        {
            App.ExtendSession();
            if (dateRangeIsChecked == true)
            {
                DateOfServiceFrom = fromDate;
                DateOfServiceTo = toDate;
                _filterSettings.DateRangeSet = true;
                FilterCount = CountFilters();
                FilterClaims();
            }
        }

        /// <summary>
        /// Counts groups rather than selections, so the result is between 0 and 3. For example,
        /// Medical and Dental checked count as one, two selected members count as one, and any set
        /// date range counts as one.
        /// </summary>
        public int CountFilters()
        {
            int filterCount = 0;

            if (MedicalPlanIsChecked || DentalPlanIsChecked)
            {
                filterCount++; //Count a Covered By as one selection.
            }

            if (CoveredDependents.Any(d => d.IsSelected))
            {
                filterCount++; //Count a Member as one selection.
            }

            if (_filterSettings.DateRangeSet)
            {
                filterCount++; //Count a Date Range as one selection.
            }

            return filterCount;
        }
    }
}
