// Stands in for the app.tallatec.example web services that the app calls. It reads the accounts and
// orders from data.json beside it on each request. The app reaches it through the HTTP proxy setting.
using System.Text.Json;
using System.Xml.Linq;

WebApplication app = WebApplication.Create(args);
string dataFile = Path.Combine(AppContext.BaseDirectory, "data.json");
Data Read() => JsonSerializer.Deserialize<Data>(File.ReadAllText(dataFile), new JsonSerializerOptions(JsonSerializerDefaults.Web));

// The account name when name and password match an account, else an empty body.
app.MapPost("/Home/CheckBesLog", async (HttpRequest request) =>
{
	IFormCollection form = await request.ReadFormAsync();
	string name = form["AccountName"], password = form["AccountPassword"];
	return Read().Accounts.Any(a => a.Name == name && a.Password == password) ? name : string.Empty;
});

// SOAP 1.1: getNewOrder answers "time;bill id;resource type" of the account's newest order, or "false";
// getOrderState answers that order's state (1 taken, waiting for pick-up; 0 waiting to be taken).
app.MapPost("/GetGPS.asmx", async (HttpRequest request) =>
{
	XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/", tempuri = "http://tempuri.org/";
	XElement call = (await XDocument.LoadAsync(request.Body, LoadOptions.None, default)).Root.Element(soap + "Body").Elements().First();
	string username = call.Elements().First().Value, method = call.Name.LocalName;
	Order order = Read().Orders.Where(o => o.Account == username).MaxBy(o => o.Time);
	string result = order == null ? "false" : method == "getNewOrder" ? $"{order.Time};{order.BillId};{order.ResourceType}" : order.State;
	XElement answer = new XElement(tempuri + (method + "Response"), new XElement(tempuri + (method + "Result"), result));
	return Results.Content(new XDocument(new XElement(soap + "Envelope", new XElement(soap + "Body", answer))).ToString(), "text/xml; charset=utf-8");
});

app.Run();

record Account(string Name, string Password);
record Order(string BillId, string Account, string Time, string ResourceType, string State);
record Data(Account[] Accounts, Order[] Orders);
