// Stands in for the Mobility app's backend (IObneRexApi routes, uploads, document files) and the outside web APIs it calls (AccuWeather, FlightAware, Postcoder).
using System.Buffers.Binary;
using System.Globalization;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

var builder = WebApplication.CreateBuilder(args);
if (string.IsNullOrEmpty(builder.Configuration["urls"]))
{
    builder.WebHost.UseUrls("http://127.0.0.1:5080");
}
builder.Logging.ClearProviders();
builder.Logging.AddSimpleConsole(o => { o.SingleLine = true; o.TimestampFormat = "HH:mm:ss "; });
builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
var app = builder.Build();

var inv = CultureInfo.InvariantCulture;
var gate = new object();
var nodeOpts = new JsonNodeOptions { PropertyNameCaseInsensitive = true };
var outOpts = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
var files = new Dictionary<string, (byte[] Bytes, string Type)>(StringComparer.OrdinalIgnoreCase);
var tokens = new Dictionary<string, string>();                                  // bearer token -> account code
var pending = new Dictionary<string, (string Acct, int Bkg, DateTime At)>();    // passenger being saved, per token
string lastLogin = null;

// ---- data: relative dates resolved once, itinerary days given the defaults the app relies on, document files generated ----
var db = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")), nodeOpts,
    new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true }).AsObject();
var relDate = new Regex(@"^@([+-]\d+)(?:T(\d{1,2}:\d{2}(?::\d{2})?))?(?:\|(.+))?$");
Walk(db, s =>
{
    var m = relDate.Match(s);
    if (!m.Success)
    {
        return null;
    }
    var d = DateTime.Today.AddDays(int.Parse(m.Groups[1].Value, inv));
    if (m.Groups[2].Success)
    {
        d += TimeSpan.Parse(m.Groups[2].Value, inv);
    }
    return d.ToString(m.Groups[3].Success ? m.Groups[3].Value : "yyyy-MM-ddTHH:mm:ss", inv);
});
var cities = Arr(db["cities"]).ToList();
foreach (var day in AllItins().SelectMany(it => Arr(it["days"])))
{
    day["city"] ??= "";
    day["imageList"] ??= new JsonArray();
    day["dayWiseItinerary"] ??= new JsonArray();
    var city = cities.FirstOrDefault(x => S(x["name"]) == S(day["city"]));
    if (day["Latitude"] == null && city != null)
    {
        day["Latitude"] = city["lat"].DeepClone();
        day["Longitude"] = city["lon"].DeepClone();
    }
    foreach (var cp in Arr(day["dayWiseItinerary"]))
    {
        cp["componentText"] ??= "";
        cp["depTime"] ??= "00:00:00";
        cp["arrTime"] ??= "00:00:00";
    }
}
var docSeq = AllItins().SelectMany(x => Arr(x["documents"])).Select(d => I(d["seqNo"])).DefaultIfEmpty(9000).Max();
Walk(db, s =>
{
    if (s.StartsWith("~/files/") && !files.ContainsKey(s[8..]))
    {
        files[s[8..]] = MakeFile(s[8..]);
    }
    return null;
});

// ---- lookups ----
IEnumerable<JsonObject> Users() => Arr(db["users"]);
IEnumerable<JsonObject> AllItins() => db["itineraries"].AsObject().Select(p => p.Value).OfType<JsonObject>();
JsonObject UserByAcct(string a) => Users().FirstOrDefault(u => S(u["accountCode"]) == a?.Trim());
JsonObject Itin(string no) => string.IsNullOrWhiteSpace(no) ? null : db["itineraries"][no.Trim()] as JsonObject;
JsonNode Section(JsonObject it, string name) => it[name] ?? db["defaults"]?[name] ?? new JsonArray();
JsonObject Booking(string bkg) => int.TryParse(bkg?.Trim(), out var b) ? db["bookings"][b.ToString(inv)] as JsonObject : null;
IEnumerable<JsonObject> Passengers(JsonObject bk) => (bk["passengers"] as JsonObject ?? new JsonObject()).Select(p => p.Value).OfType<JsonObject>();
string Q(HttpContext c, string name) => c.Request.Query[name].ToString();
string P(HttpContext c, string name) => c.Request.RouteValues[name]?.ToString() ?? "";
string[] Parts(HttpContext c) => P(c, "key").Split(',');
string Bearer(HttpContext c)
{
    var h = c.Request.Headers.Authorization.ToString();
    return h.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) ? h[7..].Trim() : "";
}
JsonObject LoginUser(string email)
{
    var p = (email ?? "").Split('|');
    if (p.Length < 3 || !int.TryParse(p[1].Trim(), out var bkg))
    {
        return null;
    }
    return Users().FirstOrDefault(u => I(u["bookingNo"]) == bkg && string.Equals(S(u["lastName"]), p[2].Trim(), StringComparison.OrdinalIgnoreCase));
}
JsonObject Profile(JsonObject u)
{
    var p = u["profile"].DeepClone().AsObject();
    p["futureBkgCount"] = Arr(u["trips"]).Count(t => I(t["bookingNo"]) > 0 && S(t["statusCode"]) == "CONF" && DateTime.Parse(S(t["fromDate"]), inv) > DateTime.Now);
    return p;
}
JsonArray ListItems(string name) => new JsonArray(((JsonArray)db["lists"][name]).OfType<JsonArray>().Select(e => (JsonNode)new JsonObject
{
    ["disabled"] = e.Count > 2 && e[2].GetValue<bool>(), ["group"] = null, ["selected"] = false, ["text"] = S(e[0]), ["value"] = S(e[1]),
}).ToArray());
string ListText(string name, string v) => ((JsonArray)db["lists"][name]).OfType<JsonArray>()
    .Where(e => string.Equals(S(e[0]), v, StringComparison.OrdinalIgnoreCase) || string.Equals(S(e[1]), v, StringComparison.OrdinalIgnoreCase))
    .Select(e => S(e[0])).FirstOrDefault() ?? v;
string NewAccount() => (Users().Select(u => S(u["accountCode"])).Concat(db["bookings"].AsObject().Select(b => b.Value).OfType<JsonObject>()
    .SelectMany(b => Passengers(b).Select(p => S(p["passangerDetails"]?["accountcode"]))))
    .Select(a => long.TryParse(a, out var n) ? n : 0).DefaultIfEmpty(500000).Max() + 1).ToString(inv);

// The passenger a DALVEVEX save is about. Edit mode sends its account code; add mode sends none, so the four parallel saves of
// one Save tap are tied together per bearer token (5 s window) and land on a new passenger of the caller's booking.
JsonObject Target(HttpContext c, string acct, int bkg)
{
    var key = Bearer(c);
    var known = !string.IsNullOrEmpty(acct) && db["bookings"].AsObject().Any(b => b.Value?["passengers"]?[acct] != null);
    if (!known)
    {
        if (pending.TryGetValue(key, out var p) && DateTime.UtcNow - p.At < TimeSpan.FromSeconds(5))
        {
            (acct, bkg) = (p.Acct, p.Bkg);
        }
        else
        {
            bkg = bkg > 0 ? bkg : I(UserByAcct(tokens.GetValueOrDefault(key) ?? lastLogin)?["bookingNo"]);
            acct = NewAccount();
        }
    }
    else if (Booking(bkg.ToString(inv))?["passengers"]?[acct] == null)
    {
        bkg = int.Parse(db["bookings"].AsObject().First(b => b.Value?["passengers"]?[acct] != null).Key, inv);
    }
    var bk = Booking(bkg.ToString(inv));
    if (bk == null)
    {
        return null;
    }
    if (!known)
    {
        pending[key] = (acct, bkg, DateTime.UtcNow);
    }
    var pax = bk["passengers"] as JsonObject ?? (JsonObject)(bk["passengers"] = new JsonObject());
    if (pax[acct] is JsonObject existing)
    {
        return existing;
    }
    var seq = Passengers(bk).Select(x => I(x["passangerDetails"]?["seqno"])).DefaultIfEmpty(0).Max() + 1;
    var np = new JsonObject
    {
        ["passangerDetails"] = new JsonObject { ["seqno"] = seq, ["accountcode"] = acct, ["title"] = "", ["firstname"] = "", ["middlename"] = "", ["lastname"] = "", ["gender"] = "", ["dateofbirth"] = "0001-01-01T00:00:00", ["relation"] = "", ["bookingno"] = bkg, ["isprimary"] = false },
        ["passportDetail"] = new JsonObject { ["seqno"] = seq, ["accountcode"] = acct, ["title"] = "", ["firstname"] = "", ["middlename"] = "", ["lastname"] = "", ["passportno"] = "", ["doccode"] = "PP", ["nationality"] = "", ["placeofissue"] = "", ["residencecountry"] = "", ["issuedate"] = "0001-01-01T00:00:00", ["expirydate"] = "0001-01-01T00:00:00", ["traveltous"] = false, ["bookingno"] = bkg },
        ["additionalDetail"] = new JsonObject { ["seqno"] = seq, ["bookingno"] = bkg, ["accountcode"] = acct, ["dietaryrequ"] = "", ["dietarynotes"] = "", ["medicalcondition"] = "", ["dietaryrequList"] = new JsonArray() },
        ["frequencyFlyerDetail"] = new JsonArray(),
    };
    pax[acct] = np;
    return np;
}

// ---- plumbing: every handler runs under one lock, answers 200, and "~/" in its JSON becomes this server's address ----
async Task Send(HttpContext c, Func<HttpContext, JsonNode, object> handler)
{
    JsonNode body = null;
    if (c.Request.HasFormContentType)
    {
        await c.Request.ReadFormAsync();
    }
    else if (HttpMethods.IsPost(c.Request.Method))
    {
        try
        {
            body = await JsonNode.ParseAsync(c.Request.Body, nodeOpts);
            Walk(body, UtcText);
        }
        catch (JsonException)
        {
        }
    }
    object result;
    lock (gate)
    {
        try
        {
            result = handler(c, body);
        }
        catch (Exception ex)
        {
            app.Logger.LogError(ex, "{Path} failed", c.Request.Path);
            result = Fail("Server error: " + ex.Message);
        }
    }
    if (result is string raw)
    {
        c.Response.ContentType = "text/plain; charset=utf-8";
        await c.Response.WriteAsync(raw);
        return;
    }
    c.Response.ContentType = "application/json; charset=utf-8";
    var text = ((JsonNode)result)?.ToJsonString(outOpts) ?? "null";
    await c.Response.WriteAsync(text.Replace("\"~/", "\"" + c.Request.Scheme + "://" + c.Request.Host + "/"));
}
void Get(string path, Func<HttpContext, JsonNode, object> h) => app.MapGet(path, (RequestDelegate)(c => Send(c, h)));
void Post(string path, Func<HttpContext, JsonNode, object> h) => app.MapPost(path, (RequestDelegate)(c => Send(c, h)));
JsonObject ItinList(HttpContext c, string section)
{
    var it = Itin(Q(c, "itineraryno"));
    return it == null ? Fail($"No itinerary found for itinerary number '{Q(c, "itineraryno")}'") : Ok("listObject", Section(it, section));
}
object BookingPart(HttpContext c, string part)
{
    var k = Parts(c);
    var acct = k[0].Trim();
    var bk = k.Length > 1 ? Booking(k[1]) : null;
    var data = bk?[part] as JsonObject;
    if (data == null || (S(data["accountcode"]) != acct && bk["passengers"]?[acct] == null))
    {
        return Fail($"No {part} for account '{acct}' on booking '{(k.Length > 1 ? k[1] : "")}'");
    }
    return Ok("classobject", data);
}
app.Use(async (c, next) =>
{
    await next();
    app.Logger.LogInformation("{Method} {Path}{Query} -> {Status}", c.Request.Method, c.Request.Path, c.Request.QueryString, c.Response.StatusCode);
});
app.Use((c, next) =>
{
    c.Request.Path = new PathString(Regex.Replace(c.Request.Path.Value ?? "", "/{2,}", "/"));   // a base URL ending in "/" still finds its route
    return next();
});
app.UseRouting();

// ---- R1 login (also the silent re-auth, which sends PascalCase) ----
Post("/api/Authentication/authclient", (c, b) =>
{
    var email = S((b as JsonObject)?["emailId"]);
    var u = LoginUser(email);
    if (u == null)
    {
        return Fail("Invalid booking number or last name");
    }
    var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(24)).ToLowerInvariant();
    var acct = S(u["accountCode"]);
    tokens[token] = acct;
    lastLogin = acct;
    var p = u["profile"];
    var trip = Arr(u["trips"]).FirstOrDefault(t => I(t["bookingNo"]) == I(u["bookingNo"]));
    return new JsonObject
    {
        ["result"] = true, ["message"] = "Login successful", ["accountCode"] = acct, ["bkgNo"] = I(u["bookingNo"]), ["quoteNo"] = I(trip?["quoteno"]),
        ["eMailId"] = email, ["title"] = S(p["title"]), ["fName"] = S(p["fName"]), ["mName"] = S(p["mName"]), ["lName"] = S(u["lastName"]),
        ["dob"] = S(p["dob"]), ["apiToken"] = token, ["apiVersion"] = "2.4.0",
    };
});

// ---- R2-R16, R18-R20: trips and everything hanging off an itinerary ----
Get("/api/Tour/UserTours", (c, b) => UserByAcct(Q(c, "accountcode")) is JsonObject u ? Ok("listObject", u["trips"]) : Fail($"No account found for '{Q(c, "accountcode")}'"));
Get("/api/Itinerary/GetCompleteItinerary", (c, b) =>
{
    var it = Itin(Q(c, "itineraryno"));
    if (it == null)
    {
        return Fail($"No itinerary found for itinerary number '{Q(c, "itineraryno")}'");
    }
    var o = Ok("listObject", Section(it, "days"));
    o["itineraryNo"] = Q(c, "itineraryno").Trim();
    return o;
});
Get("/api/Stay/GetStayList", (c, b) => ItinList(c, "stays"));
Get("/api/Stay/StayFacility", (c, b) =>
{
    var stay = AllItins().SelectMany(it => Arr(it["stays"])).FirstOrDefault(s => string.Equals(S(s["cpntCode"]), Q(c, "hotelcode").Trim(), StringComparison.OrdinalIgnoreCase));
    return stay == null ? Fail($"No hotel found for code '{Q(c, "hotelcode")}'") : Ok("listObject", stay["Stay_Facility"] ?? new JsonArray());
});
Get("/api/Flight/GetFlights", (c, b) =>
{
    var it = Itin(Q(c, "itineraryno"));
    if (it == null)
    {
        return Fail($"No itinerary found for itinerary number '{Q(c, "itineraryno")}'");
    }
    return Ok("listObject", new JsonArray(Arr(Section(it, "flights")).Select(f =>
    {
        var x = f.DeepClone().AsObject();
        x.Remove("flightAware");
        return (JsonNode)x;
    }).ToArray()));
});
Get("/api/Flight/GetFlightPassengers", (c, b) => ItinList(c, "passengers"));
Get("/api/Tour/TravelExpert", (c, b) => ItinList(c, "experts"));
Get("/api/Tour/CompanyContactDetails", (c, b) => ItinList(c, "companyContacts"));
Get("/api/Tour/TourSupplierContacts", (c, b) => ItinList(c, "supplierContacts"));
Get("/api/TourLeader/TourLeaderList", (c, b) => ItinList(c, "tourLeaders"));
Get("/api/Tour/ImportantInformation", (c, b) => ItinList(c, "importantInformation"));
Get("/api/tour/GetImpotantInformation", (c, b) => With(ItinList(c, "importantInfo"), "classobject", null));
Get("/api/tour/GetEssentialInformation", (c, b) => ItinList(c, "essentialInfo"));
Get("/api/Itinerary/GetIncludeExcludePriceData/{no}", (c, b) =>
    Itin(P(c, "no"))?["price"] is JsonObject price ? With(Ok("classobject", price), "listObject", null) : Fail($"No price information for itinerary '{P(c, "no")}'"));
Get("/api/getdocument", (c, b) => Itin(Q(c, "ItineraryNo")) is JsonObject it ? Section(it, "documents").DeepClone() : new JsonArray());
Get("/api/deletedocument", (c, b) =>
{
    var docs = Itin(Q(c, "ItineraryNo"))?["documents"] as JsonArray;
    var doc = docs?.OfType<JsonObject>().FirstOrDefault(d => I(d["seqNo"]) == I(Q(c, "SeqNo")));
    return JsonValue.Create(doc != null && docs.Remove(doc));
});
Get("/api/getcountrydetail", (c, b) => ItinList(c, "countries"));
Get("/api/file/countrydocexists/{code}", (c, b) => string.Join(",", AllItins().SelectMany(it => Arr(it["countries"]))
    .Where(x => string.Equals(S(x["countryCode"]), P(c, "code"), StringComparison.OrdinalIgnoreCase) && !string.IsNullOrEmpty(S(x["documentUrl"])))
    .Select(x => Path.GetFileName(S(x["documentUrl"]))).Distinct()));

// ---- R17 upload: multipart formFile + documentData (PascalCase DocumentDetail) ----
Post("/api/adddocuments", (c, b) =>
{
    var form = c.Request.HasFormContentType ? c.Request.Form : null;
    var file = form?.Files["formFile"];
    JsonObject meta = null;
    try
    {
        meta = JsonNode.Parse(form?["documentData"].ToString() ?? "", nodeOpts) as JsonObject;
    }
    catch (JsonException)
    {
    }
    if (file == null || meta == null)
    {
        return Fail("A multipart body with formFile and documentData is required");
    }
    Walk(meta, UtcText);
    var it = Itin(S(meta["itineraryno"]));
    if (it == null)
    {
        return Fail($"No itinerary found for itinerary number '{S(meta["itineraryno"])}'");
    }
    var original = Path.GetFileName(string.IsNullOrEmpty(file.FileName) ? S(meta["fileName"]) ?? "upload" : file.FileName);
    var ext = Path.GetExtension(original).ToLowerInvariant();
    var seq = ++docSeq;
    var stored = $"{seq}-{Regex.Replace(original, @"[^A-Za-z0-9._-]", "_")}";
    using (var ms = new MemoryStream())
    {
        file.CopyTo(ms);
        files[stored] = (ms.ToArray(), Mime(ext));
    }
    var now = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss", inv);
    var docs = it["documents"] as JsonArray ?? (JsonArray)(it["documents"] = new JsonArray());
    docs.Add(new JsonObject
    {
        ["seqNo"] = seq, ["docDesc"] = string.IsNullOrWhiteSpace(S(meta["DocDesc"])) ? Path.GetFileNameWithoutExtension(original) : S(meta["DocDesc"]),
        ["docPath"] = "~/files/" + stored, ["docUrl"] = "~/files/" + stored, ["crUid"] = "APP", ["crDate"] = S(meta["CrDate"]) ?? now, ["crTime"] = S(meta["CrTime"]) ?? now,
        ["updPlace"] = S(meta["UpdPlace"]) ?? "", ["docType"] = ext, ["itineraryno"] = S(meta["itineraryno"]).Trim(), ["quoteNo"] = I(meta["quoteNo"]), ["bkgNo"] = I(meta["bkgNo"]),
        ["fileName"] = original, ["accountCode"] = S(meta["accountCode"]) ?? "", ["documentType"] = S(meta["documentType"]) ?? "Documents",
        ["documentSubType"] = S(meta["documentSubType"]) ?? "", ["extension"] = ext, ["publishToObneRexInd"] = true, ["fromObneRexINd"] = false, ["welradexAppInd"] = true,
    });
    return Ok("listObject", docs, "Document uploaded successfully");
});

// ---- R21-R24: profile, loyalty, journal ----
Get("/api/Client/GetUserDataAsync", (c, b) => UserByAcct(Q(c, "accountCode")) is JsonObject u ? Ok("classobject", Profile(u)) : Fail($"No account found for '{Q(c, "accountCode")}'"));
Post("/api/Client/SaveUserDataAsync", (c, b) =>
{
    var u = UserByAcct(Q(c, "accountcode"));
    if (u == null || b is not JsonObject o)
    {
        return Fail(u == null ? $"No account found for '{Q(c, "accountcode")}'" : "No user data sent");
    }
    Merge(u["profile"].AsObject(), o, "title", "fName", "mName", "lName", "knownAs", "gender", "dob", "eMailID", "mobileNo", "add1", "add2", "add3", "add4", "city", "state", "zip", "country");
    return Ok("classobject", Profile(u), "Profile updated successfully");
});
Get("/api/loyalty/getloyaltydata/{acct}", (c, b) => UserByAcct(P(c, "acct")) is not JsonObject u ? Fail($"No account found for '{P(c, "acct")}'")
    : u["loyalty"] is JsonObject l ? Ok("classobject", l) : Fail("No loyalty membership found for this account"));
Get("/api/Itinerary/GetItineraryJournal/{no}/{acct}", (c, b) => Itin(P(c, "no")) is JsonObject it
    ? With(Ok("listObject", new JsonArray(Arr(it["journal"]).Where(j => S(j["accountCode"]) == P(c, "acct")).Select(j => j.DeepClone()).ToArray())), "classobject", null)
    : Fail($"No itinerary found for itinerary number '{P(c, "no")}'"));
// The day's journal entry as JSON under journalData, and its new photos as formFile parts (as /api/adddocuments takes a file):
// the note replaces the stored one and the photos join the day's files, so GetItineraryJournal returns them.
Post("/api/Itinerary/SaveItineraryJournal", (c, b) =>
{
    var form = c.Request.HasFormContentType ? c.Request.Form : null;
    JsonObject day = null;
    try
    {
        day = JsonNode.Parse(form?["journalData"].ToString() ?? "", nodeOpts) as JsonObject;
    }
    catch (JsonException)
    {
    }
    var it = Itin(S(day?["itineraryNo"]));
    if (it == null)
    {
        return Fail(day == null ? "A multipart body with journalData is required" : $"No itinerary found for itinerary number '{S(day["itineraryNo"])}'");
    }
    var journal = it["journal"] as JsonArray ?? (JsonArray)(it["journal"] = new JsonArray());
    var entry = Arr(journal).FirstOrDefault(j => S(j["accountCode"]) == S(day["accountCode"]) && I(j["dayNo"]) == I(day["dayNo"]));
    if (entry == null)
    {
        journal.Add(entry = new JsonObject { ["itineraryNo"] = S(day["itineraryNo"]).Trim(), ["accountCode"] = S(day["accountCode"]), ["dayNo"] = I(day["dayNo"]) });
    }
    entry["note"] = S(day["note"]) ?? "";
    var photos = entry["files"] as JsonArray ?? (JsonArray)(entry["files"] = new JsonArray());
    foreach (var file in form.Files.GetFiles("formFile"))
    {
        var seq = ++docSeq;
        var stored = $"{seq}-{Regex.Replace(Path.GetFileName(file.FileName ?? "photo.jpg"), @"[^A-Za-z0-9._-]", "_")}";
        using (var ms = new MemoryStream())
        {
            file.CopyTo(ms);
            files[stored] = (ms.ToArray(), Mime(Path.GetExtension(stored).ToLowerInvariant()));
        }
        photos.Add(new JsonObject { ["seqNo"] = seq, ["filePath"] = "~/files/" + stored });
    }
    return With(Ok("listObject", new JsonArray(entry.DeepClone()), "Journal saved"), "classobject", null);
});

// ---- R25-R42: DALVEVEX booking form, lists, bank details, FAQ ----
Get("/api/v2/dalvevex/getbookingsummary/{key}", (c, b) =>
{
    var k = Parts(c);
    if (Booking(k[0])?["summary"] is not JsonObject s)
    {
        return Fail($"No booking form found for booking '{k[0]}'");
    }
    return With(Ok("classobject", s), null, null, o => o["classobject"]["isconsultantlogin"] = k.Length > 1 && bool.TryParse(k[1], out var f) && f);
});
Get("/api/v2/dalvevex/getobfdetails/{bkg}", (c, b) => Booking(P(c, "bkg"))?["obf"] is JsonObject obf ? Ok("classobject", obf) : Fail($"No booking form found for booking '{P(c, "bkg")}'"));
Post("/api/v2/dalvevex/savePassengerList/{bkg}", (c, b) =>
{
    if (Booking(P(c, "bkg"))?["obf"] is not JsonObject obf || b is not JsonObject o)
    {
        return Fail($"No booking form found for booking '{P(c, "bkg")}'");
    }
    foreach (var f in new[] { "travelInsuranceInd", "agreementInd", "termsNCondInd", "coronaInd", "insuranceCxlInd", "insuranceType_Code", "bkgStat_Code" })
    {
        if (o[f] != null)
        {
            obf[f] = o[f].DeepClone();
        }
    }
    if (o["passengerlist"] is JsonArray list)
    {
        var rename = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["telePhonNo"] = "telephoneNo", ["isPrimaryclient"] = "isPrimaryClient", ["passportIssueDate"] = "ppIssueDate", ["passportExpiryDate"] = "ppExpiryDate", ["passportPlaceOfIssue"] = "ppPlaceOfIssue",
        };
        obf["passengerList"] = new JsonArray(list.OfType<JsonObject>().Select(p =>
        {
            var x = new JsonObject();
            foreach (var part in new[] { p, p["passengerAdd"] as JsonObject, p["passengerDoc"] as JsonObject }.Where(part => part != null))
            {
                foreach (var kv in part.Where(kv => kv.Value is not JsonObject))
                {
                    x[rename.GetValueOrDefault(kv.Key, kv.Key)] = kv.Value?.DeepClone();
                }
            }
            var desc = ListText("genders", S(p["genderDesc"]));
            var code = ((JsonArray)db["lists"]["genders"]).OfType<JsonArray>().Where(e => S(e[0]) == desc).Select(e => S(e[1])).FirstOrDefault() ?? "";
            x["gender"] = new JsonObject { ["genderCode"] = code, ["genderDesc"] = desc };
            x["genderCode"] = code;
            x["genderDesc"] = desc;
            return (JsonNode)x;
        }).ToArray());
    }
    return Ok(null, null, "Booking form saved successfully");
});
Get("/api/v2/dalvevex/getbookingclient/{key}", (c, b) => Booking(Parts(c)[0]) is JsonObject bk
    ? Ok("classobject", new JsonArray(Passengers(bk).Select(p => p["passangerDetails"]).OfType<JsonObject>()
        .Where(d => !string.IsNullOrWhiteSpace(S(d["firstname"]) + S(d["lastname"])))
        .OrderByDescending(d => d["isprimary"]?.GetValue<bool>() == true).ThenBy(d => I(d["seqno"])).Select(d => d.DeepClone()).ToArray()))
    : Fail($"No booking found for booking '{Parts(c)[0]}'"));
Get("/api/v2/dalvevex/getpassengerdetail/{key}", (c, b) =>
{
    var k = Parts(c);
    var acct = k.Length > 1 ? k[1].Trim() : "";
    if (acct == "" || Booking(k[0])?["passengers"]?[acct] is not JsonObject p)
    {
        return Fail($"No passenger '{acct}' found on booking '{k[0]}'");
    }
    return With(Ok("classobject", p), null, null, o => o["classobject"]["additionalDetail"]["dietaryrequ"] ??= "");
});
foreach (var (route, list) in new[] { ("GetTitleList", "titles"), ("GetGenderList", "genders"), ("getcountarylist", "countries"), ("GetNationalityList", "nationalities"), ("getmealtypelist", "mealTypes") })
{
    Get("/api/v2/dalvevex/" + route, (c, b) => Ok("classobject", ListItems(list)));
}
Post("/api/v2/dalvevex/savepassengerdetail", (c, b) =>
{
    if (b is not JsonObject o || Target(c, S(o["accountcode"]), I(o["bookingno"])) is not JsonObject p)
    {
        return Fail("No booking found for this passenger");
    }
    var d = p["passangerDetails"].AsObject();
    Merge(d, o, "firstname", "middlename", "lastname", "dateofbirth", "relation");
    d["title"] = S(o["title"]) is string t ? ListText("titles", t) : d["title"]?.DeepClone();
    d["gender"] = S(o["gender"]) is string g ? ListText("genders", g) : d["gender"]?.DeepClone();
    var pp = p["passportDetail"].AsObject();
    foreach (var f in new[] { "title", "firstname", "middlename", "lastname" }.Where(f => string.IsNullOrEmpty(S(pp[f]))))
    {
        pp[f] = d[f]?.DeepClone();
    }
    return Ok(null, null, "Passenger details saved successfully");
});
Post("/api/v2/dalvevex/savepassportdetails", (c, b) => b is JsonObject o && Target(c, S(o["accountcode"]), I(o["bookingno"])) is JsonObject p
    ? With(Ok(null, null, "Passport details saved successfully"), null, null, _ => Merge(p["passportDetail"].AsObject(), o, "title", "firstname", "middlename", "lastname", "passportno", "doccode", "nationality", "placeofissue", "residencecountry", "issuedate", "expirydate", "traveltous"))
    : Fail("No booking found for this passenger"));
Post("/api/v2/dalvevex/SaveAdditionalDetails", (c, b) => b is JsonObject o && Target(c, S(o["accountcode"]), I(o["bookingno"])) is JsonObject p
    ? With(Ok(null, null, "Additional details saved successfully"), null, null, _ => Merge(p["additionalDetail"].AsObject(), o, "dietaryrequ", "dietarynotes", "medicalcondition", "dietaryrequList"))
    : Fail("No booking found for this passenger"));
Post("/api/v2/dalvevex/savefrequentflyerdetails", (c, b) =>
{
    // The app binds the row's "Frequent flyer" entry to accountcode, so a code that is no passenger's account is the programme name.
    var rows = (b as JsonArray)?.OfType<JsonObject>().ToList();
    if (rows == null || rows.Count == 0)
    {
        return rows == null ? Fail("A list of frequent flyer details is required") : Ok(null, null, "No frequent flyer details to save");
    }
    var isAcct = (string a) => !string.IsNullOrEmpty(a) && db["bookings"].AsObject().Any(x => x.Value?["passengers"]?[a] != null);
    var first = rows.FirstOrDefault(r => isAcct(S(r["accountcode"])));
    if (Target(c, S(first?["accountcode"]), 0) is not JsonObject p)
    {
        return Fail("No booking found for this passenger");
    }
    var acct = S(p["passangerDetails"]["accountcode"]);
    var n = 0;
    p["frequencyFlyerDetail"] = new JsonArray(rows
        .Select(r => (Airline: string.IsNullOrWhiteSpace(S(r["airline"])) && !isAcct(S(r["accountcode"])) ? S(r["accountcode"]) : S(r["airline"]), No: S(r["airlinemembershipno"]), Doc: S(r["doccode"])))
        .Where(r => !string.IsNullOrWhiteSpace(r.Airline) || !string.IsNullOrWhiteSpace(r.No))
        .Select(r => (JsonNode)new JsonObject { ["seqno"] = ++n, ["accountcode"] = acct, ["doccode"] = r.Doc ?? "FF", ["airline"] = r.Airline ?? "", ["airlinemembershipno"] = r.No ?? "" }).ToArray());
    return Ok(null, null, "Frequent flyer details saved successfully");
});
Get("/api/v2/dalvevex/getcontactdetails/{key}", (c, b) => BookingPart(c, "contactDetails"));
Get("/api/v2/dalvevex/gettravelrequirements/{key}", (c, b) => BookingPart(c, "travelRequirements"));
Get("/api/client/getbankdetails", (c, b) => Ok("classobject", db["bankDetails"]));
Get("/api/FAQ/GetFaqAsync", (c, b) => Ok("listObject", db["faq"]));

// ---- R43 push registration (+ /debug/users to see it) ----
Post("/api/RegisterUserForNotification", (c, b) =>
{
    var id = Q(c, "id").Trim();
    var u = LoginUser(id) ?? Users().FirstOrDefault(x => S(x["accountCode"]) == id || string.Equals(S(x["profile"]?["eMailID"]), id, StringComparison.OrdinalIgnoreCase));
    if (u == null || string.IsNullOrWhiteSpace(Q(c, "token")))
    {
        return JsonValue.Create(false);
    }
    u["notificationToken"] = Q(c, "token");
    return JsonValue.Create(true);
});
Get("/debug/users", (c, b) => new JsonArray(Users().Select(u => (JsonNode)new JsonObject
{
    ["accountCode"] = S(u["accountCode"]), ["bookingNo"] = I(u["bookingNo"]), ["lastName"] = S(u["lastName"]), ["firstName"] = S(u["firstName"]),
    ["notificationToken"] = u["notificationToken"]?.DeepClone(), ["tokensIssued"] = tokens.Count(t => t.Value == S(u["accountCode"])),
}).ToArray()));

// ---- X1/X2 AccuWeather, X3/R46 FlightAware, X5 Postcoder ----
Get("/locations/v1/cities/geoposition/search", (c, b) =>
{
    // The apikey that the real AccuWeather location search requires is never checked here, so
    // every request with a readable position is answered.
    if (!LatLon(Q(c, "q"), out var lat, out var lon) || cities.Count == 0)
    {
        return new JsonObject { ["Code"] = "ServiceError", ["Message"] = $"Invalid q '{Q(c, "q")}': expected lat,lon" };
    }
    // The real geoposition search returns the location that contains the point. This stub ranks
    // only the data's cities, by squared latitude difference plus squared longitude difference
    // scaled by cos(lat), so any valid position gets the nearest of them, however far away it is.
    var city = cities.OrderBy(x => Math.Pow(D(x["lat"]) - lat, 2) + Math.Pow((D(x["lon"]) - lon) * Math.Cos(lat * Math.PI / 180), 2)).First();
    return new JsonObject
    {
        ["Version"] = 1, ["Key"] = S(city["key"]), ["Type"] = "City", ["Rank"] = 10, ["LocalizedName"] = S(city["name"]), ["EnglishName"] = S(city["name"]),
        ["Country"] = new JsonObject { ["ID"] = S(city["country"]), ["LocalizedName"] = S(city["countryName"]) },
        ["GeoPosition"] = new JsonObject { ["Latitude"] = D(city["lat"]), ["Longitude"] = D(city["lon"]) },
    };
});
// The real AccuWeather daily forecast needs an apikey and gives Fahrenheit and a short form unless
// metric=true and details=true are sent. This route reads no query parameter and always returns
// Celsius with the full detail set.
Get("/forecasts/v1/daily/5day/{key}", (c, b) => cities.FirstOrDefault(x => S(x["key"]) == P(c, "key")) is JsonObject city
    ? Forecast(city) : new JsonObject { ["Headline"] = null, ["DailyForecasts"] = new JsonArray() });
// The real FlightXML3 endpoint needs HTTP Basic credentials. This route checks none and answers
// from the itineraries' flights, so ident and howMany are the only inputs that change the answer.
Get("/json/FlightXML3/FlightInfoStatus", (c, b) => FlightStatus(Q(c, "ident"), I(Q(c, "howMany"))));
Get("/api/FlightAware/FlightAwareApi3", (c, b) => FlightStatus(Q(c, "flightno"), 3));
// The apikey path segment, which the real Postcoder service validates, is ignored. Addresses come
// from the data under the upper-cased country code, matched on postcode with spaces removed and
// case ignored.
Get("/pcw/{apikey}/address/{cc}/{pc}", (c, b) => new JsonArray(Arr(db["addresses"][P(c, "cc").ToUpperInvariant()])
    .Where(a => Squash(S(a["postcode"])) == Squash(P(c, "pc"))).Select(a => a.DeepClone()).ToArray()));

JsonObject FlightStatus(string ident, int howMany)
{
    var id = Squash(ident);
    var flights = AllItins().SelectMany(it => Arr(it["flights"])).Select(FaFlight)
        .Where(f => id != "" && (S(f["ident"]) == id || S(f["airline_iata"]) + S(f["flightnumber"]) == id))
        .OrderBy(f => I(f["filed_departure_time"]["epoch"])).Take(howMany > 0 ? howMany : 15);
    return new JsonObject { ["FlightInfoStatusResult"] = new JsonObject { ["next_offset"] = -1, ["flights"] = new JsonArray(flights.ToArray<JsonNode>()) } };
}
JsonObject FaFlight(JsonObject f)
{
    var fa = f["flightAware"] as JsonObject ?? new JsonObject();
    var dep = DateTime.Parse(S(f["depDate"]), inv).Date + TimeSpan.Parse(S(f["depTime"]) ?? "0:00", inv);
    var arr = DateTime.Parse(S(f["arrDate"]), inv).Date + TimeSpan.Parse(S(f["arrTime"]) ?? "0:00", inv);
    var iata = S(f["airline_Code"]) ?? "";
    var vehicle = Squash(S(f["vehicle"]));
    var num = vehicle.StartsWith(iata) ? vehicle[iata.Length..] : vehicle;
    var icao = S(fa["airlineIcao"]) ?? iata;
    var now = DateTime.Now;
    JsonObject T(DateTime d, string tz, bool set) => new JsonObject
    {
        ["epoch"] = set ? Epoch(d) : 0, ["tz"] = tz, ["dow"] = set ? d.ToString("dddd", inv) : "", ["time"] = set ? d.ToString("hh:mmtt", inv) : "",
        ["date"] = set ? d.ToString("dd/MM/yyyy", inv) : "", ["localtime"] = set ? Epoch(d) : 0,
    };
    JsonObject End(string pre) => new JsonObject { ["code"] = S(fa[pre + "Icao"]), ["city"] = S(f[pre + "CityName"]), ["alternate_ident"] = S(f[pre + "AirportCode"]), ["airport_name"] = S(f[pre + "AirportName"]) };
    string depTz = Tz(S(fa["depTz"]), dep), arrTz = Tz(S(fa["arrTz"]), arr);
    // The real service reports live values, but here they are fixed: no departure or arrival
    // delay, never cancelled or diverted, and 430 knots filed. Status and progress_percent (0, 50
    // or 100) depend only on the current clock against the scheduled times.
    return new JsonObject
    {
        ["ident"] = icao + num, ["faFlightID"] = $"{icao}{num}-{Epoch(dep) - 86400}-schedule-0001", ["airline"] = icao, ["airline_iata"] = iata, ["flightnumber"] = num,
        ["type"] = "Form_Airline", ["codeshares"] = "", ["blocked"] = false, ["diverted"] = false, ["cancelled"] = false, ["origin"] = End("fr"), ["destination"] = End("to"),
        ["filed_ete"] = (int)Math.Abs((arr - dep).TotalSeconds), ["filed_airspeed_kts"] = 430, ["distance_filed"] = I(fa["distance"]),
        ["filed_departure_time"] = T(dep, depTz, true), ["estimated_departure_time"] = T(dep, depTz, true), ["actual_departure_time"] = T(dep, depTz, now >= dep), ["departure_delay"] = 0,
        ["filed_arrival_time"] = T(arr, arrTz, true), ["estimated_arrival_time"] = T(arr, arrTz, true), ["actual_arrival_time"] = T(arr, arrTz, now >= arr), ["arrival_delay"] = 0,
        ["status"] = now < dep ? "Scheduled" : now < arr ? "En Route / On Time" : "Arrived / Gate Arrival", ["progress_percent"] = now < dep ? 0 : now < arr ? 50 : 100,
        ["aircrafttype"] = S(fa["aircraftType"]) ?? "", ["full_aircrafttype"] = S(fa["aircraft"]) ?? "", ["adhoc"] = false, ["tailnumber"] = S(fa["tail"]) ?? "",
    };
}
JsonObject Forecast(JsonObject city)
{
    var link = $"https://www.accuweather.com/en/{S(city["country"]).ToLowerInvariant()}/{S(city["name"]).ToLowerInvariant()}/{S(city["key"])}/daily-weather-forecast/{S(city["key"])}";
    JsonObject U(double v, string unit, int type) => new JsonObject { ["Value"] = Math.Round(v, 1), ["Unit"] = unit, ["UnitType"] = type };
    JsonObject MinMax(double min, double max) => new JsonObject { ["Minimum"] = U(min, "C", 17), ["Maximum"] = U(max, "C", 17) };
    // Wind direction is always 225 degrees (SW), and gusts are always 1.6 times the speed, where
    // the real service forecasts both.
    JsonObject Wind(double speed) => new JsonObject { ["Speed"] = U(speed, "km/h", 7), ["Direction"] = new JsonObject { ["Degrees"] = 225, ["Localized"] = "SW", ["English"] = "SW" } };
    JsonObject Half(int icon, string phrase, double rain, double snow, double wind)
    {
        var wet = rain + snow > 0;
        // Probabilities are fixed values here, not forecasts: 70 when the data gives rain or snow,
        // otherwise 5 for rain and precipitation and 0 for snow.
        var o = new JsonObject
        {
            ["Icon"] = icon, ["IconPhrase"] = phrase, ["HasPrecipitation"] = wet, ["ShortPhrase"] = phrase, ["LongPhrase"] = phrase,
            ["PrecipitationProbability"] = wet ? 70 : 5, ["ThunderstormProbability"] = icon is >= 15 and <= 17 ? 60 : 0, ["RainProbability"] = rain > 0 ? 70 : 5,
            ["SnowProbability"] = snow > 0 ? 70 : 0, ["IceProbability"] = 0, ["Wind"] = Wind(wind), ["WindGust"] = Wind(wind * 1.6),
            ["TotalLiquid"] = U(rain + snow, "mm", 3), ["Rain"] = U(rain, "mm", 3), ["Snow"] = U(snow, "cm", 4), ["Ice"] = U(0, "mm", 3),
            ["HoursOfPrecipitation"] = wet ? 3 : 0, ["HoursOfRain"] = rain > 0 ? 3 : 0, ["HoursOfSnow"] = snow > 0 ? 3 : 0, ["HoursOfIce"] = 0,
            ["CloudCover"] = icon <= 2 ? 10 : icon <= 5 ? 45 : 90,
        };
        if (wet)
        {
            o["PrecipitationType"] = snow > 0 ? "Snow" : "Rain";
            o["PrecipitationIntensity"] = rain + snow > 5 ? "Moderate" : "Light";
        }
        return o;
    }
    var days = Arr(city["forecast"]).Take(5).Select((f, i) =>
    {
        var date = DateTime.Today.AddDays(i).AddHours(7);
        int icon = I(f["icon"]);
        double min = D(f["min"]), max = D(f["max"]), rain = D(f["rain"]), snow = D(f["snow"]), wind = D(f["wind"]);
        // Sunrise and sunset follow a cosine of the day of the year centred on 12:30, not the
        // location's latitude as in the real service. For example, on day 172 daylight is 12 + 4 =
        // 16 hours, so rise is 04:30 and set is 20:30.
        var daylight = 12 + 4 * Math.Cos(2 * Math.PI * (date.DayOfYear - 172) / 365.0);
        DateTime rise = date.Date.AddHours(12.5 - daylight / 2), set = date.Date.AddHours(12.5 + daylight / 2);
        return (JsonNode)new JsonObject
        {
            // Real forecast times carry the location's UTC offset, but Iso writes them without
            // one.
            ["Date"] = Iso(date), ["EpochDate"] = Epoch(date),
            ["Sun"] = new JsonObject { ["Rise"] = Iso(rise), ["EpochRise"] = Epoch(rise), ["Set"] = Iso(set), ["EpochSet"] = Epoch(set) },
            ["Temperature"] = MinMax(min, max), ["RealFeelTemperature"] = MinMax(min - 1, max + 1), ["RealFeelTemperatureShade"] = MinMax(min - 2, max - 1),
            ["HoursOfSun"] = icon <= 5 ? 10.5 : icon <= 11 ? 4.2 : 1.5,
            ["Day"] = Half(icon, S(f["phrase"]), rain, snow, wind),
            ["Night"] = Half(icon <= 5 ? 33 : icon <= 11 ? 38 : icon, icon <= 5 ? "Clear" : icon <= 11 ? "Mostly cloudy" : S(f["phrase"]), rain / 2, snow / 2, wind * 0.7),
            ["Sources"] = new JsonArray((JsonNode)"AccuWeather"), ["MobileLink"] = link + $"?day={i + 1}", ["Link"] = link + $"?day={i + 1}",
        };
    }).ToArray();
    var today = DateTime.Today.AddHours(7);
    return new JsonObject
    {
        ["Headline"] = new JsonObject
        {
            ["EffectiveDate"] = Iso(today), ["EffectiveEpochDate"] = Epoch(today), ["Severity"] = 4, ["Text"] = $"{S(days.FirstOrDefault()?["Day"]?["ShortPhrase"])} today", ["Category"] = "",
            ["EndDate"] = Iso(today.AddDays(1)), ["EndEpochDate"] = Epoch(today.AddDays(1)), ["MobileLink"] = link, ["Link"] = link,
        },
        ["DailyForecasts"] = new JsonArray(days),
    };
}

// ---- files, images, icons, fallback ----
app.MapGet("/files/{name}", (string name) =>
{
    lock (gate)
    {
        return files.TryGetValue(name, out var f) ? Results.File(f.Bytes, f.Type) : Results.NotFound();
    }
});
app.MapGet("/images/{name}", (string name) => Results.File(Png(ColorOf(name)), "image/png"));
app.MapGet("/weather/icons/{file}", (string file) => Results.Text(Svg(file), "image/svg+xml"));
app.MapFallback("{*path}", (RequestDelegate)(c =>
{
    c.Response.ContentType = "application/json; charset=utf-8";
    return c.Response.WriteAsync(Fail("unknown route").ToJsonString());
}));
app.Run();

// ---- static helpers ----
static JsonObject Fail(string msg) => new JsonObject { ["result"] = false, ["message"] = msg };
static JsonObject Ok(string key, JsonNode val, string msg = "Success")
{
    var o = new JsonObject { ["result"] = true, ["message"] = msg };
    if (key != null)
    {
        o[key] = val?.DeepClone();
    }
    return o;
}
static JsonObject With(JsonObject o, string key, JsonNode val, Action<JsonObject> also = null)
{
    if (key != null)
    {
        o[key] = val;
    }
    also?.Invoke(o);
    return o;
}
static void Merge(JsonObject target, JsonObject src, params string[] fields)
{
    foreach (var f in fields)
    {
        if (src.TryGetPropertyValue(f, out var v) && v != null)
        {
            target[f] = v.DeepClone();
        }
    }
}
static IEnumerable<JsonObject> Arr(JsonNode n) => (n as JsonArray)?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>();
static string S(JsonNode n) => n is JsonValue v ? (v.TryGetValue(out string s) ? s : v.ToJsonString()) : n?.ToJsonString();
static int I(object n) => int.TryParse(n is JsonNode j ? S(j) : n as string, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i) ? i : 0;
static double D(JsonNode n) => double.TryParse(S(n), NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? d : 0;
static string Squash(string s) => (s ?? "").Replace(" ", "").Trim().ToUpperInvariant();
static string Iso(DateTime d) => d.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
static long Epoch(DateTime d) => (long)(d - DateTime.UnixEpoch).TotalSeconds;
// "GMT/BST" picks the summer name between the last Sundays of March and October (all the data's airports are European).
static string Tz(string pair, DateTime d)
{
    var p = (pair ?? "UTC").Split('/');
    DateTime LastSunday(int month) => new DateTime(d.Year, month, 31).AddDays(-(int)new DateTime(d.Year, month, 31).DayOfWeek);
    return p.Length > 1 && d >= LastSunday(3) && d < LastSunday(10) ? p[1] : p[0];
}
static string Mime(string ext) => ext switch { ".pdf" => "application/pdf", ".png" => "image/png", ".jpg" or ".jpeg" => "image/jpeg", _ => "application/octet-stream" };

// Replaces, in place, every string value for which f answers non-null.
static void Walk(JsonNode node, Func<string, string> f)
{
    if (node is JsonObject o)
    {
        foreach (var key in o.Select(p => p.Key).ToList())
        {
            if (o[key] is JsonValue v && v.TryGetValue(out string s))
            {
                if (f(s) is string r)
                {
                    o[key] = r;
                }
            }
            else
            {
                Walk(o[key], f);
            }
        }
    }
    else if (node is JsonArray a)
    {
        for (var i = 0; i < a.Count; i++)
        {
            if (a[i] is JsonValue v && v.TryGetValue(out string s))
            {
                if (f(s) is string r)
                {
                    a[i] = r;
                }
            }
            else
            {
                Walk(a[i], f);
            }
        }
    }
}

// Incoming dates ("...Z" or with an offset) are kept as UTC clock time without an offset, the form the app expects back.
static string UtcText(string s) =>
    Regex.IsMatch(s, @"^\d{4}-\d{2}-\d{2}T\d{2}:\d{2}:\d{2}(\.\d+)?(Z|[+-]\d{2}:\d{2})$")
    && DateTimeOffset.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out var d) ? Iso(d.UtcDateTime) : null;

static bool LatLon(string q, out double lat, out double lon)
{
    lat = lon = 0;
    var p = (q ?? "").Split(',');   // lat and lon arrive in the device culture, so "48,85,2,35" is 48.85 / 2.35
    var tries = p.Length == 2 ? new[] { (p[0], p[1]) }
        : p.Length == 4 ? new[] { (p[0] + "." + p[1], p[2] + "." + p[3]) }
        : p.Length == 3 ? new[] { (p[0] + "." + p[1], p[2]), (p[0], p[1] + "." + p[2]) } : Array.Empty<(string, string)>();
    foreach (var (a, b) in tries)
    {
        if (double.TryParse(a, NumberStyles.Float, CultureInfo.InvariantCulture, out lat) && double.TryParse(b, NumberStyles.Float, CultureInfo.InvariantCulture, out lon)
            && Math.Abs(lat) <= 90 && Math.Abs(lon) <= 180)
        {
            return true;
        }
    }
    return false;
}

static (byte[] Bytes, string Type) MakeFile(string name)
{
    var ext = Path.GetExtension(name).ToLowerInvariant();
    var title = Path.GetFileNameWithoutExtension(name).Replace('-', ' ');
    return ext == ".pdf" ? (Pdf(title), Mime(ext)) : ext is ".png" or ".jpg" or ".jpeg" ? (Png(ColorOf(name)), "image/png") : (Encoding.UTF8.GetBytes(title), "text/plain");
}

static uint ColorOf(string s)
{
    uint h = 2166136261;
    foreach (var ch in s.ToLowerInvariant())
    {
        h = (h ^ ch) * 16777619;
    }
    return h & 0xFFFFFF;
}

// A small valid RGB PNG: a vertical gradient of one colour.
static byte[] Png(uint rgb, int w = 32, int h = 24)
{
    var raw = new byte[h * (1 + w * 3)];
    for (var y = 0; y < h; y++)
    {
        var o = y * (1 + w * 3);
        for (var x = 0; x < w; x++)
        {
            for (var k = 0; k < 3; k++)
            {
                raw[o + 1 + x * 3 + k] = (byte)(((rgb >> (16 - 8 * k)) & 0xFF) * (h + y) / (2 * h));
            }
        }
    }
    var z = new MemoryStream();
    using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true))
    {
        zs.Write(raw);
    }
    var png = new MemoryStream();
    png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
    void Chunk(string type, byte[] data)
    {
        var buf = new byte[4];
        BinaryPrimitives.WriteInt32BigEndian(buf, data.Length);
        png.Write(buf);
        var td = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
        png.Write(td);
        uint c = 0xFFFFFFFF;
        foreach (var bt in td)
        {
            c ^= bt;
            for (var i = 0; i < 8; i++)
            {
                c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
            }
        }
        BinaryPrimitives.WriteUInt32BigEndian(buf, c ^ 0xFFFFFFFF);
        png.Write(buf);
    }
    var ihdr = new byte[13];
    BinaryPrimitives.WriteInt32BigEndian(ihdr, w);
    BinaryPrimitives.WriteInt32BigEndian(ihdr.AsSpan(4), h);
    ihdr[8] = 8;   // bit depth
    ihdr[9] = 2;   // colour type RGB
    Chunk("IHDR", ihdr);
    Chunk("IDAT", z.ToArray());
    Chunk("IEND", Array.Empty<byte>());
    return png.ToArray();
}

// A one-page PDF 1.4 with the title in Helvetica and a correct xref table.
static byte[] Pdf(string title)
{
    var text = Regex.Replace(new string(title.Select(ch => ch < 128 ? ch : '?').ToArray()), @"[()\\]", m => "\\" + m.Value);
    var content = $"BT /F1 20 Tf 72 760 Td ({text}) Tj 0 -30 Td /F1 12 Tf (Issued by Mobility Travel) Tj ET";
    var objs = new[]
    {
        "<< /Type /Catalog /Pages 2 0 R >>",
        "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
        "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 5 0 R >> >> /Contents 4 0 R >>",
        $"<< /Length {content.Length} >>\nstream\n{content}\nendstream",
        "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>",
    };
    var sb = new StringBuilder("%PDF-1.4\n");
    var offsets = new List<int>();
    for (var i = 0; i < objs.Length; i++)
    {
        offsets.Add(sb.Length);
        sb.Append($"{i + 1} 0 obj\n{objs[i]}\nendobj\n");
    }
    var xref = sb.Length;
    sb.Append($"xref\n0 {objs.Length + 1}\n0000000000 65535 f \n");
    foreach (var off in offsets)
    {
        sb.Append($"{off:D10} 00000 n \n");
    }
    sb.Append($"trailer\n<< /Size {objs.Length + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
    return Encoding.ASCII.GetBytes(sb.ToString());
}

static string Svg(string file)
{
    int.TryParse(Path.GetFileNameWithoutExtension(file), out var n);
    var fill = n <= 5 ? "#F5B400" : n <= 11 ? "#9AA5B1" : n <= 18 ? "#3B82F6" : n <= 29 ? "#BAE6FD" : "#4B5563";
    return $"<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"64\" height=\"64\" viewBox=\"0 0 64 64\"><circle cx=\"32\" cy=\"28\" r=\"18\" fill=\"{fill}\"/>"
        + $"<text x=\"32\" y=\"60\" font-family=\"sans-serif\" font-size=\"10\" text-anchor=\"middle\">{n}</text></svg>";
}
