// Stand-in for the controller's .NET library Syntec.OpenCNC, which can't be had here. It holds only
// the members that Form1 calls. The controller's schema and current values come from CncParam.txt
// (number, title and current value, tab-separated, one parameter a line) and its strings from the
// resource folders under the working folder.
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Syntec.OpenCNC
{
    public class TParamSpec
    {
        public int No;
        public string Title;
    }

    public class ParamTable
    {
        const string DATA_FILE = "CncParam.txt";

        public TParamSpec[] GetSchema()
        {
            List<TParamSpec> sch = new List<TParamSpec>();
            foreach (string[] fields in ReadLines())
            {
                sch.Add(new TParamSpec { No = int.Parse(fields[0]), Title = fields[1] });
            }
            return sch.ToArray();
        }

        public int this[int no]
        {
            get
            {
                foreach (string[] fields in ReadLines())
                {
                    if (int.Parse(fields[0]) == no)
                    {
                        return int.Parse(fields[2]);
                    }
                }
                throw new KeyNotFoundException("Parameter " + no + " is not in the schema");
            }
        }

        private static IEnumerable<string[]> ReadLines()
        {
            foreach (string line in File.ReadAllLines(DATA_FILE))
            {
                if (line.Trim() != "")
                {
                    yield return line.Split('\t');
                }
            }
        }
    }

    public static class Cnc
    {
        public static readonly ParamTable Param = new ParamTable();

        /// <summary>
        /// Chooses the resource folder, relative to the working folder, that ResMap reads. The
        /// leading "./" lets MONO_IOMAP map the backslashes that callers append.
        /// </summary>
        public static void LookupDirs(string name)
        {
            ResMap.ResourceDirectory = Path.Combine(".", name);
        }
    }

    public static class ResMap
    {
        // Locale n has its strings in the folder LOCALE_NAMES[n].
        static readonly string[] LOCALE_NAMES = { "en", "zh-TW" };

        internal static string ResourceDirectory;

        public static int Locale { get; set; }

        public static string LocaleDirectory
        {
            get { return Path.Combine(ResourceDirectory, "ocres", LOCALE_NAMES[Locale]); }
        }

        /// <summary>
        /// The Content of the Message with this ID in the locale's String files, or "".
        /// </summary>
        public static string Lookup(string id)
        {
            foreach (string file in Directory.GetFiles(Path.Combine(LocaleDirectory, "String"), "*.xml"))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(file);
                foreach (XmlElement message in doc.GetElementsByTagName("Message"))
                {
                    if (message.GetAttribute("ID") == id)
                    {
                        return message.GetAttribute("Content");
                    }
                }
            }
            return "";
        }
    }
}
