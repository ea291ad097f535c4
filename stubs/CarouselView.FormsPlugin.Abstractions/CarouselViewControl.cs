// Stand-in for CarouselView.FormsPlugin: the carousel's slides (views) are laid out one after
// another, so the stand-in phone's screen shows each of them.
using System.Collections;
using System.Linq;
using Xamarin.Forms;

namespace CarouselView.FormsPlugin.Abstractions
{
    public enum IndicatorsShape { Circle, Square }

    public enum CarouselViewOrientation { Horizontal, Vertical }

    public class CarouselViewControl : ContentView
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(
            nameof(ItemsSource), typeof(IEnumerable), typeof(CarouselViewControl), null,
            propertyChanged: (b, o, n) => ((CarouselViewControl)b).ShowSlides((IEnumerable)n));

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        /// <summary>
        /// In this stub, the indicator colours, shape, orientation, arrows and indicators are plain
        /// properties that change nothing on screen, unlike the plugin, which draws and lays out by
        /// them.
        /// </summary>
        public Color CurrentPageIndicatorTintColor { get; set; }

        public Color IndicatorsTintColor { get; set; }

        public IndicatorsShape IndicatorsShape { get; set; }

        public CarouselViewOrientation Orientation { get; set; }

        public bool ShowArrows { get; set; }

        public bool ShowIndicators { get; set; }

        private void ShowSlides(IEnumerable slides)
        {
            var layout = new StackLayout();
            foreach (var view in (slides ?? new object[0]).OfType<View>())
            {
                layout.Children.Add(view);
            }
            Content = layout;
        }
    }
}
