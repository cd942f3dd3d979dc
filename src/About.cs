/*
 * Builds a tabbed About page from three content-page tabs, shown in the order added.
 */
using Xamarin.Forms;

namespace RenneLor
{
	public class About : TabbedPage
	{
		public About() {
			Title = Resx.AppSettings.About;

			Children.Add(new AboutAppTab());
			Children.Add(new AboutInfoTab());
			Children.Add(new AboutMelsaTecTab());
		}
	}
}
