using System;
using System.IO;
using AutoUpdate;

namespace AutoUpdateExample
{
    // AutoUpdate.dll in short: IniFiles writes a setting and reads it back (through kernel32's
    // INI functions, here the stand-in stubs/kernel32), XmlFiles reads a node's value.
    class Program
    {
        static void Main(string[] args)
        {
            string folder = Path.Combine(Path.GetTempPath(), "AutoUpdateExample");
            Directory.CreateDirectory(folder);

            IniFiles ini = new IniFiles(Path.Combine(folder, "Update.ini"));
            ini.IniWritevalue("Update", "Version", "1.0.2");
            Console.WriteLine("IniFiles wrote [Update] Version=1.0.2 to " + ini.path);
            Console.WriteLine("IniFiles read  [Update] Version=" + ini.IniReadvalue("Update", "Version"));

            string xmlFile = Path.Combine(folder, "UpdateList.xml");
            File.WriteAllText(xmlFile, "<AutoUpdater><Application><Version>1.0.2</Version></Application></AutoUpdater>");
            XmlFiles xml = new XmlFiles(xmlFile);
            Console.WriteLine("XmlFiles read  AutoUpdater/Application/Version=" + xml.GetNodeValue("AutoUpdater/Application/Version") + " from " + xmlFile);
        }
    }
}
