/*
 * Builds the data template for a list of dependents. Each item becomes an SfCheckBox whose
 * automation id, checked state and text are bound to the item's Index, IsSelected and FirstName.
 * The check box's state changes go to the page's CheckBox_OnCheckedChanged handler.
 */
using System;
using System.Linq;
using JaldeTor.Models;
using Syncfusion.XForms.Buttons;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JaldeTor.Views
{
    public partial class ClaimsFilterPage : BasePage
    {
        private DataTemplate CreateDependentItemTemplate()
        {
            return new DataTemplate(() =>
            {
                var checkBox = new SfCheckBox();

                // For an item with Index 2, the automation id becomes "$CoveredDependent-2".
                checkBox.SetBinding(Element.AutomationIdProperty,
                    new Binding(nameof(CoveredDependent.Index), stringFormat: "$CoveredDependent-{0}"));
                checkBox.SetBinding(ToggleButton.IsCheckedProperty,
                    new Binding(nameof(CoveredDependent.IsSelected)));
                checkBox.StateChanged += CheckBox_OnCheckedChanged;
                checkBox.SetBinding(ToggleButton.TextProperty,
                    new Binding(nameof(CoveredDependent.FirstName)));

                return checkBox;
            });
        }
    }
}
