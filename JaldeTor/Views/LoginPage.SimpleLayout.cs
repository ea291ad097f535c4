/*
 * Builds the login page's interface in code rather than markup, wiring each control to a
 * view-model property by binding path. The paths come from LoginViewModel through nameof, so they
 * resolve only when the page's binding context exposes members with those names. Colors,
 * visibility, text, icons and tap commands all flow from the view-model, and the controls hold
 * almost no state of their own. Typed username and password text flows back the other way through
 * two-way bindings.
 */
using JaldeTor.Helpers;
using JaldeTor.Models;
using JaldeTor.ViewModels;
using Plugin.Fingerprint.Abstractions;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JaldeTor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : BasePage
    {
        /// <summary>
        /// Creates every control and sets its bindings first, then assigns the finished tree to
        /// Content in a single step at the end, replacing any content the page already had.
        /// </summary>
        private void BuildLayout()
        {
            // The indicator is left visible at all times; only its running state follows IsBusy.
            var busyIndicator = new ActivityIndicator { IsVisible = true };
            busyIndicator.SetBinding(ActivityIndicator.IsRunningProperty, nameof(LoginViewModel.IsBusy));

            var newLoginExperienceLabel = new Label();
            // This label's visibility and its text come from two separate view-model properties,
            // so the message can be hidden without clearing it.
            newLoginExperienceLabel.SetBinding(IsVisibleProperty, nameof(LoginViewModel.NewLoginExperienceMessageVisibility));
            newLoginExperienceLabel.SetBinding(Label.TextProperty, nameof(LoginViewModel.NewLoginExperienceMessage));

            var loginPageMessageLabel = new Label();
            loginPageMessageLabel.SetBinding(IsVisibleProperty, nameof(LoginViewModel.LoginPageMessageVisibility));
            loginPageMessageLabel.SetBinding(Label.TextProperty, nameof(LoginViewModel.LoginPageMessage));

            var userNameEntry = new Entry { Placeholder = "Username" };
            userNameEntry.SetBinding(Entry.PlaceholderColorProperty, nameof(LoginViewModel.UserNameEntryPlaceHolderColor));
            // TwoWay pushes each edit in the entry back into Username, so the view-model always
            // holds the current typed value.
            userNameEntry.SetBinding(Entry.TextProperty, nameof(LoginViewModel.Username), BindingMode.TwoWay);
            userNameEntry.SetBinding(Entry.TextColorProperty, nameof(LoginViewModel.UserNameEntryTextColor));

            // The error text is fixed here; only its visibility is bound, so the view-model
            // decides when validation has failed.
            var userNameErrorLabel = new Label { Text = "Please enter your username", TextColor = Color.Red };
            userNameErrorLabel.SetBinding(IsVisibleProperty, nameof(LoginViewModel.UserNameEntryErrorVisibility));

            // A BoxView one unit high acts as an underline beneath the entry, and its color is
            // bound so it can change, for example on error.
            var userNameLine = new BoxView { HeightRequest = 1 };
            userNameLine.SetBinding(BoxView.ColorProperty, nameof(LoginViewModel.UserNameEntryBoxLineColor));

            var showHidePasswordTap = new TapGestureRecognizer();
            showHidePasswordTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(LoginViewModel.ShowOrHidePasswordCommand));

            // FillAndExpand lets the entry take all the width in the row that the fixed 24-wide
            // eye icon does not use.
            var passwordEntry = new Entry { Placeholder = "Password", HorizontalOptions = LayoutOptions.FillAndExpand };
            passwordEntry.SetBinding(Entry.IsPasswordProperty, nameof(LoginViewModel.IsPasswordVisible));
            passwordEntry.SetBinding(Entry.PlaceholderColorProperty, nameof(LoginViewModel.UserPasswordEntryPlaceHolderColor));
            passwordEntry.SetBinding(Entry.TextProperty, nameof(LoginViewModel.Password), BindingMode.TwoWay);
            passwordEntry.SetBinding(Entry.TextColorProperty, nameof(LoginViewModel.UserPasswordEntryTextColor));

            // The icon is stored on a class member instead of a local, so it stays reachable from
            // elsewhere in the class after this method returns.
            ImgShowHidePass = new Image { WidthRequest = 24, HeightRequest = 24, VerticalOptions = LayoutOptions.Center };
            ImgShowHidePass.SetBinding(Image.SourceProperty, nameof(LoginViewModel.ImgShowHidePassIcon));
            ImgShowHidePass.SetBinding(IsVisibleProperty, nameof(LoginViewModel.UserPasswordEyeVisibility));
            // Taps on the icon run ShowOrHidePasswordCommand, and the binding resolves through the
            // image the recognizer is attached to.
            ImgShowHidePass.GestureRecognizers.Add(showHidePasswordTap);

            var passwordRow = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { passwordEntry, ImgShowHidePass }
            };

            var passwordErrorLabel = new Label { Text = "Please enter your password", TextColor = Color.Red };
            passwordErrorLabel.SetBinding(IsVisibleProperty, nameof(LoginViewModel.UserPasswordEntryErrorVisibility));

            var passwordLine = new BoxView { HeightRequest = 1 };
            passwordLine.SetBinding(BoxView.ColorProperty, nameof(LoginViewModel.UserPasswordEntryBoxLineColor));

            var rememberImage = new Image { WidthRequest = 24, HeightRequest = 24 };
            rememberImage.SetBinding(Image.SourceProperty, nameof(LoginViewModel.ImageResource));
            var rememberTap = new TapGestureRecognizer();
            rememberTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(LoginViewModel.RememberMyUserNameCommand));
            // The recognizer is attached to the whole row, so tapping the checkbox image or its
            // label runs the same command.
            var rememberRow = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { rememberImage, new Label { Text = "Remember my username", VerticalOptions = LayoutOptions.Center } }
            };
            rememberRow.GestureRecognizers.Add(rememberTap);

            // Kept on a class member, like the eye icon; its enabled state and its command are
            // bound separately.
            LoginButton = new Button { Text = "Log In" };
            LoginButton.SetBinding(IsEnabledProperty, nameof(LoginViewModel.LoginIsEnabled));
            LoginButton.SetBinding(Button.CommandProperty, nameof(LoginViewModel.LoginCommand));

            var forgotPasswordLabel = new Label { Text = "Forgot Password?" };
            // Forgot Password and Create Account bind to the same visibility property, so they
            // always appear and disappear together.
            forgotPasswordLabel.SetBinding(IsVisibleProperty, nameof(LoginViewModel.CreateAccountForgotPasswordVisible));
            var forgotPasswordTap = new TapGestureRecognizer();
            forgotPasswordTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(LoginViewModel.ForgotPassword));
            forgotPasswordLabel.GestureRecognizers.Add(forgotPasswordTap);

            var createAccountLabel = new Label { Text = "Create Account" };
            var createAccountTap = new TapGestureRecognizer();
            createAccountTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(LoginViewModel.CreateAccount));
            createAccountLabel.GestureRecognizers.Add(createAccountTap);
            createAccountLabel.SetBinding(IsVisibleProperty, nameof(LoginViewModel.CreateAccountForgotPasswordVisible));

            // The whole horizontal row, not only its label, is the tap target for biometric login,
            // and the row shows only while IsTouchIdAvailable is true.
            var bioMetricLayout = new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.Center };
            bioMetricLayout.SetBinding(IsVisibleProperty, nameof(LoginViewModel.IsTouchIdAvailable));
            var authenticationTypeLabel = new Label();
            // The row's only child is this label, and its text is taken from the view-model.
            authenticationTypeLabel.SetBinding(Label.TextProperty, nameof(LoginViewModel.AuthenticationTypeLabel));
            bioMetricLayout.Children.Add(authenticationTypeLabel);
            var bioMetricTap = new TapGestureRecognizer();
            bioMetricTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(LoginViewModel.LoginWithBioMetric));
            bioMetricLayout.GestureRecognizers.Add(bioMetricTap);

            var moreLabel = new Label { Text = "More", HorizontalOptions = LayoutOptions.Center };
            var moreTap = new TapGestureRecognizer();
            moreTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(LoginViewModel.MoreBottomSheetCommand));
            moreLabel.GestureRecognizers.Add(moreTap);

            // Children are listed in on-screen order, top to bottom. The ScrollView lets the
            // padded form scroll when it is taller than the available height.
            Content = new ScrollView
            {
                Content = new StackLayout
                {
                    Padding = new Thickness(20),
                    Children =
                    {
                        busyIndicator,
                        newLoginExperienceLabel,
                        loginPageMessageLabel,
                        userNameEntry,
                        userNameErrorLabel,
                        userNameLine,
                        passwordRow,
                        passwordErrorLabel,
                        passwordLine,
                        rememberRow,
                        LoginButton,
                        forgotPasswordLabel,
                        createAccountLabel,
                        bioMetricLayout,
                        moreLabel
                    }
                }
            };
        }
    }
}
