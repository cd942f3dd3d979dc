/*
 * Holds one denomination's value together with an input for how many of it there are and a label
 * for the resulting amount, which starts at "0.00". The constructor builds both controls, so a new
 * instance is ready to be placed in a layout. CurrencyDenomination is not set here and stays 0
 * until assigned.
 */
using RenneLor;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static System.Convert;

namespace RenneLor
{
    internal sealed class DenominationEntry
    {
        public int CurrencyDenomination;
        public Entry Count;
        public Label Amt;
        public DenominationEntry()
        {
            Count = new Entry
            {
                Keyboard = Keyboard.Numeric,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                WidthRequest = 60,
                BackgroundColor = Color.LightYellow,
                FontSize = Device.GetNamedSize(NamedSize.Body, typeof(Label)),
                Margin = 1,
            };
            // The input is limited to six characters, on top of the numeric keyboard.
            Count.Behaviors.Add(new NumericValidationBehavior());
            Count.Behaviors.Add(new EntryMaxLengthBehavior { MaxLength = 6 });
            Count.VerticalOptions = LayoutOptions.Center;

            Amt = new Label 
            { Text = "0.00", FontSize = Device.GetNamedSize(NamedSize.Body, typeof(Label)), HorizontalOptions = LayoutOptions.EndAndExpand }
            ;
        }
    }

}
