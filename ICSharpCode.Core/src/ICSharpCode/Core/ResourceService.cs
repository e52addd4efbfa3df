using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;

namespace ICSharpCode.Core
{
    /// <summary>
    /// Strings and images of the program. The string table is a UTF-8 text file of
    /// "key=value" lines (the value is the rest of the line, taken as written; lines
    /// starting with '#' are comments). Images are files named after the resource
    /// (e.g. "Icons.16x16.AboutIcon.png") in the resource folder.
    /// </summary>
    public static class ResourceService
    {
        public const string StringTableFileName = "StringResources.txt";

        static readonly string[] imageExtensions = { ".png", ".bmp", ".gif", ".ico", ".jpg" };
        static Dictionary<string, string> strings = new Dictionary<string, string>();
        static readonly Dictionary<string, Bitmap> bitmaps = new Dictionary<string, Bitmap>();
        static string resourceDirectory;

        public static event EventHandler LanguageChanged;

        public static string ResourceDirectory
        {
            get { return resourceDirectory; }
        }

        /// <summary>
        /// Uses the folder for images and loads its string table when the folder has one.
        /// </summary>
        public static void InitializeService(string resourceDirectory)
        {
            ResourceService.resourceDirectory = resourceDirectory;
            string file = Path.Combine(resourceDirectory, StringTableFileName);
            if (File.Exists(file))
            {
                LoadStringTable(file);
            }
        }

        /// <summary>
        /// Replaces the string table with the file's entries and tells the watchers to relabel.
        /// </summary>
        public static void LoadStringTable(string fileName)
        {
            Dictionary<string, string> table = new Dictionary<string, string>();
            foreach (string line in File.ReadAllLines(fileName, Encoding.UTF8))
            {
                int pos = line.IndexOf('=');
                if (line.StartsWith("#") || pos <= 0)
                {
                    continue;
                }
                table[line.Substring(0, pos).Trim()] = line.Substring(pos + 1);
            }
            strings = table;
            if (LanguageChanged != null)
            {
                LanguageChanged(null, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The string of the key; a key missing from the table is logged and given back as is.
        /// </summary>
        public static string GetString(string name)
        {
            string value;
            if (strings.TryGetValue(name, out value))
            {
                return value;
            }
            LoggingService.Warn("String resource not found: " + name);
            return name;
        }

        /// <summary>
        /// Looks the key up in the string table like <see cref="GetString"/>.
        /// </summary>
        public static string GetStringTest(string name)
        {
            return GetString(name);
        }

        /// <summary>
        /// The image of that name from the resource folder (cached), or null when there is none.
        /// </summary>
        public static Bitmap GetBitmap(string name)
        {
            Bitmap bitmap;
            if (bitmaps.TryGetValue(name, out bitmap))
            {
                return bitmap;
            }
            if (resourceDirectory != null)
            {
                foreach (string extension in imageExtensions)
                {
                    string file = Path.Combine(resourceDirectory, name + extension);
                    if (File.Exists(file))
                    {
                        using (MemoryStream stream = new MemoryStream(File.ReadAllBytes(file)))
                        {
                            bitmap = new Bitmap(Image.FromStream(stream));
                        }
                        bitmaps[name] = bitmap;
                        return bitmap;
                    }
                }
            }
            LoggingService.Warn("Image resource not found: " + name);
            return null;
        }
    }

    public interface IResourceService
    {
        string Language { get; set; }

        event Action<object, EventArgs> LanguageChanged;

        Font DefaultMonospacedFont { get; }
    }
}
