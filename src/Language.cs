using System.Collections.Generic;
using System.IO;

/// <summary>
/// The game's text table. Each line of Language.txt, next to the build, holds an id, its English
/// text and its Spanish text, separated by '|'.
/// </summary>
public class Language
{
    static Dictionary<int, string[]> textos;

    /// <summary>
    /// Reads the table the first time; later calls keep what was read.
    /// </summary>
    public static void loadData()
    {
        if (textos != null)
            return;
        textos = new Dictionary<int, string[]>();
        foreach (string linea in File.ReadAllLines(Path.Combine(System.AppContext.BaseDirectory, "Language.txt")))
        {
            string[] partes = linea.Split('|');
            if (partes.Length == 3)
                textos[int.Parse(partes[0])] = new string[] { partes[1], partes[2] };
        }
    }

    /// <summary>
    /// Text id in "ES" for Spanish, English for any other lang; an id not in the table gives "".
    /// </summary>
    public static string getLang(int id, string lang)
    {
        string[] texto;
        if (!textos.TryGetValue(id, out texto))
            return string.Empty;
        return lang == "ES" ? texto[1] : texto[0];
    }
}
