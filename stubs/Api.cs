// Windows Live Writer's stand-in: the plug-in API and a host.
using System; using System.IO; using System.Net; using System.Reflection; using System.Windows.Forms;
namespace WindowsLive.Writer.Api
{
public class WriterPluginAttribute : Attribute
{
    public string PublisherUrl, ImagePath, Description;
    public bool HasEditableOptions;
    /// <summary>
    /// In this stub the id and name arguments are thrown away, unlike Writer's attribute, which
    /// keeps them as its Id and Name properties.
    /// </summary>
    public WriterPluginAttribute(string id, string name) { }
}

public class InsertableContentSourceAttribute : Attribute
{
    public string SidebarText;
    public InsertableContentSourceAttribute(string menuText) { }
}

public abstract class ContentSource
{
    public abstract DialogResult CreateContent(IWin32Window dialogOwner, ref string content);
    public abstract void EditOptions(IWin32Window dialogOwner);
}

public class PluginHttpRequest
{
    WebRequest request;

    public PluginHttpRequest(string url)
    {
        request = WebRequest.Create(url);
    }

    public Stream GetResponse(int timeoutMs)
    {
        request.Timeout = timeoutMs;
        try
        {
            return request.GetResponse().GetResponseStream();
        }
        catch (WebException)
        {
            return null;
        }
    }
}

public static class Host
{
    public static void Main(string[] args)
    {
        string content = null;
        foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
            foreach (Type type in Assembly.LoadFrom(file).GetTypes())
                if (type.IsDefined(typeof(WriterPluginAttribute), false))
                {
                    ContentSource source = (ContentSource)Activator.CreateInstance(type);
                    if (args[0] == "options")
                        source.EditOptions(null);
                    else if (source.CreateContent(null, ref content) == DialogResult.OK)
                        Console.WriteLine(content);
                }
    }
}
}
