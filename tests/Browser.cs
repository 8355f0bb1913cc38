using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Npgsql;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the running site as a browser does: keeps the cookies, and posts a page's form with every
/// field it holds (hidden, text, selected options) plus the changes and the button or __EVENTTARGET given.
/// </summary>
public class Browser
{
    public const string Root = "http://127.0.0.1:8080/";
    private readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });
    public string Html { get; private set; }
    public bool AllowErrors;
    public string Url { get; private set; }

    public static Browser SignedIn()
    {
        Browser browser = new Browser();
        browser.Get("Login.aspx");
        browser.Post(new() { ["txtUserName"] = "admin", ["txtPassword"] = "admin123" }, "btnLogin");
        Assert.EndsWith("/Default.aspx", browser.Url);
        return browser;
    }

    public string Get(string path)
    {
        return Read(client.GetAsync(Root + path).Result);
    }

    /// <summary>Posts the current page's form; a button name, or "target|argument" for a __doPostBack link.</summary>
    public string Post(Dictionary<string, string> changes, string submit)
    {
        Dictionary<string, string> fields = new Dictionary<string, string>();
        foreach (Match input in Regex.Matches(Html, "<input[^>]*>"))
        {
            string type = Attribute(input.Value, "type");
            string name = Attribute(input.Value, "name");
            if (name != null && type != "submit")
            {
                fields[name] = WebUtility.HtmlDecode(Attribute(input.Value, "value") ?? "");
            }
        }
        foreach (Match select in Regex.Matches(Html, "<select name=\"([^\"]+)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
        {
            Match selected = Regex.Match(select.Groups[2].Value, "<option selected=\"selected\" value=\"([^\"]*)\"");
            Match first = Regex.Match(select.Groups[2].Value, "<option[^>]*value=\"([^\"]*)\"");
            fields[select.Groups[1].Value] = WebUtility.HtmlDecode(selected.Success ? selected.Groups[1].Value : first.Groups[1].Value);
        }
        foreach (Match area in Regex.Matches(Html, "<textarea name=\"([^\"]+)\"[^>]*>(.*?)</textarea>", RegexOptions.Singleline))
        {
            fields[area.Groups[1].Value] = WebUtility.HtmlDecode(area.Groups[2].Value.TrimStart('\r', '\n'));
        }
        if (submit.Contains("|"))
        {
            fields["__EVENTTARGET"] = submit.Split('|')[0];
            fields["__EVENTARGUMENT"] = submit.Split('|')[1];
        }
        else
        {
            fields[submit] = "x";
        }
        foreach (KeyValuePair<string, string> change in changes)
        {
            fields[change.Key] = change.Value;
        }
        string action = WebUtility.HtmlDecode(Regex.Match(Html, "<form method=\"post\" action=\"([^\"]*)\"").Groups[1].Value);
        return Read(client.PostAsync(new System.Uri(new System.Uri(Url), action), new FormUrlEncodedContent(fields)).Result);
    }

    /// <summary>Follows a link of the current page found by its visible text or a part of its href.</summary>
    public string Follow(string hrefPart)
    {
        string href = WebUtility.HtmlDecode(Regex.Match(Html, "href=\"([^\"]*" + Regex.Escape(hrefPart) + "[^\"]*)\"").Groups[1].Value);
        Assert.False(href == "", "no link " + hrefPart);
        return Read(client.GetAsync(new System.Uri(new System.Uri(Url), href)).Result);
    }

    /// <summary>The visible text of the page, tags removed, blanks collapsed.</summary>
    public string Text
    {
        get { return Regex.Replace(WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(Html, "<script.*?</script>|<[^>]*>", " ", RegexOptions.Singleline), "&nbsp;", " ")), "\\s+", " "); }
    }

    /// <summary>The page source with entities decoded, for reading links and scripts.</summary>
    public string Source
    {
        get { return WebUtility.HtmlDecode(Html); }
    }

    public string Value(string id)
    {
        Match input = Regex.Match(Html, "<input[^>]*id=\"" + id + "\"[^>]*>");
        return WebUtility.HtmlDecode(Attribute(input.Value, "value") ?? "");
    }

    private static string Attribute(string tag, string name)
    {
        Match m = Regex.Match(tag, "\\s" + name + "=\"([^\"]*)\"");
        return m.Success ? m.Groups[1].Value : null;
    }

    private string Read(HttpResponseMessage response)
    {
        Url = response.RequestMessage.RequestUri.ToString();
        Html = response.Content.ReadAsStringAsync().Result;
        Assert.True(AllowErrors || response.IsSuccessStatusCode, Url + " answered " + (int)response.StatusCode + ": " + Text);
        return Html;
    }
}

/// <summary>Direct access to the site's database, for setting up rows and checking what was stored.</summary>
public static class Db
{
    public const string ConnString = "Host=127.0.0.1;Port=5433;Database=property;Username=postgres";

    public static void Clear(params string[] tables)
    {
        Execute("truncate " + string.Join(", ", tables) + " restart identity");
    }

    public static void Execute(string sql)
    {
        using NpgsqlConnection conn = new NpgsqlConnection(ConnString);
        conn.Open();
        new NpgsqlCommand(sql, conn).ExecuteNonQuery();
    }

    public static object Scalar(string sql)
    {
        using NpgsqlConnection conn = new NpgsqlConnection(ConnString);
        conn.Open();
        return new NpgsqlCommand(sql, conn).ExecuteScalar();
    }
}
