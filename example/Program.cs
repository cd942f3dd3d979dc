// The start: the phone host's part and no more. It starts the app on the stand-in platform,
// shows its first page (the page appears) and prints what that page shows.
using System;
using System.Linq;
using Xamarin.Forms;

namespace RenneLor.Example
{
    /// <summary>
    /// Console host that loads App, then prints a text picture of the page App chose as its first
    /// page.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            var app = new App();
            Forms.LoadApplication(app);
            Console.Write(Describe(app.MainPage));
        }

        /// <summary>The page on screen: the current page of a navigation or tabbed page, a master-detail's detail.</summary>
        public static Page Shown(Page page) => page switch
        {
            NavigationPage navigation => Shown(navigation.CurrentPage),
            MasterDetailPage masterDetail => Shown(masterDetail.IsPresented ? masterDetail.Master : masterDetail.Detail),
            TabbedPage tabbed => Shown(tabbed.CurrentPage),
            _ => page
        };

        /// <summary>The shown page's title, toolbar items and the texts of its visible labels, entries and buttons.</summary>
        public static string Describe(Page page)
        {
            // Resolve to the page on screen first, so the title and toolbar come from the same
            // page whose controls are listed below.
            page = Shown(page);
            var text = "Page: " + page.Title + Environment.NewLine;
            if (page.ToolbarItems.Any())
                text += "Toolbar: " + string.Join(" | ", page.ToolbarItems.Select(t => t.Text)) + Environment.NewLine;
            return text + Describe((Element)page, "");
        }

        /// <summary>
        /// One line per control that shows text, then its children at the same indent; a hidden
        /// element yields an empty string for its whole subtree.
        /// </summary>
        static string Describe(Element element, string indent)
        {
            // Returning here also skips the children, so nothing inside a hidden layout is
            // printed.
            if (element is VisualElement visual && !visual.IsVisible)
                return "";
            var line = element switch
            {
                Label label when !string.IsNullOrEmpty(label.Text) => label.Text,
                Entry entry => "[" + entry.Text + "]",
                Button button => "(" + button.Text + ")",
                Picker picker => "<" + picker.Title + ": " + picker.SelectedItem + ">",
                Switch toggle => "<" + (toggle.IsToggled ? "on" : "off") + ">",
                _ => null
            };
            // Continuation lines of a multi-line text get the same indent, so a wrapped label
            // stays under its first line.
            var text = line == null ? "" : indent + line.Replace("\n", "\n" + indent) + Environment.NewLine;
            // A grid prints one line per row, ordered by row then column; each cell is described
            // without indent and trimmed, so its cells share that row's line.
            if (element is Grid grid)
                return text + string.Concat(grid.Children.OrderBy(Grid.GetRow).ThenBy(Grid.GetColumn).GroupBy(Grid.GetRow).Select(row =>
                    indent + string.Join(" ", row.Select(child => Describe(child, "").Trim())) + Environment.NewLine));
            // Children that print nothing are dropped, so they add neither blank lines nor extra
            // spaces in a horizontal row.
            var children = element.LogicalChildren.Select(child => Describe(child, indent)).Where(t => t != "").ToList();
            // A horizontal stack is joined onto one line only when every child fits on one line;
            // otherwise each child keeps its own block.
            if (element is StackLayout stack && stack.Orientation == StackOrientation.Horizontal && children.All(t => t.Trim().IndexOf('\n') < 0))
                return text + indent + string.Join(" ", children.Select(t => t.Trim())) + Environment.NewLine;
            return text + string.Concat(children);
        }
    }
}
