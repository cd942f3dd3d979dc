/*
 * Counts cash by denomination. The page builds one grid row per stored note and coin value, and
 * recomputes the total whenever a count changes. It shows that total in figures and in words, and
 * can compare it with an entered balance. OnAppearing rebuilds the whole page through display,
 * which then reloads counts from a save string such as "3,0,1|4,2": note counts before the bar,
 * coin counts after it. OnDisappearing writes the current counts back into that string, both in
 * App.CurrentDenomination and in the database. Static App flags (IsOpened, opennedID,
 * opennedTitle, IsTallyEnabled, SystemBalance) carry state between this page and the pages it
 * navigates to.
 */
using Plugin.Share;
using Plugin.Share.Abstractions;
using SQLite;
using System;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace RenneLor
{
	public partial class MainPage : ContentPage
	{
		IAdInterstitial adInterstitial;
		CultureInfo appCulture;
		/// <summary>
		/// One entry per stored denomination, in stored order. That order is also the order of
		/// values in the save string, so index i here matches position i there.
		/// </summary>
		DenominationEntry[] notes;
		DenominationEntry[] coins;
		/// <summary>
		/// Save string waiting to be applied to the grids by opensaveddenos. It comes from the
		/// constructor argument, or from App.CurrentDenomination when no record has just been
		/// opened.
		/// </summary>
		string opendeno = "";
		/// <summary>
		/// Holds whichever grid display built last: the coin grid when coins exist, otherwise the
		/// note grid. GetView searches only this grid.
		/// </summary>
		Grid grid;
		/// <summary>
		/// Last total computed by calculate or clear. SaveAs and the tally comparison read it.
		/// </summary>
		Int64 FinalAmount;
		Label TOTALAMOUNT;
		/// <summary>
		/// Two alternative "in words" labels. calculate shows exactly one, chosen by whether the
		/// culture's display name mentions India.
		/// </summary>
		Label TotalAmtInFigureIND;
		Label TotalAmtInFigureINTERNATION;
		MelsaTecAds ads;
		StackLayout AdControl;
		/// <summary>
		/// Row holding the balance label and its entry. calculate relabels it with the opened
		/// record's title when a saved record is open.
		/// </summary>
		StackLayout systemBalLayout;
		Button delRecord;
		Label physicalcash;
		Label tallyresult;
		/// <summary>
		/// Runs once per page instance and only sets up state and the toolbar; the grids are built
		/// later by display from OnAppearing.
		/// </summary>
		public MainPage(string ID = "")
		{
			opendeno = "";
			InitializeComponent();
			this.opendeno = ID;
			// When no counts are held in memory, the temporary string saved by OnDisappearing is
			// restored, so counts survive leaving and re-entering the app.
			if (App.CurrentDenomination == "")
			{
				App.CurrentDenomination = DATABASE.GetTempString();
			}
			this.BackgroundColor = Color.AliceBlue;
			this.Title = Properties.Resources.ApplicationName;
			this.ToolbarItems.Clear();
			this.ToolbarItems.Add(new ToolbarItem
			{
				Text = "Save",
				Icon = new FileImageSource { File = "saveicon4.png" },
				Order = ToolbarItemOrder.Primary,
				Command = new Command(ShareChart)
			});

			this.ToolbarItems.Add(new ToolbarItem
			{
				Text = "Save As",
				Icon = new FileImageSource { File = "saveasmin.png" },
				Order = ToolbarItemOrder.Primary,
				Command = new Command(SaveAs)
			});

			this.ToolbarItems.Add(new ToolbarItem
			{
				Text = "Open",
				Icon = new FileImageSource { File = "opensaveddenos.png" },
				Order = ToolbarItemOrder.Primary,
				Command = new Command(OpenCommunique)
			});

			this.ToolbarItems.Add(new ToolbarItem
			{
				Text = "Reset App",
				Icon = new FileImageSource { File = "opensaveddenos.png" },
				Order = ToolbarItemOrder.Primary,
				Command = new Command(ResetApp)
			});

			this.ToolbarItems.Add(new ToolbarItem
			{
				Text = "Settings",
				Icon = new FileImageSource { File = "opensaveddenos.png" },
				Order = ToolbarItemOrder.Primary,
				Command = new Command(OpenSettings)
			});

			this.ToolbarItems.Add(new ToolbarItem
			{
				Text = "Rate",
				Icon = new FileImageSource { File = "opensaveddenos.png" },
				Order = ToolbarItemOrder.Primary,
				Command = new Command(() =>
				{
					Device.OpenUri(new Uri("https://support.example/"));
				})
			});

			this.ToolbarItems.Add(new ToolbarItem
			{
				Text = "Share",
				Icon = new FileImageSource { File = "opensaveddenos.png" },
				Order = ToolbarItemOrder.Primary,
				Command = new Command(() =>
				{
					// The shared text is three resource lines, each followed by a new line, with
					// the public store link attached as the message URL.
					var shareMessage = new ShareMessage();
					shareMessage.Title = Properties.Resources.ApplicationName;
					shareMessage.Text = Properties.Resources.Text + Environment.NewLine;
					shareMessage.Text = shareMessage.Text + Properties.Resources.Text1 + Environment.NewLine;
					shareMessage.Text = shareMessage.Text + Properties.Resources.ApplicationName + Environment.NewLine;
					shareMessage.Url = Properties.Resources.PublicPlayStoreLink;
					CrossShare.Current.Share(shareMessage);

				})
			});

			this.ToolbarItems.Add(new ToolbarItem
			{
				Text = "Visit Site",
				Icon = new FileImageSource { File = "opensaveddenos.png" },
				Order = ToolbarItemOrder.Primary,
				Command = new Command(() =>
				{
					Device.OpenUri(new Uri(Properties.Resources.PublicPlayStoreLink));
				})
			});

			this.ToolbarItems.Add(new ToolbarItem
			{
				Text = "About",
				Icon = new FileImageSource { File = "opensaveddenos.png" },
				Order = ToolbarItemOrder.Primary,
				Command = new Command(OpenAbout)
			});

		}

		/// <summary>
		/// Joins note counts with commas, adds a bar, then joins coin counts with commas. Example:
		/// note counts "3", "", "1" and coin counts "4", "2" give "3,0,1|4,2".
		/// </summary>
		private String GetSaveString()
		{
			var saveString = "";
			var count = 0;
			if (notes != null)
			{
				count = 0;
				foreach (var d in notes)
				{

					// Writing "0" into an empty entry changes its text, which raises TextChanged
					// and so runs calculate as a side effect.
					if (String.IsNullOrEmpty(d.Count.Text))
						d.Count.Text = "0";
					if (count == 0)
					{
						saveString = d.Count.Text;
					}
					else
					{
						saveString = saveString + @"," + d.Count.Text;
					}
					count++;
				}

			}

			if (coins != null)
			{
				count = 0;
				foreach (var c in coins)
				{
					if (String.IsNullOrEmpty(c.Count.Text))
						c.Count.Text = "0";
					if (count == 0)
					{
						// The bar goes before the first coin count. If notes is null, the string
						// therefore begins with "|", and opensaveddenos reads an empty notes part.
						saveString = saveString + @"|" + c.Count.Text;
					}
					else
					{
						saveString = saveString + @"," + c.Count.Text;
					}
					count++;
				}

			}
			return saveString;
		}

		/// <summary>
		/// Splits opendeno at the first bar into a notes part and a coins part. It then writes each
		/// parsed count into the matching entry, and each write triggers calculate.
		/// </summary>
		public void opensaveddenos()
		{
			var opennotes = "";
			var opencoins = "";

			if (opendeno.Length > 0)
			{
				// Without a bar the whole string counts as notes, and opencoins stays empty.
				if (opendeno.IndexOf('|') != -1)
				{
					//has notes and coins
					opennotes = opendeno.Substring(0, opendeno.IndexOf('|'));
					opencoins = opendeno.Substring(opendeno.IndexOf('|') + 1);
				}
				else
				{
					//has only notes
					opennotes = opendeno;
				}
			}

			var onotes = new AppSettings().ExtractDenominations(opennotes);
			var ocoins = new AppSettings().ExtractDenominations(opencoins);
			int i = 0;
			if (onotes != null && notes != null)
			{
				// Counts are applied only when their number matches the current denomination list.
				// After the denominations are edited, a string saved earlier is ignored for that
				// group and the entries stay unchanged.
				if (notes.Count() == onotes.Count())
				{
					while (i < notes.Count())
					{
						notes[i].Count.Text = onotes[i].ToString();
						i++;
					}
				}
			}



			i = 0;
			if (ocoins != null && coins != null)
			{
				if (coins.Count() == ocoins.Count())
				{
					while (i < coins.Count())
					{
						coins[i].Count.Text = ocoins[i].ToString();
						i++;
					}
				}
			}

			// Resets the physical-cash heading colour after loading. calculate recolours it as
			// soon as any count changes.
			if ((App.IsTallyEnabled == true) && (physicalcash != null))
			{
				physicalcash.TextColor = Color.Black;
			}
		}

		/// <summary>
		/// Rebuilds the whole page content: balance row, note grid, coin grid, total labels,
		/// buttons and ads. It then loads any pending save string. OnAppearing calls it each time
		/// the page shows, so every field here is replaced on each appearance.
		/// </summary>
		void display()
		{
			var currentCountry = DATABASE.GetCountryName();
			// With no stored country, a default is used and also saved, so later reads find it.
			if (String.IsNullOrEmpty(currentCountry))
			{
				currentCountry = "United States – English";
				DATABASE.SaveCountryname("United States – English");
			}
			appCulture = new CultureInfo(new CountryDetails().getCountryCulture(currentCountry));

			int[] notesarr;
			int[] coinsarr;
			DATABASE.GetDenominations(out notesarr, out coinsarr);

			var stacklayout = new StackLayout { VerticalOptions = LayoutOptions.StartAndExpand };
			systemBalLayout = new StackLayout() { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.EndAndExpand };
			var sbl = new Label { FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)), HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center };
			sbl.Text = "System Balance";
			systemBalLayout.Children.Add(sbl);
			// The balance entry writes App.SystemBalance on every edit and then reruns calculate,
			// so the tally result follows the balance as it is typed.
			var SysBal = new Entry()
			{
				Keyboard = Keyboard.Numeric,
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				WidthRequest = 100,
				Text = App.SystemBalance.ToString(),
				FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)),
				Margin = new Thickness(10, 10, 10, 10),
				VerticalOptions = LayoutOptions.Center
			};
			SysBal.Behaviors.Add(new NumericValidationBehavior());
			// Eighteen digits top out at 999,999,999,999,999,999, which is below the Int64 maximum
			// of about 9.22 × 10^18.
			SysBal.Behaviors.Add(new EntryMaxLengthBehavior { MaxLength = 18 });
			SysBal.TextChanged += (sender, args) =>
			{
				if (!String.IsNullOrEmpty(SysBal.Text))
				{
					// If conversion throws, the catch leaves App.SystemBalance at its previous
					// value; an empty entry sets it to zero.
					try
					{
						App.SystemBalance = Convert.ToInt64(SysBal.Text);
					}
					catch
					{


					}
				}
				else
				{
					App.SystemBalance = 0;
				}
				calculate(sender, args);
			};

			systemBalLayout.Children.Add(SysBal);

			stacklayout.Children.Add(systemBalLayout);

			// The stored tally setting decides the balance row's visibility and sets
			// App.IsTallyEnabled, which calculate and clear read.
			if (DATABASE.IsCashTallyEnabled())
			{
				App.IsTallyEnabled = true;
				physicalcash = new Label() { FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)), FontAttributes = FontAttributes.Bold, HorizontalTextAlignment = TextAlignment.Center };
				physicalcash.Text = "To The Point - Physical Cash:";
				stacklayout.Children.Add(physicalcash);
			}
			else
			{
				App.IsTallyEnabled = false;
				systemBalLayout.IsVisible = false;
			}



			if (notesarr != null)
			{

				// Each note row is laid out across five columns: value, "x", count entry, "=",
				// amount. Columns 1 and 3 are fixed at 10 units wide.
				notes = new DenominationEntry[notesarr.Count()];


				stacklayout.Children.Add(new Label
				{
					Text = "Denominations - Notes",
					FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)),
					Margin = new Thickness(10, 20, 10, 10),
					FontAttributes = FontAttributes.Bold

				});
				grid = new Grid
				{
					HorizontalOptions = LayoutOptions.CenterAndExpand,
					VerticalOptions = LayoutOptions.Center,
					ColumnSpacing = 10,
					RowSpacing = 10
				};
				grid.ColumnDefinitions.Add(new Xamarin.Forms.ColumnDefinition { Width = new GridLength(65, GridUnitType.Auto) }); //denomination
				grid.ColumnDefinitions.Add(new Xamarin.Forms.ColumnDefinition { Width = new GridLength(10) });
				grid.ColumnDefinitions.Add(new Xamarin.Forms.ColumnDefinition { Width = new GridLength(70, GridUnitType.Auto) }); //count
				grid.ColumnDefinitions.Add(new Xamarin.Forms.ColumnDefinition { Width = new GridLength(10) });
				grid.ColumnDefinitions.Add(new Xamarin.Forms.ColumnDefinition { Width = new GridLength(110, GridUnitType.Auto) }); //amount
				int i = 0;
				while (i < notesarr.Count())
				{
					grid.RowDefinitions.Add(new Xamarin.Forms.RowDefinition { Height = new GridLength(35, GridUnitType.Auto) });
					notes[i] = new DenominationEntry();
					notes[i].CurrencyDenomination = notesarr[i];
					grid.Children.Add(new Label
					{
						Text = notes[i].CurrencyDenomination.ToString(),
						FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)),
						HorizontalOptions = LayoutOptions.EndAndExpand,
						FontAttributes = FontAttributes.Bold
					}, 0, i);
					grid.Children.Add(new Label { Text = " x ", FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)), HorizontalOptions = LayoutOptions.Center }, 1, i);
					// Every count entry shares one handler, so any change recomputes all rows and
					// the grand total, not just its own row.
					notes[i].Count.TextChanged += calculate;
					grid.Children.Add(notes[i].Count, 2, i);
					grid.Children.Add(new Label { Text = " = ", FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)), HorizontalOptions = LayoutOptions.Center }, 3, i);
					grid.Children.Add(notes[i].Amt, 4, i);
					i++;
				}

				var leftrightalign = new StackLayout
				{
					Orientation = StackOrientation.Horizontal,
					HorizontalOptions = LayoutOptions.Center
				};

				leftrightalign.Children.Add(grid);
				stacklayout.Children.Add(leftrightalign);

			}
			else
			{
				// Without stored note denominations, the page sends the user to the settings page,
				// passing true.
				notes = null;
				Navigation.PushAsync(new DenominationSettings(true));
			}

			if (coinsarr != null)
			{

				coins = new DenominationEntry[coinsarr.Count()];

				stacklayout.Children.Add(new Label
				{
					Text = "Denominations - Coins",
					FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)),
					Margin = new Thickness(10, 20, 10, 10),
					FontAttributes = FontAttributes.Bold
				});
				// Reassigns grid. From here on, GetView sees only the coin grid.
				grid = new Grid
				{
					HorizontalOptions = LayoutOptions.CenterAndExpand,
					VerticalOptions = LayoutOptions.CenterAndExpand,
					ColumnSpacing = 10,
					RowSpacing = 10
				};
				grid.ColumnDefinitions.Add(new Xamarin.Forms.ColumnDefinition { Width = new GridLength(65, GridUnitType.Auto) }); //denomination
				grid.ColumnDefinitions.Add(new Xamarin.Forms.ColumnDefinition { Width = new GridLength(10) });
				grid.ColumnDefinitions.Add(new Xamarin.Forms.ColumnDefinition { Width = new GridLength(70, GridUnitType.Auto) }); //count
				grid.ColumnDefinitions.Add(new Xamarin.Forms.ColumnDefinition { Width = new GridLength(10) });
				grid.ColumnDefinitions.Add(new Xamarin.Forms.ColumnDefinition { Width = new GridLength(110, GridUnitType.Auto) }); //amount
				int i = 0;
				while (i < coinsarr.Count())
				{
					grid.RowDefinitions.Add(new Xamarin.Forms.RowDefinition { Height = new GridLength(35, GridUnitType.Auto) });
					coins[i] = new DenominationEntry();
					coins[i].CurrencyDenomination = coinsarr[i];
					grid.Children.Add(new Label { Text = coins[i].CurrencyDenomination.ToString(), FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)), HorizontalOptions = LayoutOptions.EndAndExpand, FontAttributes = FontAttributes.Bold }, 0, i);
					grid.Children.Add(new Label { Text = " x ", FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)), HorizontalOptions = LayoutOptions.Center }, 1, i);
					coins[i].Count.TextChanged += calculate;
					grid.Children.Add(coins[i].Count, 2, i);
					grid.Children.Add(new Label { Text = " = ", FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)), HorizontalOptions = LayoutOptions.Center }, 3, i);
					grid.Children.Add(coins[i].Amt, 4, i);
					i++;
				}

				var leftrightalign = new StackLayout
				{
					Orientation = StackOrientation.Horizontal,
					HorizontalOptions = LayoutOptions.Center
				};

				leftrightalign.Children.Add(grid);
				stacklayout.Children.Add(leftrightalign);

			}
			else
			{
				coins = null;
			}





			// The total labels are created after both grids, so calculate can run only once they
			// exist. Count changes made earlier in display would fail on a null label.
			TOTALAMOUNT = new Label { FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)), HorizontalTextAlignment = TextAlignment.Center, Margin = new Thickness(10), FontAttributes = FontAttributes.Bold };
			TotalAmtInFigureIND = new Label { FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)), Margin = new Thickness(10, 10, 10, 10) };
			TotalAmtInFigureINTERNATION = new Label { FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)), Margin = new Thickness(10, 10, 10, 10) };
			stacklayout.Children.Add(TOTALAMOUNT);
			stacklayout.Children.Add(TotalAmtInFigureIND);
			stacklayout.Children.Add(TotalAmtInFigureINTERNATION);

			// The tally result starts hidden. calculate shows it only while a saved record is
			// open.
			tallyresult = new Label { FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)), FontAttributes = FontAttributes.Bold, HorizontalTextAlignment = TextAlignment.Center, IsVisible = false };
			stacklayout.Children.Add(tallyresult);

			var savedstack = new StackLayout() { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.CenterAndExpand };
			savedstack.Margin = new Thickness(20, 20, 20, 20);
			savedstack.Padding = new Thickness(20);

			var clearButton = new Button() { Text = "Clear" };
			clearButton.BackgroundColor = Color.Transparent;
			clearButton.HorizontalOptions = LayoutOptions.CenterAndExpand;
			// Clearing resets every count. It also shows an interstitial ad when that flag is set,
			// and fetches a new ad for the other ad control when it exists.
			clearButton.Clicked += (sender, args) =>
			{
				this.clear();
				if (App.GoogleADEnabled)
				{
					adInterstitial = DependencyService.Get<IAdInterstitial>();
					adInterstitial.ShowAd();
				}
				if (ads != null && App.AmazonADEnabled)
				{
					ads.RetrieveAd();
				}
			};

			savedstack.Children.Add(clearButton);
			delRecord = new Button() { Text = "Delete Record", BackgroundColor = Color.Transparent, HorizontalOptions = LayoutOptions.CenterAndExpand, IsVisible = false };
			// Deletion needs a record to be open, which is shown by a non-empty App.opennedID, and
			// a confirmed prompt. The page is cleared only when the delete call returns 1.
			delRecord.Clicked += async (sender, args) =>
			{
				if (App.opennedID != "")
				{

					var result = await DisplayAlert(Properties.Resources.DeleteRecord, $"Do you wish to delete the record " + App.opennedTitle, Properties.Resources.DeleteRecord, Properties.Resources.OopsNo);
					if (result)
					{

						if (App.opennedID == "")
						{
							await DisplayAlert(Properties.Resources.OpenRecord, "Huh.. You are not working on any saved Count. " + App.opennedTitle, Properties.Resources.OK, "");
						}
						else
						{
							var op = DATABASE.DeleteRecord(App.opennedID);
							if (op == 1)
							{
								this.clear();
							}
						}

					};
				}
			};

			savedstack.Children.Add(delRecord);
			stacklayout.Children.Add(savedstack);
			stacklayout.Children.Add(new Label { HeightRequest = 30 });

			var scrollview = new ScrollView
			{
				VerticalOptions = LayoutOptions.FillAndExpand,
				Content = stacklayout
			};


			// The stored ad setting decides whether the ad control is added inside the scrolling
			// content, and it sets the matching App flag that the Clear button reads.
			if (DATABASE.IsAmazonAdsEnabled())
			{
				App.AmazonADEnabled = true;
				ads = new MelsaTecAds();
				AdControl = new StackLayout
				{
					HeightRequest = 100,
					VerticalOptions = LayoutOptions.StartAndExpand,
					HorizontalOptions = LayoutOptions.Center,
					BackgroundColor = Color.Transparent
				};

				AdControl.Children.Add(ads.GetControl());
				stacklayout.Children.Add(AdControl);
				ads.RetrieveAd();
			}
			else
			{
				App.AmazonADEnabled = false;
			}
			stacklayout.Children.Add(new Label { HeightRequest = 30 });

			var combinedlayout = new StackLayout();
			combinedlayout.Children.Add(scrollview);
			if (DATABASE.IsGoogleAdsEnabled())
			{
				DateTime startfrom = DATABASE.GoogleAdsStartFrom();
				// The stored start time is converted to local time before it is subtracted from
				// local now. The banner is added below the scroll view only when more than 72
				// hours have passed.
				TimeSpan elapsedSpan = DateTime.Now - startfrom.ToLocalTime();

				if (elapsedSpan.TotalHours > 72)
				{
					var ad = new AdBanner();
					ad.Size = AdBanner.Sizes.LargeBanner;
					ad.VerticalOptions = LayoutOptions.End;

					App.GoogleADEnabled = true;
					combinedlayout.Children.Add(ad);
				}
				else
				{
					App.GoogleADEnabled = false;
				}
			}
			else
			{
				App.GoogleADEnabled = false;
			}

			Content = combinedlayout;
			// A just-opened record (IsOpened true) keeps the ID passed to the constructor;
			// otherwise the in-memory counts replace it.
			if (App.CurrentDenomination != "" && App.IsOpened == false)
			{
				this.opendeno = App.CurrentDenomination;
			}
			if (this.opendeno != "")
			{
				// Counts are loaded before IsOpened is cleared. The TextChanged calls that the
				// load triggers then still see an open record and show its balance and Delete
				// button. Any later edit, with IsOpened false, clears opennedID and hides them
				// again.
				opensaveddenos();
				App.IsOpened = false;
			}

		}

		/// <summary>
		/// Works out the culture and then rebuilds the page; display works out the culture again
		/// itself. The screen is asked to stay on while the page is visible.
		/// </summary>
		protected override void OnAppearing()
		{
			base.OnAppearing();
			var currentCountry = DATABASE.GetCountryName();
			if (String.IsNullOrEmpty(currentCountry))
			{
				currentCountry = "United States – English";

			}
			appCulture = new CultureInfo(new CountryDetails().getCountryCulture(currentCountry));
			display();
			ScreenLock.RequestActive();
		}

		protected override void OnDisappearing()
		{
			base.OnDisappearing();
			// Saves the counts to both memory and the database before leaving, so the next
			// display, or a restart via the constructor, restores them.
			App.CurrentDenomination = GetSaveString();
			DATABASE.SaveTempDataString(App.CurrentDenomination);
			ScreenLock.RequestRelease();
		}


		/// <summary>
		/// Sets the visibility of the open-record and tally controls first, then sums denomination
		/// times count over notes and coins. A count that fails to parse counts as zero. Example:
		/// 500 × 3 and 10 × 4 give 1540. Finally it writes the total, the words, and the tally
		/// result.
		/// </summary>
		private void calculate(object sender, TextChangedEventArgs args)
		{
			var counter = 0;
			// While a record is open, the balance label shows the record title, and the Delete
			// button and tally result are visible.
			if (App.IsOpened == true)
			{
				delRecord.IsVisible = true;
				systemBalLayout.IsVisible = true;
				tallyresult.IsVisible = true;
				var label1 = (Label)systemBalLayout.Children[0];
				label1.Text = App.opennedTitle + " - Balance :";
				while (systemBalLayout.Children.Count() > counter)
				{

					if (counter == 0)
					{
						systemBalLayout.Children[counter].IsVisible = true;
					}
					else
					{
						systemBalLayout.Children[counter].IsVisible = true;
					}
					counter++;
				}

			}
			else
			{

				// With no record open, the open-record title and ID are cleared on every
				// recalculation. The balance row shows only when tally is enabled.
				if (App.IsTallyEnabled == true)
				{
					App.opennedTitle = "";
					App.opennedID = "";
					tallyresult.IsVisible = false;
					delRecord.IsVisible = false;
					systemBalLayout.IsVisible = true;
					var label1 = (Label)systemBalLayout.Children[0];
					label1.Text = "System Balance";
					while (systemBalLayout.Children.Count() > counter)
					{

						systemBalLayout.Children[counter].IsVisible = true;
						counter++;
					}
				}
				else
				{
					App.opennedTitle = "";
					App.opennedID = "";
					// These null checks are needed because calculate can run before display has
					// created the controls.
					if (tallyresult != null)
						tallyresult.IsVisible = false;
					if (systemBalLayout != null)
						systemBalLayout.IsVisible = false;
					if (delRecord != null)
						delRecord.IsVisible = false;
				}


			}

			long op = 0;
			int i = 0;
			while (notes != null && i < notes.Count())
			{
				// A count entry that is empty or non-numeric contributes 0 to the total, and its
				// amount shows 0.
				if (int.TryParse(notes[i].Count.Text, out int q))
				{
					notes[i].Amt.Text = string.Format(appCulture, "{0}", notes[i].CurrencyDenomination * q);
					op = op + (notes[i].CurrencyDenomination * q);
				}
				else
				{
					notes[i].Amt.Text = string.Format(appCulture, "{0}", notes[i].CurrencyDenomination * 0);
					op = op + (notes[i].CurrencyDenomination * 0);
				}

				i++;
			}

			i = 0;
			if (coins != null)
			{
				while (i < coins.Count())
				{
					if (int.TryParse(coins[i].Count.Text, out int q))
					{
						coins[i].Amt.Text = string.Format(appCulture, "{0}", coins[i].CurrencyDenomination * q);
						op = op + (coins[i].CurrencyDenomination * q);

					}
					else
					{
						coins[i].Amt.Text = string.Format(appCulture, "{0}", coins[i].CurrencyDenomination * 0);
						op = op + (coins[i].CurrencyDenomination * 0);

					}
					i++;
				}
			}

			FinalAmount = op;
			TOTALAMOUNT.Text = "Total Amount : " + string.Format(appCulture, "{0}", op);

			// The words come from FinancialTools when the culture's display name contains "INDIA"
			// in any case, and from MultiCurrency otherwise. Only the matching label is made
			// visible.
			if (appCulture.DisplayName.ToUpper().IndexOf("INDIA") != -1)
			{
				TotalAmtInFigureIND.Text = "In Figure : " + Environment.NewLine;
				TotalAmtInFigureIND.Text = TotalAmtInFigureIND.Text + @"               " + FinancialTools.GetAmountinWords(op);
				TotalAmtInFigureIND.IsVisible = true;
				TotalAmtInFigureINTERNATION.IsVisible = false;
			}
			else
			{
				TotalAmtInFigureINTERNATION.Text = "In Figure : " + Environment.NewLine;
				var ch = new MultiCurrency(Criteria.Foreign);
				TotalAmtInFigureINTERNATION.Text = TotalAmtInFigureINTERNATION.Text + ch.ConvertToWord(op.ToString(), Color.Brown) + @"-Only";
				TotalAmtInFigureIND.IsVisible = false;
				TotalAmtInFigureINTERNATION.IsVisible = true;

			}

			// Compares the total with the balance. Example: balance 2000 and total 1540 give
			// "Shortage : 460" in red; a total of 2500 gives "Excess : 500" in blue; equal values
			// give "Tallied !" in green.
			if ((App.IsTallyEnabled == true) && (physicalcash != null))
			{
				if (FinalAmount < App.SystemBalance)
				{
					tallyresult.Text = string.Format(appCulture, "Shortage : {0}", App.SystemBalance - FinalAmount);
					physicalcash.TextColor = Color.Red;
					tallyresult.TextColor = Color.Red;
				}
				else if (FinalAmount > App.SystemBalance)
				{
					tallyresult.Text = string.Format(appCulture, "Excess : {0}", FinalAmount - App.SystemBalance);
					physicalcash.TextColor = Color.Blue;
					tallyresult.TextColor = Color.Blue;
				}
				else if (FinalAmount == App.SystemBalance)
				{
					tallyresult.Text = string.Format(appCulture, "Tallied !");
					physicalcash.TextColor = Color.Green;
					tallyresult.TextColor = Color.Green;
				}



			}

		}

		/// <summary>
		/// Empties every count entry, and each change fires calculate. It then sets every amount
		/// and the total to zero and blanks both word labels. With tally enabled it also closes any
		/// open record.
		/// </summary>
		private void clear()
		{

			long op = 0; int i = 0;
			if (notes != null)
			{
				while (i < notes.Count())
				{


					// The text is now empty, so the TryParse below always fails and the else
					// branch writes a zero amount.
					notes[i].Count.Text = "";
					if (int.TryParse(notes[i].Count.Text, out int q))
					{
						notes[i].Amt.Text = string.Format(appCulture, "{0}", notes[i].CurrencyDenomination * q);
						op = op + (notes[i].CurrencyDenomination * q);
					}
					else
					{
						notes[i].Amt.Text = string.Format(appCulture, "{0}", notes[i].CurrencyDenomination * 0);
						op = op + (notes[i].CurrencyDenomination * 0);
					}

					i++;
				}
			}
			i = 0;
			if (coins != null)
			{
				while (i < coins.Count())
				{
					coins[i].Count.Text = "";
					if (int.TryParse(coins[i].Count.Text, out int q))
					{
						coins[i].Amt.Text = string.Format(appCulture, "{0}", coins[i].CurrencyDenomination * q);
						op = op + (coins[i].CurrencyDenomination * q);

					}
					else
					{
						coins[i].Amt.Text = string.Format(appCulture, "{0}", coins[i].CurrencyDenomination * 0);
						op = op + (coins[i].CurrencyDenomination * 0);

					}
					i++;
				}
			}

			FinalAmount = op;
			TOTALAMOUNT.Text = "Total Amount : " + string.Format(appCulture, "{0}", op);
			TotalAmtInFigureIND.Text = "";
			TotalAmtInFigureINTERNATION.Text = "";
			if (App.IsTallyEnabled == true)
			{
				if (physicalcash != null)
				{
					physicalcash.TextColor = Color.Black;
				}
				if (tallyresult != null)
				{
					tallyresult.Text = "";
				}
				App.IsOpened = false;
				App.opennedID = "";
				App.opennedTitle = "";
			}
		}

		/// <summary>
		/// Reads the note and coin denomination lists from the first AppSettings row. The return
		/// code follows the path taken: 0 when the lists are read; 1 when no connection is
		/// returned; 2 when Insert returns a non-zero result on an empty table; 3 when an exception
		/// is thrown; 4 after the default row was inserted with an Insert result of 0. Every code
		/// except 0 leaves both outputs null.
		/// </summary>
		private int GetDenominations(out int[] n, out int[] c)
		{

			SQLite.SQLiteConnection conn = null;
			try
			{
				conn = DependencyService.Get<IDataBase>().DBConnect("renvevel.db");
				if (conn == null)
				{
					n = null;
					c = null;
					return 1;
				}
				conn.CreateTable<AppSettings>();
				var listofsettings = conn.Query<AppSettings>("Select * from AppSettings");

				// On an empty table a default row is inserted, but that same call still reports
				// null lists, so the inserted values are read only on a later call.
				if (listofsettings.Count() == 0)
				{
					var dbaseresult = conn.Insert(new AppSettings()
					{
						IsFirstRun = true,
						NotesRenvevel = "1,2,5,10,20,50,100,200,500,1000,2000",
						CoinsRenvevel = "1,2,5,10"
					});

					if (dbaseresult != 0)
					{
						n = null;
						c = null;
						return 2;
					}
				}
				else
				{
					if (!String.IsNullOrEmpty(listofsettings[0].NotesRenvevel))
					{
						n = listofsettings[0].ExtractDenominations(listofsettings[0].NotesRenvevel);
					}
					else
					{
						n = null;
					}

					if (!String.IsNullOrEmpty(listofsettings[0].CoinsRenvevel))
					{
						c = listofsettings[0].ExtractDenominations(listofsettings[0].CoinsRenvevel);
					}
					else
					{
						c = null;
					}
					return 0;
				}

			}
			catch (System.Exception)
			{
				n = null;
				c = null;
				return 3;


			}
			finally
			{
				// The finally block closes the connection on every return path, including the
				// exception path.
				if (conn != null)
				{
					conn.Close();
				}
			}
			n = null;
			c = null;
			return 4;
		}

		/// <summary>
		/// Returns the first child of the current grid at the given column and row, or null when
		/// none matches. display must have run first, since grid is null before that.
		/// </summary>
		public View GetView(int col, int row)
		{
			foreach (var view in grid.Children)
			{
				if (col == Grid.GetColumn(view))
					switch (row)
					{
						case int n when n == Grid.GetRow(view):
							return view;
						default:
							break;
					}
			}
			return null;
		}

		/// <summary>
		/// Builds a plain-text chart with one "value x count = amount" line per denomination,
		/// followed by the total and the words for the label chosen by culture. The coin heading is
		/// added only when at least one coin denomination exists.
		/// </summary>
		void ShareChart()
		{
			var s = "";
			// Any exception while building leaves whatever text was gathered so far, and that
			// partial text is still shared.
			try
			{

				var count = 0;

				s = Properties.Resources.DenominationsChart + Environment.NewLine;
				while (notes != null && count < notes.Count())
				{
					s = s + notes[count].CurrencyDenomination.ToString() +
					" x " + notes[count].Count.Text +
					" = " + notes[count].Amt.Text +
					Environment.NewLine;
					count++;
				}

				count = 0;
				if (coins != null)
				{
					if (coins.Count() > 0)
						s = s + Properties.Resources.Coins + Environment.NewLine;
					while (count < coins.Count())
					{
						s = s + coins[count].CurrencyDenomination.ToString() + " x " + coins[count].Count.Text + " = " + coins[count].Amt.Text + Environment.NewLine;
						count++;
					}

				}

				s = s + Environment.NewLine + TOTALAMOUNT.Text + Environment.NewLine;




				if (appCulture.DisplayName.ToUpper().IndexOf("INDIA") != -1)
				{
					s = s + Environment.NewLine + TotalAmtInFigureIND.Text;
				}
				else
				{
					s = s + Environment.NewLine + TotalAmtInFigureINTERNATION.Text;
				}

			}
			catch
			{

			}

			var shareitem = new ShareMessage();
			shareitem.Title = Properties.Resources.DenominationsChart;
			shareitem.Text = s;
			CrossShare.Current.Share(shareitem);

		}
		void SaveAs()
		{
			// Passes the same save string used for temporary storage, with empty counts already
			// filled with "0", together with the last computed total.
			Navigation.PushAsync(new SaveNamePage(GetSaveString(), FinalAmount));
		}

		void OpenCommunique()
		{
			var tools = new CommonTools();
			// The communique page opens only when a connection check passes; otherwise an alert is
			// shown and nothing is pushed.
			if (tools.IsConnected())
			{
				Navigation.PushAsync(new Communique());
			}
			else
			{
				DisplayAlert(Properties.Resources.Alert, Properties.Resources.InternetConnectivityNotAvailable, Properties.Resources.OK);
			}
		}

		async void ResetApp()
		{
			// Deletes all denominations only after the user confirms.
			var result = await DisplayAlert(Properties.Resources.Reset, $"Do you wish to delete all Denominations and reset ?", Properties.Resources.Reset, Properties.Resources.OopsNo);
			if (result)
			{

				DATABASE.DeleteAllDenomiations();
			}
		}

		void OpenSettings()
		{
			// Passes false, unlike display's redirect when no notes are stored, which passes true.
			Navigation.PushAsync(new DenominationSettings(false));
		}
		void OpenAbout()
		{
			Navigation.PushAsync(new About());
		}

	}
}
