// Stands in for the host program's update engine (EsApplication.dll, class Es.Common.Update.Updater)
// that the updater loads from its own folder: it reads the update details file it is handed and
// reports it; it applies nothing.
using System;
using System.IO;

namespace Es.Common.Update
{
    public class Updater
    {
        public static void Update(string detailsPath)
        {
            Console.WriteLine("Update details from " + Path.GetFullPath(detailsPath) + ":");
            Console.WriteLine(File.ReadAllText(detailsPath));
            Console.WriteLine("Nothing applied.");
        }
    }
}
