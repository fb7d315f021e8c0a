/*
 * Parses a delimited text file into rows of string fields, one row per line. ReadCSVFile reads the
 * whole file and hands each line to SplitLine, which cuts it at separators outside quotes. It then
 * strips the surrounding quotes from each field. Any exception on the way makes it return null
 * instead of a partial result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace ImportExport
{
    public class CSVImport
    {
        public static List<List<string>> ReadCSVFile(string filePath, char separatorChar)
        {
            List<List<string>> returnValue;
            try
            {
                returnValue = new List<List<string>>();
                foreach (string line in File.ReadAllLines(filePath))
                {
                    // Each line is split on its own, so a quoted field cannot run over a line
                    // break.
                    string[] words = SplitLine(line, separatorChar);
                    
                    List<string> records = new List<string>();
                    foreach (string s in words)
                    {
                        if (s.StartsWith("\"") && s.EndsWith("\""))
                        {
                            // Trim removes every leading and trailing quote, but doubled quotes
                            // inside stay doubled: the field "x""y" becomes x""y.
                            string realString = s.Trim('"');
                            records.Add(realString);
                        }
                        else
                        {
                            records.Add(s);
                        }
                    }

                    returnValue.Add(records);
                }
            }
            catch (Exception)
            {
                return null;
            }

            return returnValue;
        }

        private static string[] SplitLine(string line, char separatorChar)
        {
            List<string> parts = new List<string>();
            bool inQuotes = false;
            int start = 0;
            for (int i = 0; i < line.Length; i++)
            {
                // Only a quote at the start of a field opens a quoted field; a quote inside an
                // unquoted field is text, and a doubled quote inside a quoted field does not end it.
                if (line[i] == '"' && (inQuotes || i == start))
                {
                    if (inQuotes && i + 1 < line.Length && line[i + 1] == '"')
                        i++;
                    else
                        inQuotes = !inQuotes;
                }
                else if (line[i] == separatorChar && !inQuotes)
                {
                    // Trace for a,"b,c",d with ',': the comma inside the quotes is passed over,
                    // giving a, then "b,c" with its quotes kept, then d.
                    parts.Add(line.Substring(start, i - start));
                    start = i + 1;
                }
            }
            // The text after the last separator is always added, so an empty line yields one empty
            // field and a trailing separator yields a trailing empty field.
            parts.Add(line.Substring(start));
            return parts.ToArray();
        }
    }
}
