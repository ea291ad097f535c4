/*
 * Holds the display values for one accumulator row: name, total text, formatted text, progress
 * values, plan id and a command. None of these properties raise change notifications, and each row
 * starts hidden with an empty FormattedString.
 */
using System;
using Xamarin.Forms;

namespace JaldeTor.ViewModels
{
    public class AccumulatorDisplayData
    {
        public AccumulatorDisplayData()
        {

            AccFormattedString = new FormattedString();
            //Invisible by default
            IsVisible = false;
        }

        public string Name { get; set; }
        public string Total { get; set; }
        public FormattedString AccFormattedString { get; set; }
        public double Progress { get; set; }
        public int PlanId { get; set; }
        public double ProgressPercent { get; set; }
        public bool IsVisible { get; set; }
        public Command AccumulatorsCommand { get; set; }
    }
}
