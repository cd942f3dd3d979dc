using Xamarin.Forms;

namespace RenneLor
{
    // Keeps at most MaxLength characters in an Entry.
    public class EntryMaxLengthBehavior : Behavior<Entry>
    {
        public int MaxLength { get; set; }

        protected override void OnAttachedTo(Entry entry)
        {
            entry.TextChanged += OnEntryTextChanged;
            base.OnAttachedTo(entry);
        }

        /// <summary>
        /// Truncating sets Text, which raises TextChanged again; that second pass does nothing
        /// because the length now equals MaxLength.
        /// </summary>
        void OnEntryTextChanged(object sender, TextChangedEventArgs args)
        {
            if (args.NewTextValue != null && args.NewTextValue.Length > MaxLength)
                ((Entry)sender).Text = args.NewTextValue.Substring(0, MaxLength);
        }
    }
}
