/*
 * Shows a claims filter page built on the caller's filter settings: checkbox changes recount and
 * reapply the filters, scrolling extends the session, and leaving the page runs the caller's
 * callback.
 */
using Microsoft.AppCenter.Analytics;
using JaldeTor.Models;
using JaldeTor.ViewModels;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JaldeTor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClaimsFilterPage : BasePage
    {
        private readonly ClaimFilterViewModel _viewModel;

        private readonly Action _callBack;

        public ClaimsFilterPage(ref ClaimFilterSettings filterSettings, Action callback)
        {
            InitializeComponent();
            BindableLayout.SetItemTemplate(CoveredDependentsLayout, CreateDependentItemTemplate());

            // The caller's settings variable is passed by reference straight on to the view model
            // constructor, and the page keeps no reference of its own to it.
            BindingContext = _viewModel = new ClaimFilterViewModel(ref filterSettings);
            FilterScroll.Scrolled += FilterScroll_Scrolled;
            _viewModel.InitFilter();

            _callBack = callback;
        }

        void FilterScroll_Scrolled(object sender, ScrolledEventArgs e)
        {
            // Every scroll event counts as activity, so the session is extended while the user
            // browses the filters.
            App.ExtendSession();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            Analytics.TrackEvent(this.GetType().Name);
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // This runs each time the page disappears, not only once, and callback must be
            // non-null because it is invoked unchecked.
            _callBack.Invoke();
        }

        private void CheckBox_OnCheckedChanged(object sender, Syncfusion.XForms.Buttons.StateChangedEventArgs e)
        {
            // The count is recomputed on every checkbox change, just before the filter is
            // reapplied.
            _viewModel.FilterCount = _viewModel.CountFilters();
            _viewModel.FilterClaims();
        }
    }
}
