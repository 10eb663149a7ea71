/*
 * Reads and writes single key=value lines in INI-style text files, using the system default
 * encoding for both. strGetINI scans the lines in order and tracks the current [section]; it
 * returns the text after the first '=' of the first matching key. The numeric getters parse that
 * text and fall back to 0. WriteINI loads the whole file, replaces or inserts one line, and writes
 * every line back, so each call rewrites the file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace IdAdmin
{
    //INI ファイルの読み書き
    public static class CommonFunc
    {
        //[section] の key= の値を返す (なければ "")
        public static string strGetINI(string strSection, string strKey, string strFile)
        {
            string section = "";
            int pos = -1;

            if (!File.Exists(strFile)) return "";

            foreach (string line in File.ReadAllLines(strFile, Encoding.Default))
            {
                string text = line.Trim();
                if (text.StartsWith("[") && text.EndsWith("]"))
                {
                    section = text.Substring(1, text.Length - 2);
                    continue;
                }
                // A line counts only if pos is above 0, which skips lines without '=' and lines
                // that start with '='. The key is trimmed but the value is returned as it is, so
                // Title000=a=b gives a=b.
                pos = line.IndexOf('=');
                if (section == strSection && pos > 0 && line.Substring(0, pos).Trim() == strKey)
                {
                    return line.Substring(pos + 1);
                }
            }
            return "";
        }

        public static int lngGetINI(string strSection, string strKey, string strFile)
        {
            int value = 0;
            // TryParse leaves value at 0 when it fails, so RegCount=abc or a missing key gives 0;
            // intGetINI does the same for short.
            int.TryParse(strGetINI(strSection, strKey, strFile), out value);
            return value;
        }

        public static short intGetINI(string strSection, string strKey, string strFile)
        {
            short value = 0;
            short.TryParse(strGetINI(strSection, strKey, strFile), out value);
            return value;
        }

        //同じキーがあれば置き換え、なければセクションの最後に追加
        public static void WriteINI(string strSection, string strKey, string strValue, string strFile)
        {
            List<string> lines = new List<string>();
            string section = "";
            int insertIndex = -1;
            int pos = -1;

            if (File.Exists(strFile))
            {
                lines.AddRange(File.ReadAllLines(strFile, Encoding.Default));
            }

            for (int i = 0; i < lines.Count; i++)
            {
                string text = lines[i].Trim();
                if (text.StartsWith("[") && text.EndsWith("]"))
                {
                    section = text.Substring(1, text.Length - 2);
                    // insertIndex first points just below the header, so in a section with no
                    // entries the key goes right after the header.
                    if (section == strSection) insertIndex = i + 1;
                    continue;
                }
                if (section != strSection) continue;

                pos = lines[i].IndexOf('=');
                if (pos > 0 && lines[i].Substring(0, pos).Trim() == strKey)
                {
                    // The old line is removed and the new one goes in at the same index, so the
                    // key keeps its place; break means only the first match is replaced.
                    insertIndex = i;
                    lines.RemoveAt(i);
                    break;
                }
                // Only non-blank lines move insertIndex, so a new key goes after the section's
                // last entry and before the blank line that separates sections. For example, with
                // [Other], Key=y and a blank line, Added=z lands at index 2.
                if (text != "") insertIndex = i + 1;
            }

            // The section was never found, so its header is appended at the end of the file and
            // the key follows it.
            if (insertIndex == -1)
            {
                lines.Add("[" + strSection + "]");
                insertIndex = lines.Count;
            }
            lines.Insert(insertIndex, strKey + "=" + strValue);
            File.WriteAllLines(strFile, lines.ToArray(), Encoding.Default);
        }
    }
}
