// Stand-in for the sign-in backend, which these machines cannot reach.
// Usage: dotnet run --project stubs/SignInServer -- [prefix] [email:password ...]
// POST <prefix>login with the form fields username and password answers 200 for a listed
// account and 401 for any other; every other request answers 404.
using System.Net;
using System.Web;

var prefix = args.Length > 0 ? args[0] : "http://localhost:5080/";
var accounts = args.Skip(1).ToHashSet();
var loginPath = new Uri(prefix).AbsolutePath + "login";

var listener = new HttpListener();
listener.Prefixes.Add(prefix);
listener.Start();
Console.WriteLine($"Sign-in stand-in listening on {prefix}");

while (true)
{
    var context = listener.GetContext();
    var request = context.Request;
    if (request.HttpMethod == "POST" && request.Url!.AbsolutePath == loginPath)
    {
        using var reader = new StreamReader(request.InputStream, request.ContentEncoding);
        var form = HttpUtility.ParseQueryString(reader.ReadToEnd());
        var known = accounts.Contains(form["username"] + ":" + form["password"]);
        context.Response.StatusCode = known ? 200 : 401;
        Console.WriteLine($"login {form["username"]}: {context.Response.StatusCode}");
    }
    else
    {
        context.Response.StatusCode = 404;
    }
    context.Response.Close();
}
