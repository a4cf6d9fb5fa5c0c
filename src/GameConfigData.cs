/*
 * Parses tab-separated text into rows of column-name-to-value dictionaries and filters them. The
 * first line holds the column names, the second line is skipped, and each later line must have
 * exactly as many fields as the header.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameConfigData
{
    private List<Dictionary<string, string>> m_data = new List<Dictionary<string, string>>();

    public GameConfigData(string text, string fileName)
    {
        string[] lines;
        char[] splitChar = new char[] { '\t' };
        char[] removeChar = new char[] { '\r' };
        // Splitting on '\n' and trimming '\r' accepts both LF and CRLF files. A trailing newline
        // leaves an empty last element, which is allowed.
        lines = text.Split('\n');

        int linesCount = lines.Length;
        string[] cols0 = lines[0].TrimEnd(removeChar).Split(splitChar);

        for (int i = 2; i < linesCount; ++i)
        {
            string lineText = lines[i];

            // An empty line anywhere but the end is logged and skipped; it does not stop the
            // parse.
            if (lineText.Length == 0)
            {
                if (i != lines.Length - 1)
                {
                    Debug.LogError("txt File error:" + fileName + " line:" + i);
                }
                continue;
            }

            lineText = lineText.TrimEnd(removeChar);

            string[] vals = lineText.Split(splitChar);
            // A field-count mismatch logs the file and line and stops parsing, so all rows after
            // it are dropped. A header with a repeated column name makes Dictionary.Add throw.
            if (cols0.Length != vals.Length)
            {
                Debug.LogError("txt File error:" + fileName + " line:" + i);
                break;
            }

            int valLength = vals.Length;
            var dict = new Dictionary<string, string>();
            for (int col = 0; col < valLength; ++col)
            {
                dict.Add(cols0[col], vals[col]);
            }

            m_data.Add(dict);
        }
    }

    public List<Dictionary<string, string>> getLines()
    {
        return m_data;
    }

    public void Append(GameConfigData cnf)
    {
        m_data.AddRange(cnf.getLines());
    }

    public Dictionary<string, string> getLine(int index)
    {
        // An index past the end gives null; a negative index still throws from the list.
        if (m_data.Count <= index)
        {
            return null;
        }

        return m_data[index];
    }
    /// <summary>
    /// 查找第一个符合的数据
    /// </summary>
    /// <param name="dict"></param>
    /// <returns></returns>
    public Dictionary<string, string> findOne(Dictionary<string, string> dict)
    {
        int count = m_data.Count;
        for (int i = 0; i < count; ++i)
        {
            Dictionary<string, string> line = m_data[i];

            bool isValid = true;
            foreach (var item in dict)
            {
                // A key missing from the row does not disqualify it, so an empty filter, or one
                // naming no existing column, matches every row.
                if (line.ContainsKey(item.Key) == true && line[item.Key] != item.Value)
                {
                    isValid = false;
                    break;
                }
            }
            if (isValid == true)
            {
                return line;
            }
        }
        return null;
    }

    /// <summary>
    /// Uses the same matching as findOne but collects every matching row, in order.
    /// </summary>
    public List<Dictionary<string, string>> findAll(Dictionary<string, string> dict)
    {
        int count = m_data.Count;
        var list = new List<Dictionary<string, string>>();

        for (int i = 0; i < count; ++i)
        {
            Dictionary<string, string> line = m_data[i];
            bool isValid = true;
            foreach (var item in dict)
            {
                if (line.ContainsKey(item.Key) == true && line[item.Key] != item.Value)
                {
                    isValid = false;
                    break;
                }
            }
            if (isValid == true)
            {
                list.Add(line);
            }
        }
        return list;
    }

    public static string[] Split(string str, char[] splitChar)
    {
        var removeChar = new char[] { '\r' };
        str = str.TrimEnd(removeChar);
        return str.Split(splitChar);
    }
}
