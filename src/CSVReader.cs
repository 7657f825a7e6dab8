using System.Collections.Generic;
using UnityEngine;

// Reads a CSV text resource. The first row names the columns; each later row maps column name to value.
public class CSVReader
{
    public static List<Dictionary<string, object>> Read(string file)
    {
        List<Dictionary<string, object>> list = new List<Dictionary<string, object>>();

        TextAsset data = Resources.Load<TextAsset>(file);
        string[] lines = data.text.Replace("\r", string.Empty).Split('\n');
        if (lines.Length <= 1)
        {
            return list;
        }

        string[] header = lines[0].Split(',');
        for (int i = 1; i < lines.Length; ++i)
        {
            if (lines[i].Trim() == string.Empty)
            {
                continue;
            }

            string[] values = lines[i].Split(',');
            Dictionary<string, object> entry = new Dictionary<string, object>();
            for (int j = 0; j < header.Length && j < values.Length; ++j)
            {
                string value = values[j].Trim();
                int n;
                float f;
                // Whole numbers are boxed as int, other numbers as float, the rest stay strings.
                if (int.TryParse(value, out n))
                {
                    entry[header[j].Trim()] = n;
                }
                else if (float.TryParse(value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out f))
                {
                    entry[header[j].Trim()] = f;
                }
                else
                {
                    entry[header[j].Trim()] = value;
                }
            }
            list.Add(entry);
        }

        return list;
    }
}
