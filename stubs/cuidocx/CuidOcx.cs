// Stand-in for the Windows COM/OCX component CuidOcx.CuidOcx (class CuidOcx, method GetCuid), which the
// data layer (FZNetII66.WeChatVip.cs), the business layer (BillPosting.cs) and the web service call for a new
// voucher id ("perusalcheck"/"newvchcode"). It computes the id from this machine: the machine id
// (/etc/machine-id, else the machine name), the time and a counter, hashed into a 19-digit number
// that fits a SQL Server bigint (the callers cut the id to 19 characters).
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace CuidOcx
{
    public class CuidOcx
    {
        static long counter;

        public string GetCuid()
        {
            string machine = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
            string seed = machine + "|" + DateTime.Now.Ticks + "|" + Interlocked.Increment(ref counter);
            byte[] hash;
            using (var md5 = MD5.Create())
                hash = md5.ComputeHash(Encoding.UTF8.GetBytes(seed));
            ulong number = BitConverter.ToUInt64(hash, 0) % 8000000000000000000UL + 1000000000000000000UL;
            return number.ToString();
        }
    }
}
