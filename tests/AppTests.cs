/*
 * These tests check the app end to end by starting the stub data server as a separate process and
 * driving the Host in-process with scripted commands. They then compare the grids it prints. The
 * constructor seeds the server with two rows through the app itself, and each Host call runs the
 * entry point anew against that same server. Stored rows therefore persist between calls within
 * one test, while each test gets its own server. Standard output and error go to one writer, so
 * text sent to the page's Eval appears among the grids.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows;
using SilverlightApplication1;
using Xunit;

public class AppTests : IDisposable
{
    /// <summary>
    /// Each Host run prints the grid after Start and again after Stop, so an empty script yields
    /// this text twice.
    /// </summary>
    private const string Stored = "1    1 | alice\n2    2 | bob\n\n";
    private readonly string page;
    private readonly Process server;

    public AppTests()
    {
        // Binding port 0 lets the system pick a free loopback port, whose endpoint then forms the
        // page address.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        this.page = "http://" + listener.LocalEndpoint + "/";
        listener.Stop();
        this.server = Process.Start(new ProcessStartInfo("dotnet", "WebApplication1.dll " + this.page) { RedirectStandardOutput = true });
        // Reading the server's first line waits until it is listening, so the seeding requests are
        // not sent too early.
        this.server.StandardOutput.ReadLine();
        this.Host("menu Add\ntype 1 ID 1\ntype 1 Name alice\nmenu Add\ntype 2 ID 2\ntype 2 Name bob\nclick Submit\n");
    }

    [Fact]
    public void StartShowsTheStoredRowsAndGivesRiaContextCurrent()
    {
        Assert.Equal(Stored + Stored, this.Host(""));
        Assert.Same(Application.Current.ApplicationLifetimeObjects.Single(), RiaContext.Current);
    }

    [Fact]
    public void MenuMarksAddsAndDeletesRowsAndCellsTakeTypedValues()
    {
        var grids = this.Host("right 2\nright\nmenu Delete\nright 1\nmenu Delete\nmenu Add\ntype 2 ID 3\ntype 2 Name carol\n").Split("\n\n");
        Assert.Equal("1    1 | alice\n2 *> 2 | bob", grids[1]);
        // grids[2] and grids[3] follow the bare "right" and the "menu Delete" after it, so
        // deleting after a right click on the grid itself leaves the rows unchanged.
        Assert.Equal(grids[1], grids[3]);
        Assert.Equal("1    2 | bob\n2    3 | carol", grids[^2]);
    }

    [Fact]
    public void SubmitSendsInsertsEditsAndDeletesInOneChangeSet()
    {
        this.Host("right 1\nmenu Delete\ntype 1 ID 5\ntype 1 Name robert\nmenu Add\ntype 2 ID 3\ntype 2 Name carol\nmenu Add\nright 3\nmenu Delete\nclick Submit\n");
        Assert.StartsWith("1    3 | carol\n2    5 | robert\n\n", this.Host(""));
    }

    [Fact]
    public void RefusedSubmitReachesThePageAndChangesNothing()
    {
        var output = this.Host("type 2 Name robert\nmenu Add\ntype 3 ID 1\nclick Submit\n");
        // Row 2 is edited and a new row with ID 1 is added; ID 1 is already stored, so the server
        // answers 409. The error text reaches the captured output through the page's Eval.
        Assert.Contains("Error(\"Unhandled Error in Silverlight Application Response status code does not indicate success: 409", output);
        // The server keeps its rows unless every change in the set applies, so the edit to row 2
        // is lost as well.
        Assert.StartsWith(Stored, this.Host(""));
    }

    public void Dispose() => this.server.Kill();

    private string Host(string input)
    {
        var output = new StringWriter();
        Console.SetIn(new StringReader(input));
        Console.SetOut(output);
        Console.SetError(output);
        // The entry point gets the page address as args[0] and reads its commands from the
        // redirected input.
        Assembly.Load("Host").EntryPoint.Invoke(null, new object[] { new[] { this.page } });
        return output.ToString();
    }
}
