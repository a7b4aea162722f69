/*
 * Tests the plug-in's two entry points: content creation is fed a canned RSS feed from a local
 * listener set up as the web proxy, and the options call is checked by reading and closing the
 * window it opens.
 */
using System; using System.Net; using System.Windows.Forms; using Xunit;
namespace VerseOfTheDay
{
public class MyExtTests
{
    [Fact]
    public void CreateContentInsertsFirstItemOrThrows()
    {
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://*:8071/");
        listener.Start();
        // Only one request is answered; the second item should be left out of the expected table.
        listener.BeginGetContext(result => listener.EndGetContext(result).Response.Close(System.Text.Encoding.UTF8.GetBytes(
            "<rss xmlns:content='c'><channel><item><title>A</title><guid>u</guid><content:encoded>B</content:encoded></item>" +
            "<item><title>C</title></item></channel></rss>"), false), null);
        WebRequest.DefaultWebProxy = new WebProxy("localhost", 8071);
        string content = null;
        Assert.Equal(DialogResult.OK, new MyExt().CreateContent(null, ref content));
        Assert.Equal("<table border=1><tr><td><b><a href=u>A</a></b>B</td></tr></table>", content);
        listener.Close();
        Assert.Throws<InvalidOperationException>(() => new MyExt().CreateContent(null, ref content));
    }

    [Fact]
    public void EditOptionsShowsSettingsBox()
    {
        string caption = null;
        Timer timer = new Timer();
        // This timer ticks only while a message loop runs, here the modal box's, so the handler
        // can read and close it.
        timer.Tick += delegate
        {
            caption = Application.OpenForms[0].Text;
            Application.OpenForms[0].Close();
        };
        timer.Start();
        new MyExt().EditOptions(null);
        timer.Stop();
        Assert.Equal("Settings for 'Verse of the Day' PlugIn", caption);
    }
}
}
