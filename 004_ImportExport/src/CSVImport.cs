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
                    string[] words = line.Split(separatorChar);
                    
                    List<string> records = new List<string>();
                    foreach (string s in words)
                    {
                        if (s.StartsWith("\"") && s.EndsWith("\""))
                        {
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
    }
}
