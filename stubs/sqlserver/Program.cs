// Stands in for SQL Server: a TDS server on 127.0.0.1 whose catalogs are SQLite files.
// Usage: mono SqlServerStandIn.exe <port> <datafolder>
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SqlServerStandIn
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: SqlServerStandIn.exe <port> <datafolder>");
                return 2;
            }
            int port = int.Parse(args[0]);
            Catalog.Folder = Path.GetFullPath(args[1]);
            Directory.CreateDirectory(Catalog.Folder);
            foreach (string seed in Directory.GetFiles(Catalog.Folder, "*.sql"))
            {
                using (Catalog db = new Catalog(Path.GetFileNameWithoutExtension(seed)))
                {
                    foreach (string statement in Sql.Split(File.ReadAllText(seed)))
                    {
                        try { db.Run(statement, null).Dispose(); }
                        catch (Exception ex) { Console.Error.WriteLine(Path.GetFileName(seed) + ": " + ex.Message); }
                    }
                }
            }
            // Loopback only, while SQL Server also accepts remote clients.
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1," + port + ", data in " + Catalog.Folder);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                client.NoDelay = true;
                Thread t = new Thread(() => new TdsSession(client).Run());
                t.IsBackground = true;
                t.Start();
            }
        }
    }
}
