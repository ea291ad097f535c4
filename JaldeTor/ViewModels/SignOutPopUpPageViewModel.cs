/*
 * Backs a sign-out confirmation popup shown modally over another page. Confirming resets the
 * session timeout, clears the stored logged-in flag, closes the popup and makes a new LoginPage
 * the root of the main navigation. Cancelling only closes the popup. Both commands run their work
 * through Device.BeginInvokeOnMainThread because they navigate.
 */
using JaldeTor.Helpers;
using JaldeTor.Models;
using JaldeTor.Services;
using JaldeTor.Views;
using System;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace JaldeTor.ViewModels
{
    [Preserve(AllMembers = true)]
    public class SignOutPopUpPageViewModel : BaseViewModel
    {
        readonly Page _page;

        public SignOutPopUpPageViewModel( Page _page)
        {
            this._page = _page;
        }

        public Command SignOutCommand
        {
            get
            {
                return new Command(
                    () =>
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            App.ResetSessionTimeout();
                            // The flag is written only if the property already exists, so no new
                            // entry is created for a user who never had one.
                            if(ApplicationPropertiesUtils.IsPropertyExist(AppConstants.IsLoggedIn))
                            {
                                ApplicationPropertiesUtils.WriteProperty(AppConstants.IsLoggedIn,false);
                            }

                            await _page.Navigation.PopModalAsync();
                            // The login page is inserted beneath the current root before
                            // PopToRootAsync, so popping to the root lands on the login page.
                            // Without the insert, the user would return to the old root page. This
                            // needs the main navigation stack to hold at least one page.
                            App.Current.MainPage.Navigation.InsertPageBefore(new LoginPage("You have successfully signed out."), App.Current.MainPage.Navigation.NavigationStack[0]);
                            await App.Current.MainPage.Navigation.PopToRootAsync();

                        });
                    });
            }
        }

        public Command SignOutCancelCommand
        {
            get
            {
                return new Command(
                    () =>
                    {
                        // Cancel closes only this popup and leaves the session and login state
                        // unchanged.
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _page.Navigation.PopModalAsync();
                           
                        });
                       
                    });
            }
        }
    }
}
