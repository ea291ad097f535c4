// Stand-in for Syncfusion.Buttons.XForms (a paid package, not used here): the check box is the
// Xamarin.Forms CheckBox with a caption and the StateChanged event.
using System;
using Xamarin.Forms;

namespace Syncfusion.XForms.Buttons
{
    public class ToggleButton : CheckBox
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(
            nameof(Text), typeof(string), typeof(ToggleButton), null);

        public ToggleButton()
        {
            CheckedChanged += (sender, e) => StateChanged?.Invoke(this, new StateChangedEventArgs { IsChecked = e.Value });
        }

        public event EventHandler<StateChangedEventArgs> StateChanged;

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }
    }

    public class SfCheckBox : ToggleButton { }

    public class StateChangedEventArgs : EventArgs
    {
        public bool? IsChecked { get; set; }
    }
}
