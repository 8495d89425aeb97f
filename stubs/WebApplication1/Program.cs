// Stands in for the web project WebApplication1: MyDataBaseDomainService, its rows kept in memory.
using System.Net;
using System.Text.Json;

var rows = new SortedDictionary<int, MyTable>();
var listener = new HttpListener();
listener.Prefixes.Add(args[0] + "DataService.axd/WebApplication1-MyDataBaseDomainService/");
listener.Start();
Console.WriteLine("Listening on " + args[0]);
while (true)
{
    var context = listener.GetContext();
    if (context.Request.HttpMethod == "POST")
    {
        var changes = JsonSerializer.Deserialize<Change[]>(context.Request.InputStream);
        var next = new SortedDictionary<int, MyTable>(rows);
        if (changes.All(c => c.Key == null || next.Remove(c.Key.Value)) && changes.All(c => c.Entity == null || next.TryAdd(c.Entity.ID, c.Entity)))
            rows = next;
        else
            context.Response.StatusCode = 409;
    }
    else
    {
        JsonSerializer.Serialize(context.Response.OutputStream, rows.Values);
    }

    context.Response.Close();
}

record MyTable(int ID, string Name);

record Change(int? Key, MyTable Entity);
