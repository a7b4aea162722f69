/*
 * Inserts a Bible verse into a Writer post. CreateContent calls GetRssFeed to download and parse
 * the feed. It then takes the title, encoded content and guid of the channel's first item and
 * fills the HTML template with them. EditOptions only displays the static settings in a message
 * box and does not change them.
 */
using System; using System.IO; using System.Collections.Generic; using System.Text; using System.Windows.Forms; using WindowsLive.Writer.Api; using System.Xml;
namespace VerseOfTheDay
{
[InsertableContentSource("Verse Of the Day", SidebarText = "Verse of the day")]
[WriterPlugin (
    "{6F75058E-EED6-4f8c-BBE5-BE0D6126358D}", "Verse Of The Day",
    PublisherUrl="http://publisher.example/blog", ImagePath="Bitmap1.bmp",
    Description="Insert a 'Verse of the Day' from BibleGateway",
    HasEditableOptions=true
)]

public class MyExt : ContentSource
{
    static string s_SourceUrl = "http://www.biblegateway.com/usage/votd/rss/votd.rdf";
    static int s_TimeoutSeconds = 5; 

    // Content should be in this HTML Format 
    static string s_FormatString = "<table border=1><tr><td><b><a href={0}>{1}</a></b>" + "{2}</td></tr></table>"; 
    override public void EditOptions(
        IWin32Window dialogOwner) 
    {
        string caption = "Settings for 'Verse of the Day' PlugIn";
        string text = string.Format(
            "RSS feed to get verse from: {0}\r\n" +
            "Timeout when reading RSS feed:{1} seconds\r\n\r\n" +
            "HTML Format String (args 0 is a URL to the verse, arg 1 is the title, arg 2 is the verse contents):\r\n{2}",
            s_SourceUrl, s_TimeoutSeconds, s_FormatString);

        MessageBox.Show(dialogOwner, text, caption);     
    }

    // On success, xml, else throws.
    private XmlDocument GetRssFeed(string url)
    {
        PluginHttpRequest request = new 
            PluginHttpRequest(s_SourceUrl);

        // The timeout is passed in milliseconds, so 5 seconds becomes 5000.
        Stream s = request.GetResponse(s_TimeoutSeconds * 1000);
        if (s == null)
            throw new InvalidOperationException("Couldn't retrieve data from " + s_SourceUrl);

        StreamReader reader = new StreamReader(s);
        string rssContents = reader.ReadToEnd();

        XmlDocument doc = new XmlDocument();
        // Malformed feed text makes LoadXml throw, and the caller does not catch it.
        doc.LoadXml(rssContents);
        return doc;
    }

    override public DialogResult CreateContent(
        IWin32Window dialogOwner, ref string content)
    {
        XmlDocument doc = GetRssFeed(s_SourceUrl);         
    
        // Only the first item is used. If any element is missing, the chained indexers give null
        // and a NullReferenceException escapes.
        XmlElement item = doc.LastChild["channel"]["item"];
        string title = item["title"].InnerText;
        // The indexer matches by qualified name, so the "content" prefix must appear literally in
        // the feed.
        string verse = item["content:encoded"].InnerText;
        string url = item["guid"].InnerText;

        content = string.Format(s_FormatString, url, title, verse);

        return DialogResult.OK;
    }
}
}
