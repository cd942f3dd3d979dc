/*
 * Builds, entirely in code, a scrollable page for editing note and coin denominations, the country
 * and the cash-tally switch. Each denomination is a horizontal row made by addRow. The row's
 * hidden label holds its 1-based position, and its entry at child index 1 holds the value. The up,
 * down and remove handlers and the Done handler all find controls through these fixed child
 * indexes. Saved values are loaded into rows when the page is built. Done reads the rows back in
 * order, saves everything through DATABASE, and on first run opens the calculator before removing
 * this page.
 */
using Xamarin.Essentials;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static System.Convert;

namespace RenneLor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DenominationSettings : ContentPage
    {
        public DenominationSettings(bool IsFirstRun = false)
        {
            InitializeComponent();
            Title = "Select Denominations";

            StackLayout root = new StackLayout()
            {
                VerticalOptions = LayoutOptions.StartAndExpand
            };
            root.Children.Add(new Label { Text = "Set Your Denominations:", FontSize = 24, FontAttributes = FontAttributes.Bold });
            StackLayout notebox = new StackLayout();
            Button AddNoteBtn = new Button
            {
                Text = "Add Note Denominations",
                Image = "plus.png",
                HorizontalOptions = LayoutOptions.StartAndExpand,
                BackgroundColor = Color.Transparent,
                BorderRadius = 0
            };
            AddNoteBtn.Clicked += (sender, e) =>
              {
                  // The id is the row's 1-based position, taken before it is added, so a third row
                  // gets "3". The up, down and remove handlers depend on the id always equalling
                  // index + 1.
                  notebox.Children.Add(addRow((notebox.Children.Count + 1).ToString()));
              };

            root.Children.Add(notebox);
            root.Children.Add(AddNoteBtn);

            root.Children.Add(new Label { Text = "Notes \t\t\t\t\t\t\t\tIncluded?", FontSize = 18, FontAttributes = FontAttributes.Bold });
            StackLayout coinbox = new StackLayout();
            Button AddCoinBtn = new Button
            {
                Text = "Add Coin Denominations",
                Image = "plus.png",
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                BorderRadius = 0
            };
            AddCoinBtn.Clicked += (sender, e) =>
              {
                  coinbox.Children.Add(addRow((coinbox.Children.Count + 1).ToString()));
              };
            root.Children.Add(coinbox);
            root.Children.Add(AddCoinBtn);

            var country = new Picker { Title = "Country", ItemsSource = new CountryDetails().getCountryList() };
            // The switch starts from the stored cash-tally setting, so an unchanged switch saves
            // the same value back.
            var tally = new Switch { IsToggled = DATABASE.IsCashTallyEnabled() };
            root.Children.Add(country);
            root.Children.Add(new Label { Text = "Cash Tally" });
            root.Children.Add(tally);

            Button AddDenominationFinish = new Button
            {
                Text = "Done",
                Image = "check.png",
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.Center,
                BorderRadius = 0,
                BorderColor = Color.Transparent
            };
            // Only the button text changes on first run; the navigation difference is handled in
            // the Done handler.
            if (IsFirstRun == true)
                AddDenominationFinish.Text = "Get Started!";
            AddDenominationFinish.Clicked += (sender, e) =>
            {
                // With no rows, the empty arrays are passed on, so SaveDenominations receives an
                // empty array rather than null.
                int[] notes = { }, coins = { };
                if (notebox.Children.Count > 0)
                {
                    notes = new int[notebox.Children.Count];
                    // Rows are read in display order, so reordering with the arrows changes the
                    // saved order. TryParse leaves 0 when the text is blank or not a whole number,
                    // so an empty row is saved as 0.
                    for (int i = 0; i < notebox.Children.Count; i++)
                        int.TryParse(((Entry)((StackLayout)notebox.Children[i]).Children[1]).Text, out notes[i]);
                }
                if (coinbox.Children.Count > 0)
                {
                    coins = new int[coinbox.Children.Count];
                    for (int i = 0; i < coinbox.Children.Count; i++)
                        int.TryParse(((Entry)((StackLayout)coinbox.Children[i]).Children[1]).Text, out coins[i]);
                }
                DATABASE.SaveDenominations(notes, coins);
                // If no country was picked, SelectedItem is null and the cast passes null through.
                DATABASE.SaveCountryname((string)country.SelectedItem);
                DATABASE.UpdateCashTally(tally.IsToggled);
                if (IsFirstRun == true)
                {
                    // PushAsync is not awaited, so RemovePage runs as soon as the push has
                    // started. On first run the calculator therefore replaces this page in the
                    // stack. Otherwise the page simply closes.
                    Navigation.PushAsync(new MasterDetailedCalc(), true);
                }
                Navigation.RemovePage(this);
            };
            root.Children.Add(AddDenominationFinish);

            // Saved values load after the Done handler is wired. Rows are added one at a time, so
            // each row's id matches its position, just as with the add buttons.
            DATABASE.GetDenominations(out int[] savedNotes, out int[] savedCoins);
            country.SelectedItem = DATABASE.GetCountryName();
            if (savedNotes != null)
            {
                foreach (int item in savedNotes)
                {
                    notebox.Children.Add(addRow((notebox.Children.Count + 1).ToString()));
                    ((Entry)((StackLayout)notebox.Children[notebox.Children.Count - 1]).Children[1]).Text = item.ToString();
                }
            }
            if (savedCoins != null)
            {
                foreach (int item in savedCoins)
                {
                    coinbox.Children.Add(addRow((coinbox.Children.Count + 1).ToString()));
                    ((Entry)((StackLayout)coinbox.Children[coinbox.Children.Count - 1]).Children[1]).Text = item.ToString();
                }
            }
            // The ad strip is added after the Done button, so it appears below it. RetrieveAd is
            // called only after the control is in the layout.
            if (App.AmazonADEnabled)
            {
                var AdCenter = new MelsaTecAds();
                var AdArea = new StackLayout()
                {
                    HeightRequest = 50,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    HorizontalOptions = LayoutOptions.Fill,
                    BackgroundColor = Color.Transparent,
                };
                AdArea.Children.Add(AdCenter.GetControl());
                root.Children.Add(AdArea);
                AdCenter.RetrieveAd();
            }

            // An empty 100-high label leaves blank space at the end of the scrolled content.
            root.Children.Add(new Label { HeightRequest = 100 });
            Content = new ScrollView { Content = root };
            BackgroundImage = "background.jpg";
        }

        /// <summary>
        /// Builds one row whose children are, in order: a hidden id label, a numeric entry, and the
        /// up, down and remove buttons. The other handlers rely on index 0 being the label and
        /// index 1 the entry. The handlers find their container through newrow.Parent at click
        /// time, so the same row works in either the note box or the coin box.
        /// </summary>
        StackLayout addRow(string id)
        {
            StackLayout newrow = new StackLayout()
            {
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Horizontal
            };
            var count = new Entry
            {
                Keyboard = Keyboard.Numeric,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                WidthRequest = 100,
                BackgroundColor = Color.LightYellow,
                FontSize = 24,
                Margin = 1,
                HorizontalTextAlignment = TextAlignment.End,
                HeightRequest = 56
            };
            count.Behaviors.Add(new NumericValidationBehavior());
            count.Behaviors.Add(new EntryMaxLengthBehavior { MaxLength = 6 });
            count.VerticalOptions = LayoutOptions.FillAndExpand;
            var sr = new Label { Text = id, IsVisible = false };
            newrow.Children.Add(sr);
            newrow.Children.Add(count);
            Button up = new Button
            {
                BackgroundColor = Color.Transparent,
                Image = "uparrow.png",
                WidthRequest = 50
            };
            // Moving up swaps only the entry texts with the row above; the rows and their ids stay
            // where they are. For id "3" it swaps the entries at indexes 2 and 1.
            up.Clicked += (sender, e) =>
                {
                    StackLayout Denoboxes = (StackLayout)newrow.Parent;
                    // Id 1 has no row above it, so the first row does nothing.
                    if (ToInt32(sr.Text) - 1 > 0)
                    {
                        var temp = ((Entry)((StackLayout)Denoboxes.Children[ToInt32(sr.Text) - 1]).Children[1]).Text;
                        ((Entry)((StackLayout)Denoboxes.Children[ToInt32(sr.Text) - 1]).Children[1]).Text = ((Entry)((StackLayout)Denoboxes.Children[ToInt32(sr.Text) - 2]).Children[1]).Text;
                        ((Entry)((StackLayout)Denoboxes.Children[ToInt32(sr.Text) - 2]).Children[1]).Text = temp;
                    }
                };
            Button down = new Button
            {
                BackgroundColor = Color.Transparent,
                Image = "downarrow.png",
                WidthRequest = 50
            };
            down.Clicked += (sender, e) =>
                {
                    var Denoboxes = (StackLayout)newrow.Parent;
                    // An id below the row count means a row exists below this one. For id 2 of 3,
                    // the entries at indexes 1 and 2 are swapped; the last row does nothing.
                    if (ToInt32(sr.Text) < Denoboxes.Children.Count())
                    {
                        var temp = ((Entry)((StackLayout)Denoboxes.Children[ToInt32(sr.Text) - 1]).Children[1]).Text;
                        ((Entry)((StackLayout)Denoboxes.Children[ToInt32(sr.Text) - 1]).Children[1]).Text = ((Entry)((StackLayout)Denoboxes.Children[ToInt32(sr.Text)]).Children[1]).Text;
                        ((Entry)((StackLayout)Denoboxes.Children[ToInt32(sr.Text)]).Children[1]).Text = temp;
                    }
                };
            Button remove = new Button
            {
                Image = "remove.png",
                WidthRequest = 50,
                BackgroundColor = Color.Transparent
            };
            remove.Clicked += (sender, e) =>
                {
                    var Denoboxes = (StackLayout)newrow.Parent;
                    // The row is removed at index id - 1, and then every remaining hidden label is
                    // renumbered. Without this, later arrow or remove clicks would address the
                    // wrong rows. For example, after removing row 2 of 4, the old rows 3 and 4
                    // become 2 and 3.
                    Denoboxes.Children.RemoveAt(ToInt32(sr.Text) - 1);
                    for (int i = 0; i < Denoboxes.Children.Count(); i++)
                        ((Label)((StackLayout)Denoboxes.Children[i]).Children[0]).Text = (i + 1).ToString();
                };

            newrow.Children.Add(up);
            newrow.Children.Add(down);
            newrow.Children.Add(remove);
            return newrow;
        }
    }
}
