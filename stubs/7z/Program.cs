// Stands in for 7-Zip's 7z.exe, which the tray program (009 Sevice) runs from its install folder to unpack
// bangwoba.zip and the update packages in UpDateFile\ ("x <zip> -y -aos -o<folder>"). Hands the same
// command on to Debian's 7z (p7zip-full), with the Windows path separators turned into '/'.
using System.Diagnostics;
using System.Linq;

namespace SevenZip
{
    static class Program
    {
        static int Main(string[] args)
        {
            ProcessStartInfo info = new ProcessStartInfo("7z", string.Join(" ", args.Select(a => "\"" + a.Replace('\\', '/') + "\"")));
            info.UseShellExecute = false;
            Process process = Process.Start(info);
            process.WaitForExit();
            return process.ExitCode;
        }
    }
}
