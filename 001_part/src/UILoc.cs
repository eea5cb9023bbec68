using System.Collections.Generic;
using System.IO;

/// <summary>
/// Looks texts up in the string table UILoc.txt (key=text lines) shipped with the game; an unknown
/// key comes back as itself.
/// </summary>
public static class UILoc
{
    private static Dictionary<string, string> _table;

    public static string Localize(string key)
    {
        if (_table == null)
        {
            _table = Load();
        }

        string text;
        return _table.TryGetValue(key, out text) ? text : key;
    }

    private static Dictionary<string, string> Load()
    {
        Dictionary<string, string> table = new Dictionary<string, string>();
        using (StreamReader reader = new StreamReader(typeof(UILoc).Assembly.GetManifestResourceStream("UILoc.txt")))
        {
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                int split = line.IndexOf('=');
                if (split > 0)
                {
                    table[line.Substring(0, split)] = line.Substring(split + 1);
                }
            }
        }
        return table;
    }
}
