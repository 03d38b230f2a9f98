// Stand-in for Microsoft SQL Server, used here because SQL Server can't be had.
// Usage: mono SqlServer.exe <port> <sqlite-db-file> <init-folder>
// Listens for TDS on 127.0.0.1:<port> and keeps the data in the SQLite file; a missing file is created
// from the *.sql files of <init-folder> (ordinal name order) and the files of <init-folder>/Templates/.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SqlServerStandIn
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.Error.WriteLine("usage: SqlServer.exe <port> <sqlite-db-file> <init-folder>");
                return 1;
            }
            SqlEngine.FunOpen(args[1], args[2]);
            TcpListener tmpListener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            tmpListener.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + args[0] + ", data in " + args[1]);
            while (true)
            {
                TcpClient tmpClient = tmpListener.AcceptTcpClient();
                tmpClient.NoDelay = true;
                Thread tmpThread = new Thread(new TdsSession(tmpClient).ProRun);
                tmpThread.IsBackground = true;
                tmpThread.Start();
            }
        }
    }
}
