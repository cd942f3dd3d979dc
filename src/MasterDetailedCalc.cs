/*
 * Builds a split master-detail screen: the master pane lists saved calculation sheets and the
 * detail pane hosts a MainPage calculator. Each time IsPresentedChanged fires with IsPresented
 * true, the list is rebuilt from DATABASE.GetCalcRecordList into SavedListModel rows, which
 * CustomViewCell renders. Tapping a row sets the App fields for the opened sheet, swaps the detail
 * for a new MainPage built from that sheet's denomination string, and sets IsPresented to false.
 * savedRecords is the one collection shared between the reload handler and the ListView.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.Connectivity;
using Xamarin.Essentials;
using Plugin.Share;

namespace RenneLor
{
	public class MasterDetailedCalc : MasterDetailPage
	{
		/// <summary>
		/// The same instance is cleared and refilled on every reload, then assigned as the list's
		/// ItemsSource.
		/// </summary>
		public ObservableCollection<SavedListModel> savedRecords { get; set; }
		ListView SavedList;
		public MasterDetailedCalc()
		{
			NavigationPage.SetHasNavigationBar(this, false);
			Title = "";
            savedRecords = new ObservableCollection<SavedListModel>();
			MasterBehavior = MasterBehavior.Split;

			#region MasterPage UI

			// Rows have a fixed height of 125, and each row is a new CustomViewCell created by the
			// DataTemplate.
			SavedList = new ListView()
			{
				VerticalOptions = LayoutOptions.FillAndExpand,
				RowHeight = 125,
				Margin = new Thickness(0, 30, 0, 20),
				ItemTemplate = new DataTemplate(typeof(CustomViewCell))
			};

            try
            {

				var savedLabel = new Label { Text = "Saved List", FontSize = 22, FontAttributes = FontAttributes.Bold, HorizontalTextAlignment = TextAlignment.Center };
				var banner = new AdBanner
				{
					Size = AdBanner.Sizes.Standardbanner,
					VerticalOptions = LayoutOptions.End
				};

				var masterPage = new ContentPage
				{
					Title = "Record",
					Content = new StackLayout
					{
						Orientation = StackOrientation.Vertical,
						Children =
					{
						savedLabel,
						SavedList,
						banner,
					},
						BackgroundColor = Color.Snow
					}
				};

				// SavedList is created before this try block, so the handlers below are attached
				// even if building the master page throws.
				Master = masterPage;

            }
            catch (Exception)
			{

			}
			#endregion
			SavedList.IsPullToRefreshEnabled = true;
			// Pulling to refresh does not reload any data; it waits one second and then stops the
			// indicator. Records are reloaded only in MasterDetailedCalc_IsPresentedChanged.
			SavedList.Refreshing += async (sender, e) =>
			{
				await Task.Delay(TimeSpan.FromSeconds(1));
				SavedList.IsRefreshing = false;
				SavedList.EndRefresh();
			};
			SavedList.ItemTapped += SavedList_ItemTapped;
			// The detail starts as a blank calculator with an empty denomination string, the same
			// constructor the tap handler calls with saved data.
			Detail = new NavigationPage(new MainPage(""));
			IsPresentedChanged += MasterDetailedCalc_IsPresentedChanged;
		}

        protected override void OnAppearing()
        {
			base.OnAppearing();
        }
		void MasterDetailedCalc_IsPresentedChanged(object sender, EventArgs e)
		{
			// Setting IsPresented to false in the tap handler also raises this event, and that
			// call does nothing here.
			if (IsPresented)
			{
                savedRecords.Clear();
				// If this returns null, the list stays empty after the Clear above.
				var tempListData = DATABASE.GetCalcRecordList();
				if (tempListData != null)
				{
					foreach (var item in tempListData)
					{
						if (!string.IsNullOrEmpty(item.Title))
						{
							// Titles longer than 15 characters keep their first 12 characters and
							// gain "...". A 20-character title therefore becomes 15 characters.
							if (item.Title.Length > 15)
							{
								item.Title = item.Title.Substring(0, 12) + "...";
							}
						}

						// Amount is turned into a string, and the date is shown in local time as
						// MM-dd-yyyy after a "Saved On : " prefix.
						savedRecords.Add(new SavedListModel()
						{
							ID = item.ID,
							DenominationList = item.RenvevelList,
							Title = item.Title,
							SavedDateTime = "Saved On : " + item.LastModifiedOn.ToLocalTime().ToString("MM-dd-yyyy"),
							Amount = item.Amount.ToString()
						});
					}
				}
				SavedList.ItemsSource = savedRecords;
			}
		}

		private void SavedList_ItemTapped(object sender, ItemTappedEventArgs e)
		{
			var tapedItem = (SavedListModel)e.Item;
			// These App fields are set before the MainPage below is constructed.
			App.CurrentDenomination = "";
			App.IsOpened = true;
			App.opennedTitle = tapedItem.Title;
			App.opennedID = tapedItem.ID;
			var page = new MainPage(tapedItem.DenominationList);
			Detail = new NavigationPage(page);
			// Clearing the selection removes the highlight from the tapped row.
			SavedList.SelectedItem = null;
			IsPresented = false;
		}



		/// <summary>
		/// Each row is a Frame around a vertical stack: the title, then a horizontal row holding
		/// the date, a fixed "Total Amt : " label and the amount.
		/// </summary>
		public class CustomViewCell : ViewCell
		{

			public CustomViewCell()
			{
				var titleL = new Label { TextColor = Color.Green, FontSize = 20, Margin = new Thickness(5, 0) };
				var savedDateL = new Label { TextColor = Color.Green, FontSize = 14, Margin = new Thickness(5, 0) };
				var amountL = new Label { TextColor = Color.Green, FontSize = 18, FontAttributes = FontAttributes.Bold, Margin = new Thickness(5, 0) };

				var mainRow = new StackLayout()
				{
					BackgroundColor = Color.Azure,
					Padding = new Thickness(10, 5, 10, 5),
					Margin = new Thickness(1, 5),
					Spacing = 2,
					VerticalOptions = LayoutOptions.StartAndExpand
				};

				var totalAmountRow = new StackLayout()
				{
					BackgroundColor = Color.Azure,
					Padding = new Thickness(0, 5, 0, 5),
					Margin = new Thickness(0, 2),
					Spacing = 2,
				};

				// Binding paths are plain strings that must match the property names of
				// SavedListModel. A rename there leaves these labels empty without any error.
				titleL.SetBinding(Label.TextProperty, new Binding("Title"));
				savedDateL.SetBinding(Label.TextProperty, new Binding("SavedDateTime"));
				amountL.SetBinding(Label.TextProperty, new Binding("Amount"));

				totalAmountRow.Orientation = StackOrientation.Horizontal;
				totalAmountRow.HorizontalOptions = LayoutOptions.Fill;
				mainRow.Orientation = StackOrientation.Vertical;

				totalAmountRow.Children.Add(savedDateL);
				totalAmountRow.Children.Add(new Label { FontSize = 16, TextColor = Color.Green, FontAttributes = FontAttributes.Bold, Text = "Total Amt : ", Margin = new Thickness(5, 0) });
				totalAmountRow.Children.Add(amountL);
				mainRow.Children.Add(titleL);
				mainRow.Children.Add(totalAmountRow);

				var Container = new Frame
				{
					CornerRadius = 2.5f,
					OutlineColor = Color.Red,
					Padding = new Thickness(2.5),
					Margin = new Thickness(2.5),
					Content = mainRow,
				};

				View = Container;
			}
		}
	}
}
