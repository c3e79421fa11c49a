/*
 * Parse splits the whole text into rows of cells. The loaders map header names to fields by
 * reflection, and ConvertValue turns each cell into its field's type. Tables bind each header
 * column to a public instance field of T and build one record per non-blank row after the skipped
 * rows. The static loader sets T's static fields by name instead.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// Reads the game's CSV tables. The first row names the fields; the rows after it, less the
/// description rows the caller skips, are the records. Quoted cells ("a, b", "say ""hi""") may hold
/// commas, quotes and line breaks. Arrays and vectors are written with '|' between their parts
/// (1|2|3), colours as #RRGGBB or #RRGGBBAA, enums by name or number; an empty cell leaves the field as it is.
/// </summary>
public static class CSVReader
{
    /// <summary>Sets T's static fields from rows of Key,Value (after a header row).</summary>
    public static void LoadCSVObjectStatic<T>(string text)
    {
        List<List<string>> rows = Parse(text);
        Type type = typeof(T);
        for (int i = 1; i < rows.Count; i++)
        {
            List<string> row = rows[i];
            // Rows without a value or without a name are skipped; starting at 1 skips the header
            // row.
            if (row.Count < 2 || string.IsNullOrEmpty(row[0]))
                continue;
            FieldInfo field = type.GetField(row[0].Trim(), BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
            // Unknown names and constants are ignored. Unlike the tables, an empty value here
            // still sets the field, to its type's default or to an empty string.
            if (field == null || field.IsLiteral)
                continue;
            field.SetValue(null, ConvertValue(row[1], field.FieldType));
        }
    }

    public static void LoadCSVTable<T>(string text, out IdBasedList<T> table, int skipLines = 1) where T : IdBased, new()
    {
        table = new IdBasedList<T>();
        ReadRecords<T>(text, skipLines, table);
    }

    public static void LoadCSVTable<T>(string text, out List<T> table, int skipLines = 1) where T : new()
    {
        table = new List<T>();
        ReadRecords<T>(text, skipLines, table);
    }

    private static void ReadRecords<T>(string text, int skipLines, List<T> table) where T : new()
    {
        List<List<string>> rows = Parse(text);
        if (rows.Count == 0)
            return;

        List<string> header = rows[0];
        FieldInfo[] fields = new FieldInfo[header.Count];
        for (int c = 0; c < header.Count; c++)
        {
            string name = header[c].Trim();
            // A blank or unknown header name leaves a null slot, so that column is ignored in
            // every row.
            if (name.Length > 0)
                fields[c] = typeof(T).GetField(name, BindingFlags.Public | BindingFlags.Instance);
        }

        // Data starts after the header and skipLines description rows; e.g. the default of 1 reads
        // from the third row.
        for (int r = 1 + skipLines; r < rows.Count; r++)
        {
            List<string> row = rows[r];
            // Empty lines, and rows made only of empty or space cells, produce no record.
            if (IsBlank(row))
                continue;
            T record = new T();
            // Cells past the header's width are dropped, and missing trailing cells leave their
            // fields as new T() set them.
            for (int c = 0; c < row.Count && c < fields.Length; c++)
            {
                // An empty cell leaves the field untouched, but a cell of only spaces reaches
                // ConvertValue and sets the default.
                if (fields[c] == null || row[c].Length == 0)
                    continue;
                fields[c].SetValue(record, ConvertValue(row[c], fields[c].FieldType));
            }
            table.Add(record);
        }
    }

    private static bool IsBlank(List<string> row)
    {
        for (int i = 0; i < row.Count; i++)
        {
            if (row[i].Trim().Length > 0)
                return false;
        }
        return true;
    }

    private static object ConvertValue(string value, Type type)
    {
        // Strings are kept untrimmed; every other type is trimmed first.
        if (type == typeof(string))
            return value;

        value = value.Trim();
        if (value.Length == 0)
            return type.IsValueType ? Activator.CreateInstance(type) : null;

        if (type.IsArray)
        {
            Type element = type.GetElementType();
            string[] parts = value.Split('|');
            // Each part is converted by the element type, so "1||3" read into an int[] gives {1,
            // 0, 3}.
            Array array = Array.CreateInstance(element, parts.Length);
            for (int i = 0; i < parts.Length; i++)
                array.SetValue(ConvertValue(parts[i], element), i);
            return array;
        }
        if (type.IsEnum)
            return Enum.Parse(type, value, true);
        if (type == typeof(bool))
            return value == "1" || string.Equals(value, "true", StringComparison.OrdinalIgnoreCase);
        if (type == typeof(Color))
            return ParseColor(value);
        if (type == typeof(Vector2))
        {
            float[] v = ParseFloats(value, 2);
            return new Vector2(v[0], v[1]);
        }
        if (type == typeof(Vector3))
        {
            float[] v = ParseFloats(value, 3);
            return new Vector3(v[0], v[1], v[2]);
        }
        if (type == typeof(Vector4))
        {
            float[] v = ParseFloats(value, 4);
            return new Vector4(v[0], v[1], v[2], v[3]);
        }
        // Uses invariant culture, so decimals take a dot whatever the device's locale; a cell that
        // does not parse throws and stops the load.
        return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
    }

    private static float[] ParseFloats(string value, int count)
    {
        string[] parts = value.Split('|');
        float[] result = new float[count];
        // Missing parts stay 0 and extra parts are ignored; e.g. "1|2" read as a Vector3 gives (1,
        // 2, 0).
        for (int i = 0; i < count && i < parts.Length; i++)
            result[i] = float.Parse(parts[i], CultureInfo.InvariantCulture);
        return result;
    }

    private static Color ParseColor(string value)
    {
        string hex = value.TrimStart('#');
        uint rgba = uint.Parse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
        // Six digits or fewer get an opaque alpha byte appended; e.g. #FF8000 becomes FF8000FF,
        // which is (1, 0.502, 0, 1).
        if (hex.Length <= 6)
            rgba = (rgba << 8) | 0xFF;
        return new Color(((rgba >> 24) & 0xFF) / 255f, ((rgba >> 16) & 0xFF) / 255f, ((rgba >> 8) & 0xFF) / 255f, (rgba & 0xFF) / 255f);
    }

    /// <summary>The text as rows of cells.</summary>
    private static List<List<string>> Parse(string text)
    {
        List<List<string>> rows = new List<List<string>>();
        if (string.IsNullOrEmpty(text))
            return rows;

        List<string> row = new List<string>();
        StringBuilder cell = new StringBuilder();
        bool quoted = false;
        // A leading byte-order mark is skipped so it does not join the first header name.
        int i = text[0] == '\uFEFF' ? 1 : 0;
        for (; i < text.Length; i++)
        {
            char ch = text[i];
            if (quoted)
            {
                if (ch == '"')
                {
                    // Inside quotes, a doubled quote becomes one literal quote and a single quote
                    // ends the quoting. The cell runs on until the next comma or line break; e.g.
                    // "a"b,c gives the cells ab and c.
                    if (i + 1 < text.Length && text[i + 1] == '"')
                    {
                        cell.Append('"');
                        i++;
                    }
                    else
                    {
                        quoted = false;
                    }
                }
                else
                {
                    cell.Append(ch);
                }
            }
            else if (ch == '"')
            {
                quoted = true;
            }
            else if (ch == ',')
            {
                row.Add(cell.ToString());
                cell.Length = 0;
            }
            else if (ch == '\r' || ch == '\n')
            {
                // \r\n counts as one line break, so Windows line endings add no empty rows.
                if (ch == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
                    i++;
                row.Add(cell.ToString());
                cell.Length = 0;
                rows.Add(row);
                row = new List<string>();
            }
            else
            {
                cell.Append(ch);
            }
        }
        // A final line without a line break is still kept, and a trailing line break adds no empty
        // row.
        if (cell.Length > 0 || row.Count > 0)
        {
            row.Add(cell.ToString());
            rows.Add(row);
        }
        return rows;
    }
}
