/*
 * A reusable error view that registers four bindable properties: message text, a retry command, a
 * retry-visibility flag and a message font size, so a host page can set or bind them; the
 * constructor loads its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JaldeTor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomExceptionView : ContentView
    {
        /// <summary>
        /// The default is string.Empty, so an unset message reads as empty text rather than null.
        /// </summary>
        public static readonly BindableProperty ErrorMessageProperty = BindableProperty.Create("ErrorMessage", typeof(string), typeof(CustomExceptionView), string.Empty);

        public string ErrorMessage
        {
            // The accessors go through GetValue and SetValue, so bound values and change
            // notifications reach the property.
            get { return (string)GetValue(ErrorMessageProperty); }
            set { SetValue(ErrorMessageProperty, value); }
        }

        public static readonly BindableProperty ErrorExecuteCommandProperty = BindableProperty.Create("ErrorExecuteCommand", typeof(System.Windows.Input.ICommand), typeof(CustomExceptionView), null);

        public System.Windows.Input.ICommand ErrorExecuteCommand
        {
            get { return (System.Windows.Input.ICommand)GetValue(ErrorExecuteCommandProperty); }
            set { SetValue(ErrorExecuteCommandProperty, value); }
        }

        /// <summary>
        /// Defaults to false until a host sets or binds it.
        /// </summary>
        public static readonly BindableProperty IsRetryVisibleProperty = BindableProperty.Create("IsRetryVisible", typeof(bool), typeof(CustomExceptionView), false);

        public bool IsRetryVisible
        {
            get { return (bool)GetValue(IsRetryVisibleProperty); }
            set { SetValue(IsRetryVisibleProperty, value); }
        }


        /// <summary>
        /// The default must be the double literal 18.0, because a default whose type does not match
        /// typeof(double) is rejected when the property is created.
        /// </summary>
        public static readonly BindableProperty ErrorMessageFontSizeProperty = BindableProperty.Create("ErrorMessageFontSize", typeof(double), typeof(CustomExceptionView), 18.0);

        public double ErrorMessageFontSize
        {
            get { return (double)GetValue(ErrorMessageFontSizeProperty); }
            set { SetValue(ErrorMessageFontSizeProperty, value); }
        }

        public CustomExceptionView()
        {
            InitializeComponent();
        }
    }
}
