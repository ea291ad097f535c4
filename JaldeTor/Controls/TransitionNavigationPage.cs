/*
 * Extends the Xamarin.Forms NavigationPage with a bindable TransitionType property, which defaults
 * to SlideFromBottom and binds two-way. The enum below lists the allowed values. The class only
 * stores the choice, and any animation depends on code that reads the property.
 */
using Xamarin.Forms;

namespace JaldeTor.Controls
{
    public class TransitionNavigationPage : NavigationPage
    {
        /// <summary>
        /// The property is registered under the name "TransitionType". The wrapper goes through
        /// GetValue and SetValue, so bindings and styles see every assignment.
        /// </summary>
        public static readonly BindableProperty TransitionTypeProperty = BindableProperty.Create(
             "TransitionType", typeof(TransitionType), typeof(TransitionNavigationPage), TransitionType.SlideFromBottom, BindingMode.TwoWay);

        public TransitionType TransitionType
        {
            get { return (TransitionType)GetValue(TransitionTypeProperty); }
            set { SetValue(TransitionTypeProperty, value); }
        }

        public TransitionNavigationPage() : base() { }
        public TransitionNavigationPage(Page root) : base(root) { }
    }

    public enum TransitionType
    {
        /// <summary>
        /// None is -1, so that default(TransitionType), which is 0, means Default.
        /// </summary>
        None = -1,
        Default = 0,
        Fade = 1,
        Flip = 2,
        Scale = 3,
        SlideFromLeft = 4,
        SlideFromRight = 5,
        SlideFromTop = 6,
        SlideFromBottom = 7 
    }
}
