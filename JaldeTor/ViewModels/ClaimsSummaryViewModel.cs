/*
 * Loads one page of claims for the signed-in member and keeps two lists: an unchanging master list
 * and the bindable list the view shows. GetClaims fills both lists and the date range, and copies
 * the sorted covered dependents into a shared ClaimFilterSettings object. The filter page gets
 * that same settings object by reference plus RefreshClaims as its callback. When the callback
 * runs, the visible list is rebuilt from the settings' filtered or stable claims, and the
 * filter-count badge is updated. Commands open the filter and claim detail pages modally, and a
 * one-way command dismisses the 18-month notice.
 */
using JaldeTor.Controls;
using JaldeTor.Helpers;
using JaldeTor.Interfaces;
using JaldeTor.Models;
using JaldeTor.Views;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace JaldeTor.ViewModels
{
    /// <summary>
    /// Most property setters write the backing field and then call SetProperty with the same value,
    /// so the new value is stored before change notification is attempted.
    /// </summary>
    internal class ClaimsSummaryViewModel : BaseViewModel
    {
        /// <summary>
        /// The two notice texts differ only by the sentence about spouses and dependents; the
        /// constructor starts with the shorter one.
        /// </summary>
        private const string _18MonthExplanationDependents = "The last 18 months of claims history is available within the application. Your spouse and dependents over 18 years of age must create their own SOLROLIX account to view their claims.";
        private const string _18MonthExplanationNoDependents = "The last 18 months of claims history is available within the application.";

        private bool _hasClaims;
        private bool _noClaimsAvailable;
        /// <summary>
        /// Receives every claim GetClaims loads and is never cleared here, so it keeps the
        /// unfiltered result.
        /// </summary>
        private IList<Claim> _stableClaimsList = new List<Claim>();
        /// <summary>
        /// Starts true so the 18-month notice is visible until the user dismisses it.
        /// </summary>
        private bool _18MonthInformationalVisible = true;
        private bool _18MonthInformationalBoxViewVisible;
        private DateTime _earliestClaimDate;
        private DateTime _latestClaimDate;
        private int _totalClaimCount;
        private string _18MonthInformationalExplanation;
        /// <summary>
        /// Shared with the filter page, which receives this field by reference; the filter page and
        /// RefreshClaims both work on this one instance.
        /// </summary>
        private ClaimFilterSettings _filterSettings = new ClaimFilterSettings();
        private int _filterCount;
        private bool _filterGlyphIsVisible;
        private bool _filterCountFrameIsVisible;
        private string _filterCountLabelText;
        /// <summary>
        /// Its Parent must be a TransitionNavigationPage, or the navigation commands do nothing.
        /// </summary>
        private readonly Page _summaryPage;
        private readonly ILogging _logger = new Logging();

        public ClaimsSummaryViewModel(Page summaryPage)
        {
            _summaryPage = summaryPage;
            Claims = new ObservableCollection<Claim>();
            HideEighteenMonthInformationalCommand = new Command( Hide18MonthInformational );
            FilterGlyphIsVisible = true;
            EighteenMonthInformationalExplanation = _18MonthExplanationNoDependents;
        }

        public bool HasClaims
        {
            get => _hasClaims;

            set
            {
                _hasClaims = value;
                SetProperty(ref _hasClaims, value, nameof( HasClaims ) );
            }
        }

        public bool NoClaimsAvailable
        {
            get => _noClaimsAvailable;

            set
            {
                _noClaimsAvailable = value;
                SetProperty( ref _noClaimsAvailable, value, nameof( NoClaimsAvailable ) );
            }
        }

        /// <summary>
        /// Exposes the live master list rather than a copy.
        /// </summary>
        public IList<Claim> StableClaims => _stableClaimsList;

        /// <summary>
        /// The filtered view of the data; RefreshClaims clears and refills it in place so bindings
        /// keep the same collection.
        /// </summary>
        public ObservableCollection<Claim> Claims { get; set; }

        public bool EighteenMonthInformational
        {
            get => _18MonthInformationalVisible;

            set
            {
                _18MonthInformationalVisible = value;
                SetProperty( ref _18MonthInformationalVisible, value, nameof( EighteenMonthInformational ) );
            }
        }

        public bool EighteenMonthInformationalBoxViewVisible
        {
            get => _18MonthInformationalBoxViewVisible;
            set => SetProperty( ref _18MonthInformationalBoxViewVisible, value,
                nameof( EighteenMonthInformationalBoxViewVisible ) );
        }

        public DateTime EarliestClaimDate
        {
            get => _earliestClaimDate;

            set
            {
                _earliestClaimDate = value;
                SetProperty( ref _earliestClaimDate, value, nameof( EarliestClaimDate ) );
            }
        }

        public DateTime LatestClaimDate
        {
            get => _latestClaimDate;

            set
            {
                _latestClaimDate = value;
                SetProperty( ref _latestClaimDate, value, nameof( LatestClaimDate ) );
            }
        }

        public int TotalClaimCount
        {
            get => _totalClaimCount;

            set
            {
                _totalClaimCount = value;
                SetProperty( ref _totalClaimCount, value, nameof( TotalClaimCount ) );
            }
        }

        public string EighteenMonthInformationalExplanation
        {
            get => _18MonthInformationalExplanation;

            set
            {
                _18MonthInformationalExplanation = value;
                SetProperty( ref _18MonthInformationalExplanation, value, nameof( EighteenMonthInformationalExplanation ) );
            }
        }

        public int FilterCount
        {
            get => _filterCount;

            set
            {
                _filterCount = value;
                SetProperty( ref _filterCount, value, nameof( FilterCount ) );
            }
        }

        public bool FilterGlyphIsVisible
        {
            get => _filterGlyphIsVisible;

            set
            {
                _filterGlyphIsVisible = value;
                SetProperty( ref _filterGlyphIsVisible, value, nameof(FilterGlyphIsVisible) );
            }
        }

        public bool FilterCountFrameIsVisible
        {
            get => _filterCountFrameIsVisible;

            set
            {
                _filterCountFrameIsVisible = value;
                SetProperty( ref _filterCountFrameIsVisible, value, nameof(FilterCountFrameIsVisible) );
            }
        }

        public string FilterCountLabelText
        {
            get => _filterCountLabelText;

            set
            {
                _filterCountLabelText = value;
                SetProperty( ref _filterCountLabelText, value, nameof(FilterCountLabelText) );
            }
        }

        /// <summary>
        /// A new Command is built on each read of the property, so the lambda sees the current
        /// _filterSettings and page parent each time.
        /// </summary>
        public ICommand ShowFilterPage
        {
            get
            {
                return new Command( async () =>
                {
                    App.ExtendSession();

                    // Leaves without navigating when the page is not hosted in a
                    // TransitionNavigationPage, because the transition type can only be set on
                    // that parent.
                    if ( !( _summaryPage.Parent is TransitionNavigationPage parent ) )
                    {
                        return;
                    }

                    parent.TransitionType = TransitionType.SlideFromBottom;
                    // The filter page gets the shared settings and RefreshClaims, so any filter
                    // change it applies is shown here when it calls back.
                    var claimsFilterPage = new ClaimsFilterPage( ref _filterSettings, RefreshClaims );
                    var navPage = new NavigationPage(claimsFilterPage );
                    await Xamarin.Forms.Application.Current.MainPage.Navigation.PushModalAsync( navPage );
                }
                );
            }
        }

        /// <summary>
        /// Takes the tapped claim as the command parameter and shows it in a modal detail page that
        /// slides in from the right.
        /// </summary>
        public ICommand ShowClaimDetailPage
        {
            get
            {
                return new Command<Claim>( async ( pendingClaim ) =>
                {
                    App.ExtendSession();

                    if ( !( _summaryPage.Parent is TransitionNavigationPage parent ) )
                    {
                        return;
                    }

                    parent.TransitionType = TransitionType.SlideFromRight;
                    var claimDetailPage = new ClaimDetailPage( pendingClaim );
                    var navPage = new NavigationPage( claimDetailPage );

                    await Xamarin.Forms.Application.Current.MainPage.Navigation.PushModalAsync( navPage );
                }
                );
            }
        }

        /// <summary>
        /// Only counts 1 to 3 produce a label; zero, negative or larger counts give an empty
        /// string. For example, 2 gives "2" and 4 gives "".
        /// </summary>
        private string MapFilterCountToGlyph( int filterCount )
        {
            var label = string.Empty;

            switch ( filterCount )
            {
                case 1:
                    label = "1";
                    break;
                case 2:
                    label = "2";
                    break;
                case 3:
                    label = "3";
                    break;
            }

            return label;
        }

        /// <summary>
        /// Works one way only: it hides the notice and shows the box view in its place, and nothing
        /// shown here turns the notice back on.
        /// </summary>
        private void Hide18MonthInformational()
        {
            EighteenMonthInformational = false;
            EighteenMonthInformationalBoxViewVisible = !EighteenMonthInformational;
        }

        /// <summary>
        /// Makes up to two attempts and retries only after a certificate-pinning or WAF response. A
        /// success fills the lists and ends the loop; any other error is logged, flagged and not
        /// retried.
        /// </summary>
        public async Task GetClaims()
        {
            var hud = DependencyService.Get<IHud>();
            // One correlation id covers both attempts, so their log entries can be tied together.
            var guid = Guid.NewGuid();
          
            hud.Show();

            for ( var i = 0; i <= 1; i++ )
            {
                // Always asks for page 1 with 25 items, so at most 25 claims are loaded even when
                // the server reports more.
                var claimsList = await DataStore.GetClaims( 1, 25, App.SessionId, guid );

                if ( claimsList.ResponseCode == DataStoreResponseCode.Ok )
                {

                    // Dependents are sorted oldest first (earliest birth date). When member
                    // information is missing, the filter gets an empty array instead of null.
                    _filterSettings.CoveredDependents = App.DashboardRs.MemberInformation?.CoveredDependents
                        .OrderBy(d=>d.Birthdate)
                        .ToArray() ?? Array.Empty<CoveredDependent>();

                    foreach ( var pendingClaim in claimsList.Payload.Claims )
                    {
                        _stableClaimsList.Add( pendingClaim );
                        _filterSettings.StableClaims.Add( pendingClaim );
                        Claims.Add( pendingClaim );
                    }

                    // Claims are appended, not replaced, so the count reflects everything added to
                    // the visible list so far.
                    HasClaims = Claims.Count > 0;
                    NoClaimsAvailable = !HasClaims;
                    // Comes from server pagination, so it can exceed the number of claims actually
                    // loaded; for example, 40 total with 25 shown.
                    TotalClaimCount = claimsList.Payload.Pagination.TotalCount;
                    CalculateClaimDateRange();
                    hud.Dismiss();
                    break;
                }

                switch (claimsList.ResponseCode)
                {
                    // The security warning appears at most once per app run because the App flag
                    // is set whether or not it was shown this time.
                    case DataStoreResponseCode.CertPinning:
                        if ( !App.CertPinningWarningHasShown )
                        {
                            await DisplayMessage(
                                "Warning. An issue has been detected with your device.The security, performance or reliability of this mobile application may be negatively impacted.",
                                "Security Warning", "OK"
                            );
                        }

                        App.CertPinningWarningHasShown = true;
                        break;
                    case DataStoreResponseCode.WafError:
                        var wafDisplayMessage = HelperUtils.WafMessageFormatter( claimsList.ResponseMessage,
                            "Something's not working right" );
                        await DisplayMessage( wafDisplayMessage.Message, wafDisplayMessage.MessageTitle, "OK" );
                        break;
                    // Any other failure sets the page's error state and text and logs the API
                    // errors with the correlation id. The loop then stops without a retry.
                    default:
                        var apiError = HelperUtils.GetApiErrors( claimsList.ApiErrors );

                        var loggingArgs = new LoggingEventArgs
                        {
                            SessionId = App.SessionId,
                            CorrelationId = guid,
                            Message = claimsList.ResponseMessage + " API Errors: " + apiError,
                            Method = nameof(GetClaims)
                        };

                        IsErrorOccurred = true;
                        ErrorMessage = "We apologize for the inconvenience. There was a problem retrieving your member and plan information. Most functionality in the app will not be available until you log out and log in again.";
                        _logger.LogError( loggingArgs );
                        break;
                }

                // check if we need to retry data call
                if ( claimsList.ResponseCode != DataStoreResponseCode.CertPinning && claimsList.ResponseCode != DataStoreResponseCode.WafError )
                {
                    // Stops after a non-retryable error. CertPinning and WafError fall through to
                    // a second attempt, and after the second try the loop ends anyway.
                    break;
                }
            }

            // Closes the progress indicator on every exit path, including after two failed
            // attempts.
            hud.Dismiss();
        }

        /// <summary>
        /// With no claims, both dates keep their previous values, which is DateTime's default if
        /// nothing was ever loaded.
        /// </summary>
        private void CalculateClaimDateRange()
        {
            if ( Claims.Count > 0 )
            {
                EarliestClaimDate = Claims.Min( dos=>dos.DateOfService );
                LatestClaimDate = Claims.Max( dos => dos.DateOfService );
            }
        }

        /// <summary>
        /// Called by the filter page after it updates the shared settings; reads FilterCount,
        /// FilteredClaims and StableClaims from that object.
        /// </summary>
        private void RefreshClaims()
        {
            FilterCount = _filterSettings.FilterCount;
            FilterCountLabelText = MapFilterCountToGlyph( _filterSettings.FilterCount );

            // Any active filter replaces the plain filter glyph with the count badge; zero filters
            // bring the glyph back.
            if ( _filterSettings.FilterCount > 0 )
            {
                FilterGlyphIsVisible = false;
                FilterCountFrameIsVisible = true;
            }
            else
            {
                FilterGlyphIsVisible = true;
                FilterCountFrameIsVisible = false;
            }

            // Clearing and refilling the same collection lets bound views update without swapping
            // the collection instance.
            Claims.Clear();
            
            // An empty filtered list falls back to every stable claim, whether or not any filter
            // is active.
            if ( _filterSettings.FilteredClaims.Count > 0 )
            {
                foreach ( var pendingClaim in _filterSettings.FilteredClaims )
                {
                    Claims.Add( pendingClaim );
                }
            }
            else
            {
                foreach ( var claim in _filterSettings.StableClaims )
                {
                    Claims.Add( claim );
                }
            }
        }

        /// <summary>
        /// Set once in the constructor to Hide18MonthInformational.
        /// </summary>
        public ICommand HideEighteenMonthInformationalCommand { get; }
    }
}
