/*
 * Splits CSV text into a grid indexed [column, row]. The grid is as wide as the widest line, and
 * doubled quotes inside fields are collapsed to one.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

public class CSVReader : MonoBehaviour
{
    public static string[,] SplitCsvGrid(string text)
    {
        var lines = text.Split("\n"[0]);
        var width = 0;

        for (var i = 0; i < lines.Length; i++)
        {
            string[] row = SplitCsvLine(lines[i]);
            width = Mathf.Max(width, row.Length);
        }

        // Rows shorter than the widest leave their trailing cells null, so lines "a,b" and "c"
        // give a 2x2 grid in which [1,1] is null.
        var outputGrid = new string[width, lines.Length];
        for (var i = 0; i < lines.Length; i++)
        {
            var row = SplitCsvLine(lines[i]);
            for (var j = 0; j < row.Length; j++)
            {
                outputGrid[j, i] = row[j];
                outputGrid[j, i] = outputGrid[j, i].Replace("\"\"", "\"");
            }
        }
        return outputGrid;
    }

    /// <summary>
    /// Each match is one field: an empty field just before a comma, a quoted field with its outer
    /// quotes dropped, or an unquoted run without commas. Carriage returns never enter a field.
    /// </summary>
    private static string[] SplitCsvLine(string line) => (from Match m in Regex.Matches(line,
            @"(((?<x>(?=[,\r\n]+))|""(?<x>([^""]|"""")+)""|(?<x>[^,\r\n]+)),?)",
            RegexOptions.ExplicitCapture)
        select m.Groups[1].Value).ToArray();
}
