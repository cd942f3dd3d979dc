using System.Linq;
using Xamarin.Forms;

namespace RenneLor
{
    // Keeps an Entry's text to digits: a change with any other character is refused.
    public class NumericValidationBehavior : Behavior<Entry>
    {
        protected override void OnAttachedTo(Entry entry)
        {
            entry.TextChanged += OnEntryTextChanged;
            base.OnAttachedTo(entry);
        }

        static void OnEntryTextChanged(object sender, TextChangedEventArgs args)
        {
            // Empty text is allowed so the field can be cleared. A minus sign or decimal point is
            // refused. char.IsDigit also accepts non-ASCII Unicode digits.
            if (!string.IsNullOrEmpty(args.NewTextValue) && !args.NewTextValue.All(char.IsDigit))
                ((Entry)sender).Text = args.OldTextValue;
        }
    }
}
