/*
 * Builds the medical info page's view tree in code: a scroll view around a vertical stack of
 * sections, each made by its own builder method. Nearly every value is a string-path binding, so
 * text, images, visibility and tap commands come from the inherited BindingContext rather than
 * being set here. Expandable sections pair a header with a details stack whose IsVisible is bound
 * separately, so the header stays tappable while the details are hidden. The accumulator builder
 * is reused with a different data path for each deductible and out-of-pocket entry.
 */
using Xamarin.Forms;

namespace JaldeTor
{
    public partial class MedicalInfoPage : BasePage
    {
        /// <summary>
        /// The page's layout, built from the section builders.
        /// </summary>
        private void InitializeComponent()
        {
            Content = new ScrollView
            {
                Content = new StackLayout
                {
                    Children =
                    {
                        BuildWelcomeLabel(),
                        BuildFyiBanner(),
                        BuildPlanInformationSection(),
                        BuildHraSection(),
                        BuildCopaysSection(),
                        BuildAccumulatorSection("FamilyDeductibleData"),
                        BuildAccumulatorSection("IndividualDeductibleData"),
                        BuildAccumulatorSection("FamilyInNetworkDeductibleData"),
                        BuildAccumulatorSection("IndividualInNetworkDeductibleData"),
                        BuildAccumulatorSection("FamilyOutOfNetworkDeductible"),
                        BuildAccumulatorSection("IndividualOutOfNetworkDeductibleData"),
                        BuildAccumulatorSection("FamilyInNetworkOutOfPocketMaximumData"),
                        BuildAccumulatorSection("IndividualInNetworkOutOfPocketMaximumData"),
                        BuildAccumulatorSection("FamilyOutOfNetworkOutOfPocketMaximumData"),
                        BuildAccumulatorSection("IndividualOutOfNetworkOutOfPocketMaximumData"),
                        BuildInstructionLabel(),
                        BuildDependentsSection()
                    }
                }
            };
        }

        /// <summary>
        /// Creates a label whose Text follows the given property path on the BindingContext; most
        /// sections use it so that their text changes with the bound data.
        /// </summary>
        private static Label BoundLabel(string path)
        {
            var label = new Label();
            label.SetBinding(Label.TextProperty, path);
            return label;
        }

        /// <summary>
        /// Both children go into cell 0,0 of a grid with no row or column definitions, so they
        /// overlap; HorizontalOptions.End keeps the arrow at the right edge over the title's row.
        /// The recognizer is on the whole grid, so a tap anywhere on the header runs the command at
        /// commandPath.
        /// </summary>
        private static View BuildExpandableHeader(string title, string commandPath, string arrowPath)
        {
            var arrow = new Image { HorizontalOptions = LayoutOptions.End };
            arrow.SetBinding(Image.SourceProperty, arrowPath);

            var tap = new TapGestureRecognizer();
            tap.SetBinding(TapGestureRecognizer.CommandProperty, commandPath);

            var header = new Grid();
            header.Children.Add(new Label { Text = title });
            header.Children.Add(arrow);
            header.GestureRecognizers.Add(tap);
            return header;
        }

        private static View BuildCopayRow(string namePath, string amountPath)
        {
            var row = new Grid();
            // The Star column takes whatever width the Auto column leaves, so amounts line up at
            // the right edge; in a 300-unit row whose amount text needs 60, the name column gets
            // 240.
            row.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            row.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            row.Children.Add(BoundLabel(namePath), 0, 0);
            row.Children.Add(BoundLabel(amountPath), 1, 0);
            return row;
        }

        private View BuildWelcomeLabel()
        {
            return BoundLabel("WelcomeText");
        }

        private View BuildFyiBanner()
        {
            var fyi = new StackLayout { Orientation = StackOrientation.Horizontal };
            // The whole banner, image included, shows or hides with IsFyiMessageViewDisplayed;
            // only its message text is fixed.
            fyi.SetBinding(VisualElement.IsVisibleProperty, "IsFyiMessageViewDisplayed");
            var image = new Image();
            image.SetBinding(Image.SourceProperty, "FyiImageResource");
            fyi.Children.Add(image);
            fyi.Children.Add(new Label { Text = "FYI: your dental plans are on the DENTAL tab." });
            return fyi;
        }

        private View BuildInstructionLabel()
        {
            var instruction = BoundLabel("InstructionText");
            // The text and its visibility come from two separate properties, so the label can hide
            // while InstructionText still has a value.
            instruction.SetBinding(VisualElement.IsVisibleProperty, "AccumulatorDisclaimerIsVisible");
            return instruction;
        }

        private View BuildPlanInformationSection()
        {
            var header = BuildExpandableHeader("PLAN INFORMATION", "PlanInformationClick", "PlanInformationArrow");

            var details = new StackLayout();
            // Only the details are bound to IsPlanInformationViewVisibility; the header sits
            // outside them, so the section can still be reopened after it collapses.
            details.SetBinding(VisualElement.IsVisibleProperty, "IsPlanInformationViewVisibility");
            details.Children.Add(BoundLabel("PlanName"));
            details.Children.Add(BoundLabel("MemberId"));
            details.Children.Add(BoundLabel("CoverageType"));
            details.Children.Add(BoundLabel("GroupNumber"));
            details.Children.Add(BoundLabel("EffectiveDate"));
            details.Children.Add(BoundLabel("TerminationDate"));
            details.Children.Add(BoundLabel("MedicareStatus"));
            details.Children.Add(BoundLabel("DisclaimerMedicare"));

            return new StackLayout { Children = { header, details } };
        }

        private View BuildHraSection()
        {
            var hra = new StackLayout();
            // When HraVisible is false the HRA amount takes no space in the stack.
            hra.SetBinding(VisualElement.IsVisibleProperty, "HraVisible");
            hra.Children.Add(BoundLabel("HraAmount"));
            return hra;
        }

        private View BuildDependentsSection()
        {
            var header = new ContentView();
            // The header and the list bind to the same color property, so the dependents block
            // changes color as one piece.
            header.SetBinding(VisualElement.BackgroundColorProperty, "DependentsBgColor");

            var list = new ListView();
            list.SetBinding(VisualElement.BackgroundColorProperty, "DependentsBgColor");
            list.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "CoveredDependentList");
            // The factory makes a new cell for each item in CoveredDependentList, and that item
            // becomes the cell's BindingContext.
            list.ItemTemplate = new DataTemplate(CreateCoveredDependentCell);

            return new StackLayout { Children = { header, list } };
        }

        private View BuildCopaysSection()
        {
            var copays = new StackLayout();
            // CopaysVisibility removes the whole section, header included, while
            // IsCopaysViewVisibility below toggles only the rows.
            copays.SetBinding(VisualElement.IsVisibleProperty, "CopaysVisibility");
            copays.Children.Add(BuildExpandableHeader("COPAYS", "CopaysClick", "CopaysArrow"));

            var details = new StackLayout();
            details.SetBinding(VisualElement.IsVisibleProperty, "IsCopaysViewVisibility");
            details.Children.Add(BuildCopayRow("PrimaryCarePhysicianCopayName", "PrimaryCarePhysicianAmount"));
            details.Children.Add(BuildCopayRow("SpecialistCopayName", "SpecialistAmount"));
            details.Children.Add(BuildCopayRow("GenericCopayName", "GenericAmount"));
            details.Children.Add(BuildCopayRow("PreferredCopayName", "PreferredBrandAmount"));
            details.Children.Add(BuildCopayRow("NonPreferredBrandCopayName", "NonPreferredBrandAmount"));
            // The disclaimer sits inside the details, so it collapses together with the copay
            // rows.
            details.Children.Add(BoundLabel("DisclaimerCopay"));
            copays.Children.Add(details);

            var separator = new BoxView { HeightRequest = 1 };
            // Bound to the same property as the section, so the one-unit line disappears with it
            // instead of leaving a stray rule.
            separator.SetBinding(VisualElement.IsVisibleProperty, "CopaysVisibility");

            return new StackLayout { Children = { copays, separator } };
        }

        /// <summary>
        /// One accumulator (dataPath names its AccumulatorDisplayData): name, progress and the
        /// spent text; tapping it shows its help.
        /// </summary>
        private View BuildAccumulatorSection(string dataPath)
        {
            var deductible = new StackLayout();
            // Paths go through the display data, so they refresh only when that object or its
            // own properties raise change notifications.
            deductible.SetBinding(VisualElement.IsVisibleProperty, dataPath + ".IsVisible");
            deductible.Children.Add(BoundLabel(dataPath + ".Name"));
            var progress = new ProgressBar();
            progress.SetBinding(ProgressBar.ProgressProperty, dataPath + ".Progress");
            deductible.Children.Add(progress);
            var spent = new Label();
            // FormattedText is bound instead of Text, so the display data can supply several
            // styled spans.
            spent.SetBinding(Label.FormattedTextProperty, dataPath + ".AccFormattedString");
            deductible.Children.Add(spent);

            // The recognizer is on the whole stack, so tapping anywhere in the entry runs
            // AccumulatorInfoCommand with the accumulator's position.
            var tap = new TapGestureRecognizer();
            tap.SetBinding(TapGestureRecognizer.CommandProperty, "AccumulatorInfoCommand");
            tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, dataPath + ".PlanId");
            deductible.GestureRecognizers.Add(tap);

            return deductible;
        }
    }
}
