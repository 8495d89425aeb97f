// Plays the browser and plug-in: runs the app on the page args[0], prints its grid, turns typed commands into clicks.
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using Telerik.Windows.Controls;

// Row numbers that commands take count from 1, as printed: "right 2" opens the menu on the second
// row, and a bare "right" opens it on the grid itself.
HtmlPage.DocumentUri = new Uri(args[0]);
var app = new SilverlightApplication1.App();
// Run drains the dispatcher queue, including actions queued while it drains, such as a load, and
// then prints the grid. This shows each command's full effect before the next line is read.
Run(app.Start);
for (string line; (line = Console.ReadLine()) != null;)
{
    // Splitting into at most four parts keeps spaces in a typed value: "type 1 Name mary ann"
    // gives words[3] = "mary ann".
    var words = line.Split(' ', 4);
    var grid = Grid();
    var menu = RadContextMenu.GetContextMenu(grid);
    Run(() =>
    {
        if (words[0] == "right")
            menu.Open(words.Length > 1 ? grid.Rows[int.Parse(words[1]) - 1] : grid);
        else if (words[0] == "menu")
            menu.Click(menu.Items.First(i => i.Header.Equals(words[1])));
        else if (words[0] == "type")
            grid.EditCell(grid.Rows[int.Parse(words[1]) - 1], words[2], words[3]);
        else if (words[0] == "click")
            Tree(((UserControl)app.RootVisual).Content).OfType<Button>().First(b => b.Content.Equals(words[1])).OnClick();
    });
}

Run(app.Stop);

RadGridView Grid() => (RadGridView)((UserControl)app.RootVisual).FindName("RadGridView1");

IEnumerable<UIElement> Tree(UIElement element) => (element as Panel)?.Children.SelectMany(Tree).Prepend(element) ?? new[] { element };

void Run(Action action)
{
    Deployment.Current.Dispatcher.BeginInvoke(action);
    Deployment.Current.Dispatcher.Run();
    // Each row prints as its number, " *" if selected, ">" if current, and its property values
    // joined by " | ", for example "2 *> 2 | bob".
    foreach (var (row, number) in Grid().Rows.Select((row, i) => (row, i + 1)))
        Console.WriteLine(number + (row.IsSelected ? " *" : "  ") + (row.IsCurrent ? ">" : " ") + " " + string.Join(" | ", row.DataContext.GetType().GetProperties().Select(p => p.GetValue(row.DataContext))));
    // A blank line ends each grid, so callers can split the output on "\n\n".
    Console.WriteLine();
}
