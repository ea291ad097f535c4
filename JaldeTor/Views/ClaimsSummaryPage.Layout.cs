/*
 * Builds the claims summary page's whole view tree in code: a vertical stack holding an
 * empty-state panel and a claims ListView, each shown or hidden by its own binding. Most colors,
 * fonts, glyph strings and styles are read by key from the application's resources through
 * GetResource, while the list's item template comes from the page's own Resources. Texts,
 * visibility flags and commands bind by path against the inherited BindingContext, so the view
 * model supplies the claims, the dates, the filter state and the banner's dismiss command.
 * InitializeLayout fills the four fields, and they stay null until it has run.
 */
using System;
using FFImageLoading.Svg.Forms;
using JaldeTor.Models;
using JaldeTor.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace JaldeTor.Views
{
    public partial class ClaimsSummaryPage : BasePage
    {
        /// <summary>
        /// Empty-state icon, 142 units square, placed in the top row of the empty-state grid.
        /// </summary>
        private SvgCachedImage NoClaimsIcon;
        private Label NoClaimsMessage;
        private Label ClaimsHistoryExplanation;
        /// <summary>
        /// The ListView that shows the claims; its header carries the banner, the count, the date
        /// range and the filter control.
        /// </summary>
        private ListView ClaimsScrollView;

        /// <summary>
        /// Unboxing cast: throws if the key is absent or the resource holds another type, so keys
        /// must exist at startup; a per-platform resource gives this platform's value.
        /// </summary>
        private static T GetResource<T>(string key)
        {
            var value = Application.Current.Resources[key];
            // The conditional's type is T, so the OnPlatform<T> branch goes through its implicit
            // conversion to T, which picks the current platform's value; any other value is cast
            // directly.
            return value is OnPlatform<T> onPlatform ? onPlatform : (T)value;
        }

        /// <summary>
        /// Builds children before attaching them and assigns Content last, so the page gets the
        /// finished tree in one step. Every binding path below is a plain string, so a misspelled
        /// path is not a compile error; the binding just never gets a value.
        /// </summary>
        private void InitializeLayout()
        {
            // Visual is inherited by child views, so every control built below uses the Material
            // renderers unless it sets its own Visual.
            Visual = VisualMarker.Material;
            BackgroundColor = GetResource<Color>("BackgroundColor");
            // Removes the bar that an enclosing NavigationPage would otherwise draw above this
            // page.
            NavigationPage.SetHasNavigationBar(this, false);

            var contentLayout = new StackLayout { Orientation = StackOrientation.Vertical };

            // Shown when there are no claims
            var noClaimsLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                AutomationId = "NoClaimsFlexLayout"
            };
            // This panel and the ListView use separate flags (NoClaimsAvailable and HasClaims), so
            // the view model must keep them opposite; if both are true, both show in the stack.
            noClaimsLayout.SetBinding(IsVisibleProperty, "NoClaimsAvailable");

            var noClaimsGrid = new Grid { RowSpacing = 0 };
            noClaimsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            // Star rows share height 2:1. With 600 units available, the icon row gets 400 and the
            // message row 200.
            noClaimsGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(2, GridUnitType.Star) });
            noClaimsGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });

            NoClaimsIcon = new SvgCachedImage
            {
                AutomationId = "NoClaimsIcon",
                Margin = new Thickness(0, 136, 0, 0),
                WidthRequest = 142,
                HeightRequest = 142,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Source = GetResource<string>("NoClaimsIcon")
            };
            Grid.SetRow(NoClaimsIcon, 0);
            noClaimsGrid.Children.Add(NoClaimsIcon);

            var messageGrid = new Grid { RowSpacing = 8 };
            Grid.SetRow(messageGrid, 1);
            messageGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            // The star columns on either side split the leftover width equally, which centers this
            // fixed 256-unit text column. With 400 units available, the columns are 72, 256 and
            // 72.
            messageGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(256) });
            messageGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            // Fixed row heights: 64 for the headline and 75 for the explanation, with RowSpacing 8
            // between them.
            messageGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(64) });
            messageGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(75) });

            NoClaimsMessage = new Label
            {
                AutomationId = "NoClaimsMessage",
                Style = GetResource<Style>("InformationalGrayPrimary"),
                Margin = new Thickness(0, 32, 0, 0),
                Text = "There are no claims",
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalTextAlignment = TextAlignment.Center
            };
            Grid.SetRow(NoClaimsMessage, 0);
            Grid.SetColumn(NoClaimsMessage, 1);
            messageGrid.Children.Add(NoClaimsMessage);

            var explanationLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HeightRequest = 150
            };
            Grid.SetRow(explanationLayout, 1);
            Grid.SetColumn(explanationLayout, 1);

            // WordWrap with centered text lets the sentence wrap onto several lines inside the
            // 256-unit column.
            ClaimsHistoryExplanation = new Label
            {
                AutomationId = "ClaimsHistoryExplanation",
                Style = GetResource<Style>("InformationalGraySecondary"),
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                LineBreakMode = LineBreakMode.WordWrap,
                Text = "This is where your claims history will appear"
            };
            explanationLayout.Children.Add(ClaimsHistoryExplanation);
            messageGrid.Children.Add(explanationLayout);
            noClaimsGrid.Children.Add(messageGrid);
            noClaimsLayout.Children.Add(noClaimsGrid);
            contentLayout.Children.Add(noClaimsLayout);

            // Claims list
            ClaimsScrollView = new ListView
            {
                BackgroundColor = Color.White,
                HasUnevenRows = true,
                SelectionMode = ListViewSelectionMode.None,
                SeparatorVisibility = SeparatorVisibility.None
            };
            // The list gets its items from Claims and its visibility from HasClaims, which are two
            // separate view-model members.
            ClaimsScrollView.SetBinding(IsVisibleProperty, "HasClaims");
            ClaimsScrollView.SetBinding(ListView.ItemsSourceProperty, "Claims");

            var headerLayout = new StackLayout { Orientation = StackOrientation.Vertical };

            var informationalLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                BackgroundColor = GetResource<Color>("InformationalBackgroundColor")
            };

            var informationalGrid = new Grid();
            // Only this grid is tied to EighteenMonthInformational; the colored layout around it
            // stays visible and collapses when all of its children are hidden.
            informationalGrid.SetBinding(IsVisibleProperty, "EighteenMonthInformational");
            informationalGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            informationalGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10, GridUnitType.Star) });
            informationalGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(80, GridUnitType.Star) });
            // Proportional columns of 10:80:10 place the glyph, the text and the dismiss control.
            // With 400 units available, they are 40, 320 and 40.
            informationalGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10, GridUnitType.Star) });

            var informationGlyph = new Label
            {
                AutomationId = "EighteenMonthInformationGlyph",
                FontFamily = GetResource<string>("FaSolid"),
                FontSize = 20,
                Padding = new Thickness(16, 20, 0, 0),
                TextColor = GetResource<Color>("InformationalColor"),
                Text = GetResource<string>("Fa-Info-Circle")
            };
            Grid.SetRow(informationGlyph, 0);
            Grid.SetColumn(informationGlyph, 0);
            informationalGrid.Children.Add(informationGlyph);

            var informationalExplanation = new Label
            {
                AutomationId = "EighteenMonthClaimsExplanation",
                Padding = new Thickness(0, 17, 0, 15),
                LineBreakMode = LineBreakMode.WordWrap,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                TextColor = GetResource<Color>("InformationalColor")
            };
            Grid.SetRow(informationalExplanation, 0);
            Grid.SetColumn(informationalExplanation, 1);
            informationalExplanation.SetBinding(Label.TextProperty, "EighteenMonthInformationalExplanation");
            informationalGrid.Children.Add(informationalExplanation);

            var dismissGlyph = new Label
            {
                AutomationId = "EighteenMonthExplanationDismissGlyph",
                HeightRequest = 48,
                WidthRequest = 48,
                Padding = new Thickness(0, 18, 0, 0),
                HorizontalTextAlignment = TextAlignment.Center,
                FontFamily = GetResource<string>("FaLight"),
                FontSize = 18,
                TextColor = GetResource<Color>("InformationalColor"),
                Text = GetResource<string>("Fa-Times")
            };
            Grid.SetRow(dismissGlyph, 0);
            Grid.SetColumn(dismissGlyph, 2);
            // The command comes from the binding, so a tap does nothing until the BindingContext
            // provides HideEighteenMonthInformationalCommand.
            var dismissTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            dismissTap.SetBinding(TapGestureRecognizer.CommandProperty, "HideEighteenMonthInformationalCommand");
            dismissGlyph.GestureRecognizers.Add(dismissTap);
            informationalGrid.Children.Add(dismissGlyph);
            informationalLayout.Children.Add(informationalGrid);

            var informationalSpacer = new BoxView
            {
                HeightRequest = 18,
                VerticalOptions = LayoutOptions.Center,
                Color = GetResource<Color>("BackgroundColor")
            };
            // The spacer has its own visibility flag, so hiding the banner also needs the view
            // model to clear EighteenMonthInformationalBoxViewVisible. Otherwise an 18-unit strip
            // remains.
            informationalSpacer.SetBinding(IsVisibleProperty, "EighteenMonthInformationalBoxViewVisible");
            informationalLayout.Children.Add(informationalSpacer);
            headerLayout.Children.Add(informationalLayout);

            var summaryLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(13, 0, 13, 0)
            };

            var countLayout = new StackLayout { Orientation = StackOrientation.Vertical };

            var claimCount = new Label
            {
                AutomationId = "ClaimCount",
                FontFamily = GetResource<string>("FontLatoRegular"),
                FontSize = 16,
                TextColor = GetResource<Color>("NeutralDarkColor")
            };
            // The custom format '#,#' prints only significant digits with group separators. A
            // count of 1234 shows as "Displaying 1,234 Claims", while 0 prints no digits at all.
            // The binding refreshes only when the source raises a change for Claims or its Count.
            claimCount.SetBinding(Label.TextProperty, new Binding("Claims.Count", stringFormat: "Displaying {0:#,#} Claims"));
            countLayout.Children.Add(claimCount);

            var claimDateRange = new Label
            {
                AutomationId = "ClaimDateRange",
                FontFamily = GetResource<string>("FontLatoRegular"),
                FontSize = 14,
                TextColor = GetResource<Color>("NeutralColor")
            };
            var dateRangeText = new FormattedString();
            var earliestSpan = new Span { AutomationId = "EarliestClaimDate" };
            // In a custom date format, '/' is replaced by the current culture's date separator.
            // The hyphen span joins the earliest and latest dates into one line.
            earliestSpan.SetBinding(Span.TextProperty, new Binding("EarliestClaimDate", stringFormat: "{0:MM/dd/yyyy}"));
            dateRangeText.Spans.Add(earliestSpan);
            dateRangeText.Spans.Add(new Span { Text = "-" });
            var latestSpan = new Span { AutomationId = "LatestClaimDate" };
            latestSpan.SetBinding(Span.TextProperty, new Binding("LatestClaimDate", stringFormat: "{0:MM/dd/yyyy}"));
            dateRangeText.Spans.Add(latestSpan);
            claimDateRange.FormattedText = dateRangeText;
            countLayout.Children.Add(claimDateRange);
            summaryLayout.Children.Add(countLayout);

            var filterLayout = new StackLayout
            {
                AutomationId = "FilterStackLayout",
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.EndAndExpand
            };
            // The recognizer sits on the whole horizontal stack, so a tap on the label, the glyph
            // or the count badge all run the ShowFilterPage command.
            var filterTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            filterTap.SetBinding(TapGestureRecognizer.CommandProperty, "ShowFilterPage");
            filterLayout.GestureRecognizers.Add(filterTap);

            var filterLabel = new Label
            {
                Padding = new Thickness(0, 0, 8, 0),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                FontFamily = GetResource<string>("FontLatoRegular"),
                FontSize = 14,
                Text = "Filter",
                TextColor = GetResource<Color>("PrimaryColor")
            };
            filterLayout.Children.Add(filterLabel);

            var filterGlyph = new Label
            {
                AutomationId = "FilterGlyph",
                VerticalOptions = LayoutOptions.CenterAndExpand,
                FontFamily = GetResource<string>("FaLight"),
                Text = GetResource<string>("Fa-Sliders-H"),
                TextColor = GetResource<Color>("PrimaryColor"),
                FontSize = 20
            };
            // The glyph and the count badge each have their own flag, so the view model decides
            // whether one, both or neither appears beside "Filter".
            filterGlyph.SetBinding(IsVisibleProperty, "FilterGlyphIsVisible");
            filterLayout.Children.Add(filterGlyph);

            var filterCountFrame = new Frame
            {
                AutomationId = "FilterCountFrame",
                Padding = new Thickness(0),
                BorderColor = GetResource<Color>("PrimaryColor"),
                BackgroundColor = GetResource<Color>("PrimaryColor"),
                HasShadow = false,
                CornerRadius = 10,
                HeightRequest = 20,
                WidthRequest = 20,
                IsClippedToBounds = true,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            filterCountFrame.SetBinding(IsVisibleProperty, "FilterCountFrameIsVisible");

            var filterCountLabel = new Label
            {
                AutomationId = "FilterCountLabel",
                Padding = new Thickness(0),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                FontFamily = GetResource<string>("FaLight"),
                FontSize = 14,
                FontAttributes = FontAttributes.Bold,
                TextColor = GetResource<Color>("BackgroundColor")
            };
            filterCountLabel.SetBinding(Label.TextProperty, "FilterCountLabelText");
            filterCountFrame.Content = filterCountLabel;
            filterLayout.Children.Add(filterCountFrame);
            summaryLayout.Children.Add(filterLayout);
            headerLayout.Children.Add(summaryLayout);

            var headerSpacer = new BoxView
            {
                HeightRequest = 8,
                Color = GetResource<Color>("BackgroundColor")
            };
            headerLayout.Children.Add(headerSpacer);
            // As the ListView's header, the banner, the summary and the spacer scroll together
            // with the claim rows rather than staying fixed.
            ClaimsScrollView.Header = headerLayout;

            // Reads the page's own Resources, not the application's. The key must already be
            // present when this runs, and the value must be a DataTemplate, or the lookup or the
            // cast throws.
            ClaimsScrollView.ItemTemplate = (DataTemplate)Resources["ClaimsDataTemplate"];

            contentLayout.Children.Add(ClaimsScrollView);
            // Setting Content replaces whatever the page showed before, so calling this again
            // rebuilds the tree and reassigns all four fields.
            Content = contentLayout;
        }
    }
}
