// Test fixture for the SQL Server stand-in (stubs/sqlserver): starts SqlServerStandIn.exe under Mono
// on a free port with a fresh data folder, and stops it again.
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Backend.Tests
{
    public sealed class SqlStandIn : IDisposable
    {
        readonly Process process;

        public int Port { get; private set; }
        public string DataFolder { get; private set; }

        SqlStandIn(int port, string folder, Process process)
        {
            Port = port;
            DataFolder = folder;
            this.process = process;
        }

        public static SqlStandIn Start()
        {
            // Port 0 lets the system pick a free port. The probe releases it for the child, which
            // can briefly race another process for it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string folder = Path.Combine(Path.GetTempPath(), "sqlstandin-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Exe() + "\" " + port + " \"" + folder + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            Process p = Process.Start(psi);
            ManualResetEventSlim ready = new ManualResetEventSlim();
            StringBuilder errors = new StringBuilder();
            // Handlers are attached before reading starts, so no early line is missed. "listening"
            // on stdout is the ready signal.
            p.OutputDataReceived += (s, e) => { if (e.Data != null && e.Data.Contains("listening")) ready.Set(); };
            // Error lines arrive on another thread, hence the lock when they are read for the
            // exception.
            p.ErrorDataReceived += (s, e) => { lock (errors) errors.AppendLine(e.Data); };
            p.BeginOutputReadLine();
            p.BeginErrorReadLine();
            Stopwatch clock = Stopwatch.StartNew();
            // Every 100 ms it checks whether the child died or 60 seconds passed, so a broken
            // build fails fast with its stderr.
            while (!ready.Wait(100))
            {
                if (p.HasExited || clock.Elapsed.TotalSeconds > 60)
                {
                    if (!p.HasExited) p.Kill();
                    lock (errors) throw new InvalidOperationException("The SQL Server stand-in did not start: " + errors);
                }
            }
            return new SqlStandIn(port, folder, p);
        }

        // The repository root: the folder above the test assembly that holds Backend.sln.
        public static string RepositoryRoot()
        {
            string dir = Path.GetDirectoryName(typeof(SqlStandIn).Assembly.Location);
            while (dir != null && !File.Exists(Path.Combine(dir, "Backend.sln"))) dir = Path.GetDirectoryName(dir);
            if (dir == null) throw new FileNotFoundException("Backend.sln not found above the test assembly.");
            return dir;
        }

        // The seed of the account set DemoZT that scripts/start-site.sh starts with.
        public static string DemoSeed()
        {
            return File.ReadAllText(Path.Combine(RepositoryRoot(), "scripts", "seed", "DemoZT.sql"));
        }

        // stubs/sqlserver/bin/<configuration>/net48/SqlServerStandIn.exe under the repository root.
        static string Exe()
        {
            string dir = RepositoryRoot();
            // A Debug build wins over a Release one.
            foreach (string configuration in new[] { "Debug", "Release" })
            {
                string exe = Path.Combine(dir, "stubs", "sqlserver", "bin", configuration, "net48", "SqlServerStandIn.exe");
                if (File.Exists(exe)) return exe;
            }
            throw new FileNotFoundException("SqlServerStandIn.exe is not built (stubs/sqlserver).");
        }

        public string ConnectionString(string catalog)
        {
            // SqlClient takes the port after a comma, not a colon.
            return "server=127.0.0.1," + Port + ";uid=sa;pwd=sa;database=" + catalog;
        }

        public string ServerConnectionString
        {
            get { return "server=127.0.0.1," + Port + ";uid=sa;pwd=sa"; }
        }

        public void Exec(string catalog, string sql)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString(catalog)))
            using (SqlCommand cmd = new SqlCommand(sql, conn))
            {
                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }

        public void Dispose()
        {
            // Pooled connections are closed first, so none of them outlives the process.
            SqlConnection.ClearAllPools();
            // Kill throws InvalidOperationException when the process has already exited.
            try { if (!process.HasExited) process.Kill(); process.WaitForExit(5000); } catch (InvalidOperationException) { }
            process.Dispose();
            // A folder still in use is left behind rather than failing the test.
            try { Directory.Delete(DataFolder, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
        }
    }
}
