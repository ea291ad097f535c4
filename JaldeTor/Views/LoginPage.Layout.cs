/*
 * Builds the login page in code: a scrolling grid of view-model-bound fields and buttons above a
 * fixed bottom bar.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.Xaml;

namespace JaldeTor.Views
{
    public partial class LoginPage : BasePage
    {
		#pragma warning disable
		Image ImgShowHidePass;
		Button LoginButton;
		#pragma warning restore

		/// <summary>
		/// Grid rows 0, 1 and 12 stay empty, and both notice stacks share row 3.
		/// </summary>
		private void InitializeComponent()
		{
			void SetResource(BindableObject target, BindableProperty property, string key) =>
				target.SetValue(property, Application.Current.Resources[key]);

			TapGestureRecognizer Tap(string commandPath)
			{
				var tap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
				tap.SetBinding(TapGestureRecognizer.CommandProperty, commandPath);
				return tap;
			}

			int PlatformCornerRadius(int android, int ios) =>
				Device.RuntimePlatform == Device.Android ? android
				: Device.RuntimePlatform == Device.iOS ? ios
				: 0;

			double fieldSpacing = Device.RuntimePlatform == Device.iOS ? 2d : 0d;
			Thickness fieldMargin = Device.RuntimePlatform == Device.Android || Device.RuntimePlatform == Device.iOS
				? new Thickness(15, 0, 15, 0)
				: new Thickness(0);

			var nameScope = new NameScope();
			NameScope.SetNameScope(this, nameScope);

			SetValue(Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);
			BackgroundColor = Color.White;
			this.SetBinding(IsBusyProperty, "IsBusy");
			NavigationPage.SetHasNavigationBar(this, false);
			Visual = VisualMarker.Material;

			var grid = new Grid
			{
				VerticalOptions = LayoutOptions.FillAndExpand,
				ColumnSpacing = 0,
				RowSpacing = 8
			};
			for (int row = 0; row < 13; row++)
				grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			for (int column = 0; column < 4; column++)
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

			void Place(View view, int row)
			{
				Grid.SetRow(view, row);
				Grid.SetColumn(view, 0);
				Grid.SetColumnSpan(view, 4);
				grid.Children.Add(view);
			}

			// Logo
			var logo = new Image
			{
				Margin = new Thickness(10, 25, 20, 10),
				HorizontalOptions = LayoutOptions.Center,
				Aspect = Aspect.AspectFit,
				HeightRequest = 40,
				Source = "solrolixPrimaryLogoDark.png"
			};
			Place(logo, 2);

			// New login experience notice
			var newExperienceMessageLabel = new Label
			{
				TextColor = Color.White,
				FontSize = 18,
				FontAttributes = FontAttributes.Bold,
				Margin = new Thickness(24, 18, 24, 18),
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				HorizontalTextAlignment = TextAlignment.Center,
				LineBreakMode = LineBreakMode.WordWrap,
				LineHeight = 1
			};
			SetResource(newExperienceMessageLabel, Label.FontFamilyProperty, "FontMuliBlack");
			newExperienceMessageLabel.SetBinding(Label.TextProperty, "NewLoginExperienceMessage", BindingMode.OneWay);

			var newExperienceMessageStack = new StackLayout { Children = { newExperienceMessageLabel } };
			newExperienceMessageStack.SetBinding(VisualElement.IsVisibleProperty, "NewLoginExperienceMessageVisibility");
			SetResource(newExperienceMessageStack, VisualElement.BackgroundColorProperty, "PrimaryColor");
			Place(newExperienceMessageStack, 3);

			// Login page notice
			var loginMessageLabel = new Label
			{
				TextColor = Color.White,
				FontSize = 18,
				FontAttributes = FontAttributes.Bold,
				HorizontalOptions = LayoutOptions.CenterAndExpand
			};
			SetResource(loginMessageLabel, Label.FontFamilyProperty, "FontMuliBlack");
			loginMessageLabel.SetBinding(Label.TextProperty, "LoginPageMessage", BindingMode.TwoWay);

			var loginMessageStack = new StackLayout
			{
				Padding = new Thickness(20),
				Margin = new Thickness(0, 12, 0, 12),
				Orientation = StackOrientation.Vertical,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Children = { loginMessageLabel }
			};
			loginMessageStack.SetBinding(VisualElement.IsVisibleProperty, "LoginPageMessageVisibility", BindingMode.TwoWay);
			SetResource(loginMessageStack, VisualElement.BackgroundColorProperty, "solrolixLogoColor");
			Place(loginMessageStack, 3);

			// Email caption
			var emailCaption = new Span { FontSize = 18, Text = "Email Address" };
			SetResource(emailCaption, Span.TextColorProperty, "PrimaryTextColor");
			var emailRequiredMark = new Span { FontSize = 18, Text = "*", TextColor = Color.Red };
			var emailLabel = new Label
			{
				Margin = new Thickness(15, 10, 10, 0),
				FormattedText = new FormattedString { Spans = { emailCaption, emailRequiredMark } }
			};
			SetResource(emailLabel, Label.FontFamilyProperty, "FontMuliRegular");
			Place(emailLabel, 4);

			// Email entry
			var userNameEntry = new Entry
			{
				Visual = VisualMarker.Default,
				AutomationId = "UsernameEntry",
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				BackgroundColor = Color.Transparent,
				FontSize = 32,
				Keyboard = Keyboard.Email,
				Placeholder = "Enter email address"
			};
			userNameEntry.TextChanged += UserNameEntryTextChanged;
			SetResource(userNameEntry, Entry.FontFamilyProperty, "FontMuliBold");
			userNameEntry.SetBinding(Entry.PlaceholderColorProperty, "UserNameEntryPlaceHolderColor");
			userNameEntry.SetBinding(Entry.TextProperty, "Username", BindingMode.TwoWay);
			userNameEntry.SetBinding(Entry.TextColorProperty, "UserNameEntryTextColor");

			var userNameErrorImage = new Image
			{
				HeightRequest = 16,
				WidthRequest = 16,
				Source = "error_alert.png",
				VerticalOptions = LayoutOptions.Center,
				Margin = new Thickness(10, 0, 10, 0)
			};
			userNameErrorImage.SetBinding(VisualElement.IsVisibleProperty, "UserNameEntryErrorVisibility", BindingMode.TwoWay);

			var userNameLine = new BoxView { Margin = new Thickness(0, 5, 0, 0), HeightRequest = 2 };
			userNameLine.SetBinding(VisualElement.BackgroundColorProperty, "UserNameEntryBoxLineColor");

			var userNameStack = new StackLayout
			{
				Orientation = StackOrientation.Vertical,
				Spacing = fieldSpacing,
				Margin = fieldMargin,
				Children =
				{
					new StackLayout
					{
						VerticalOptions = LayoutOptions.StartAndExpand,
						Orientation = StackOrientation.Horizontal,
						Children = { userNameEntry, userNameErrorImage }
					},
					userNameLine
				}
			};
			Place(userNameStack, 5);

			// Password caption
			var passwordCaption = new Span { FontSize = 18, Text = "Password" };
			SetResource(passwordCaption, Span.TextColorProperty, "PrimaryTextColor");
			var passwordRequiredMark = new Span { FontSize = 18, Text = "*", TextColor = Color.Red };
			var passwordLabel = new Label
			{
				Margin = new Thickness(15, 10, 15, 0),
				FormattedText = new FormattedString { Spans = { passwordCaption, passwordRequiredMark } }
			};
			SetResource(passwordLabel, Label.FontFamilyProperty, "FontMuliRegular");
			Place(passwordLabel, 6);

			// Password entry
			var passwordEntry = new Entry
			{
				Visual = VisualMarker.Default,
				AutomationId = "PasswordEntry",
				BackgroundColor = Color.White,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				FontSize = 32,
				Placeholder = "Enter password"
			};
			passwordEntry.TextChanged += PasswordEntryTextChanged;
			SetResource(passwordEntry, Entry.FontFamilyProperty, "FontMuliBold");
			passwordEntry.SetBinding(Entry.IsPasswordProperty, "IsPasswordVisible");
			passwordEntry.SetBinding(Entry.PlaceholderColorProperty, "UserPasswordEntryPlaceHolderColor", BindingMode.TwoWay);
			passwordEntry.SetBinding(Entry.TextProperty, "Password", BindingMode.TwoWay);
			passwordEntry.SetBinding(Entry.TextColorProperty, "UserPasswordEntryTextColor");

			ImgShowHidePass = new Image
			{
				AutomationId = "ImgShowHidePass",
				HeightRequest = 24,
				WidthRequest = 24,
				VerticalOptions = LayoutOptions.Center,
				Margin = new Thickness(10, 0, 10, 0)
			};
			ImgShowHidePass.SetBinding(Image.SourceProperty, "ImgShowHidePassIcon", BindingMode.TwoWay);
			ImgShowHidePass.SetBinding(VisualElement.IsVisibleProperty, "UserPasswordEyeVisibility", BindingMode.TwoWay);
			((INameScope)nameScope).RegisterName("ImgShowHidePass", ImgShowHidePass);
			if (ImgShowHidePass.StyleId == null)
				ImgShowHidePass.StyleId = "ImgShowHidePass";

			var passwordErrorImage = new Image
			{
				HeightRequest = 18,
				WidthRequest = 18,
				Source = "error_alert.png",
				VerticalOptions = LayoutOptions.Center,
				Margin = new Thickness(10, 0, 10, 0)
			};
			passwordErrorImage.SetBinding(VisualElement.IsVisibleProperty, "UserPasswordEntryErrorVisibility", BindingMode.TwoWay);

			var passwordRow = new StackLayout
			{
				VerticalOptions = LayoutOptions.StartAndExpand,
				Orientation = StackOrientation.Horizontal,
				Children = { passwordEntry, ImgShowHidePass, passwordErrorImage }
			};
			passwordRow.GestureRecognizers.Add(Tap("ShowOrHidePasswordCommand"));

			var passwordLine = new BoxView { Margin = new Thickness(0, 5, 0, 0), HeightRequest = 2 };
			passwordLine.SetBinding(VisualElement.BackgroundColorProperty, "UserPasswordEntryBoxLineColor");

			var userPasswordStack = new StackLayout
			{
				Orientation = StackOrientation.Vertical,
				Spacing = fieldSpacing,
				Margin = fieldMargin,
				Children = { passwordRow, passwordLine }
			};
			Place(userPasswordStack, 7);

			// Remember me
			var rememberImage = new Image
			{
				AutomationId = "RememberMyUserName",
				HeightRequest = 24,
				WidthRequest = 38,
				VerticalOptions = LayoutOptions.Center
			};
			rememberImage.SetBinding(Image.SourceProperty, "ImageResource", BindingMode.TwoWay);
			rememberImage.GestureRecognizers.Add(Tap("RememberMyUserNameCommand"));

			var rememberLabel = new Label
			{
				FontSize = 16,
				HorizontalOptions = LayoutOptions.Start,
				Text = "Remember me",
				VerticalOptions = LayoutOptions.Center
			};
			SetResource(rememberLabel, Label.FontFamilyProperty, "FontMuliRegular");
			SetResource(rememberLabel, Label.TextColorProperty, "PrimaryTextColor");

			var rememberStack = new StackLayout
			{
				Margin = new Thickness(12, 15, 15, 15),
				Orientation = StackOrientation.Horizontal,
				Children = { rememberImage, rememberLabel }
			};
			Place(rememberStack, 8);

			// Sign in
			LoginButton = new Button
			{
				AutomationId = "LoginBtn",
				Margin = new Thickness(18, 20, 18, 0),
				FontAttributes = FontAttributes.Bold,
				FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Button)),
				Padding = new Thickness(0, 8, 0, 8),
				Text = "SIGN IN",
				TextColor = Color.White,
				CornerRadius = PlatformCornerRadius(50, 26)
			};
			LoginButton.SetBinding(VisualElement.IsEnabledProperty, "LoginIsEnabled");
			SetResource(LoginButton, VisualElement.BackgroundColorProperty, "buttonBgColor");
			LoginButton.SetBinding(Button.CommandProperty, "LoginCommand");
			SetResource(LoginButton, Button.FontFamilyProperty, "FontMuliBlack");
			((INameScope)nameScope).RegisterName("LoginButton", LoginButton);
			if (LoginButton.StyleId == null)
				LoginButton.StyleId = "LoginButton";
			Place(LoginButton, 9);

			// Forgot password
			var forgotPasswordLabel = new Label
			{
				AutomationId = "ForgotPassBtn",
				Margin = new Thickness(15, 20, 15, 0),
				FontSize = 20,
				HorizontalOptions = LayoutOptions.Center,
				Text = "FORGOT YOUR PASSWORD?",
				VerticalOptions = LayoutOptions.Center
			};
			SetResource(forgotPasswordLabel, Label.FontFamilyProperty, "FontMuliRegular");
			forgotPasswordLabel.SetBinding(VisualElement.IsVisibleProperty, "CreateAccountForgotPasswordVisible");
			SetResource(forgotPasswordLabel, Label.TextColorProperty, "buttonBgColor");
			forgotPasswordLabel.GestureRecognizers.Add(Tap("ForgotPassword"));
			Place(forgotPasswordLabel, 10);

			// Create account
			var createAccountButton = new Button
			{
				AutomationId = "CreateAccountBtn",
				Margin = new Thickness(40, 20, 40, 20),
				BackgroundColor = Color.White,
				BorderWidth = 2,
				FontAttributes = FontAttributes.Bold,
				FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Button)),
				Text = "CREATE AN ACCOUNT",
				CornerRadius = PlatformCornerRadius(50, 18)
			};
			SetResource(createAccountButton, Button.BorderColorProperty, "PrimaryColor");
			createAccountButton.SetBinding(Button.CommandProperty, "CreateAccount");
			createAccountButton.SetBinding(VisualElement.IsVisibleProperty, "CreateAccountForgotPasswordVisible");
			SetResource(createAccountButton, Button.FontFamilyProperty, "FontMuliBlack");
			SetResource(createAccountButton, Button.TextColorProperty, "PrimaryColor");
			Place(createAccountButton, 11);

			var scrollView = new ScrollView
			{
				HorizontalOptions = LayoutOptions.StartAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Content = grid
			};

			// Bottom bar
			var biometricLabel = new Label
			{
				AutomationId = "LoginWithBioMetric",
				VerticalOptions = LayoutOptions.CenterAndExpand,
				HorizontalOptions = LayoutOptions.StartAndExpand,
				FontAttributes = FontAttributes.Bold,
				FontSize = 18,
				Margin = new Thickness(10, 0, 0, 0)
			};
			biometricLabel.SetBinding(VisualElement.IsVisibleProperty, "IsTouchIdAvailable", BindingMode.TwoWay);
			biometricLabel.SetBinding(Label.TextProperty, "AuthenticationTypeLabel");
			SetResource(biometricLabel, Label.TextColorProperty, "PrimaryTextColor");
			SetResource(biometricLabel, Label.FontFamilyProperty, "FontMuliRegular");
			biometricLabel.GestureRecognizers.Add(Tap("LoginWithBioMetric"));

			var moreImage = new Image
			{
				HeightRequest = 30,
				WidthRequest = 36,
				HorizontalOptions = LayoutOptions.Center,
				Source = "moreMenu.png",
				VerticalOptions = LayoutOptions.Center
			};

			var moreLabel = new Label
			{
				FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
				HorizontalOptions = LayoutOptions.End,
				Text = "MORE",
				TextColor = Color.FromHex("#74767B"),
				VerticalOptions = LayoutOptions.End
			};
			SetResource(moreLabel, Label.FontFamilyProperty, "FontMuliBold");

			var moreStack = new StackLayout
			{
				AutomationId = "MoreBtn",
				Margin = new Thickness(0, 5, 32, 0),
				HorizontalOptions = LayoutOptions.EndAndExpand,
				Orientation = StackOrientation.Vertical,
				Spacing = 0,
				VerticalOptions = LayoutOptions.Center,
				Children = { moreImage, moreLabel }
			};
			moreStack.GestureRecognizers.Add(Tap("MoreBottomSheetCommand"));

			var bottomBar = new StackLayout
			{
				IsVisible = true,
				Padding = new Thickness(0, 0, 0, 15),
				Orientation = StackOrientation.Vertical,
				HeightRequest = 40,
				Spacing = 0,
				Children =
				{
					new BoxView
					{
						BackgroundColor = Color.Black,
						HeightRequest = 0.5,
						HorizontalOptions = LayoutOptions.FillAndExpand
					},
					new StackLayout
					{
						Orientation = StackOrientation.Horizontal,
						HorizontalOptions = LayoutOptions.FillAndExpand,
						Children = { biometricLabel, moreStack }
					}
				}
			};

			Content = new StackLayout
			{
				Orientation = StackOrientation.Vertical,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Children = { scrollView, bottomBar }
			};
		}
	}
}
