/*
 * Runs each test against a real FTP server: the constructor starts pyftpdlib on a free loopback
 * port over its own temporary folder, points the program's UpdateData at it by reflection, and
 * waits until the port accepts connections, and Dispose stops the process. Tests call the
 * program's backup, restore, order import and self-update paths, then check the outcome by looking
 * straight into the server folder with Van. The server address is a static field and xunit creates
 * a new class instance for each test, so each test sets it to its own server before it runs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using adatbazis;
using Xunit;

namespace adatbazis.Tests
{
    /// <summary>
    /// A központi szerver feladatai egy saját FTP-szerverrel (pyftpdlib, szabad helyi port).
    /// </summary>
    public class SzerverTests : IDisposable
    {
        /// <summary>
        /// A new folder per instance serves as the FTP root, with rendelesek created in it for
        /// incoming orders.
        /// </summary>
        string szerver = Path.Combine(Path.GetTempPath(), "ftp-" + Guid.NewGuid().ToString("N"));
        Process ftp;
        string cim;

        public SzerverTests()
        {
            Directory.CreateDirectory(Path.Combine(szerver, "rendelesek"));
            int port = SzabadPort();
            cim = "ftp://127.0.0.1:" + port + "/";
            Beallit(cim);
            // -i binds to loopback only, -w allows writes so uploads and deletions work, and -d
            // serves the temporary folder.
            ProcessStartInfo psi = new ProcessStartInfo("/usr/bin/python3", "-m pyftpdlib -i 127.0.0.1 -w -p " + port + " -d " + szerver);
            psi.UseShellExecute = false;
            psi.RedirectStandardError = true;
            ftp = Process.Start(psi);
            // Standard error is read asynchronously, so the server's log output cannot fill the
            // pipe and stall the server.
            ftp.BeginErrorReadLine();
            // Up to 100 attempts 100 ms apart, about ten seconds; if the port never opens, the
            // constructor still returns without an error.
            for (int i = 0; i < 100; i++)
                try { new TcpClient("127.0.0.1", port).Close(); break; }
                catch (SocketException) { Thread.Sleep(100); }
        }

        public void Dispose()
        {
            // Kill is skipped when a test has already stopped the server, as the
            // unreachable-server test does.
            if (!ftp.HasExited) ftp.Kill();
            ftp.WaitForExit();
        }

        /// <summary>
        /// A szerver címe (a program a KozpontiSzerver beállításból veszi; a Mono AppSettings-e
        /// futás közben nem írható).
        /// </summary>
        static void Beallit(string cim)
        {
            // Writes a private static field, so the address holds for the whole process until the
            // next call; the tests run one after another.
            typeof(UpdateData).GetField("szerver", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, cim);
        }

        static int SzabadPort()
        {
            // Port 0 lets the operating system pick a free port, which is read back and released
            // for pyftpdlib.
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        bool Van(string nev)
        {
            return File.Exists(Path.Combine(szerver, nev));
        }

        [Fact]
        public void Mentes_feltolt_legfeljebb_otpercenkent_bezaraskor_mindig()
        {
            OleDbAdatbazis db = Seged.UjDb();
            // Without test.txt the database is allowed to upload.
            File.Delete("test.txt");
            // Writes cucc.db on a background thread without uploading, and Var waits for that
            // thread before the check.
            db.UpdateAllWT_WoUpload();
            Seged.Var(db);
            Assert.False(Van("cucc.zip"));
            // DoUpdate uploads cucc.zip the first time, but a second call within five minutes does
            // not.
            db.DoUpdate();
            Assert.True(Van("cucc.zip"));
            File.Delete(Path.Combine(szerver, "cucc.zip"));
            db.DoUpdate();
            Assert.False(Van("cucc.zip"));      // öt percen belül
            // A forced save uploads in spite of the five-minute limit, once.
            db.UpdateAllWT_WForcedUpload();
            Seged.Var(db);
            Assert.True(Van("cucc.zip"));
            File.Delete(Path.Combine(szerver, "cucc.zip"));
            db.DoUpdate();
            Assert.False(Van("cucc.zip"));      // a kényszer csak egyszer szól
            // With test.txt back, even a forced save does not upload.
            File.WriteAllText("test.txt", "");
            db.UpdateAllWT_WForcedUpload();
            Seged.Var(db);
            Assert.False(Van("cucc.zip"));
        }

        [Fact]
        public void GetReal_a_szerver_menteset_tolti_be()
        {
            OleDbAdatbazis regi = Seged.UjDb();
            File.Delete("test.txt");
            // The value exists only in the old database, so finding it later proves it came from
            // the server's copy.
            new Config().Set(regi, "Proba", "", "szerveren");
            regi.DoUpdate();
            // A second fresh folder, whose db has no such value.
            OleDbAdatbazis db = Seged.UjDb();
            new UpdateData(db).GetReal();
            Assert.Equal("szerveren", new Config().Get(db, "Proba", ""));
            // Opening cucc.db from the new working folder shows that GetReal also rewrote the
            // file, not only the data in memory.
            Assert.Equal("szerveren", new Config().Get(new OleDbAdatbazis("cucc.db"), "Proba", ""));
        }

        [Fact]
        public void Rendeles_egyszer_kerul_be_keszlet_nem_valtozik()
        {
            OleDbAdatbazis db = Seged.UjDb();
            // One well-formed order for 62888 with three of package 1, and one file that is not an
            // order.
            File.WriteAllText(Path.Combine(szerver, "rendelesek", "r1.xml"), "<rendeles><mozgasok><raktarbol>62888</raktarbol>" +
                "<datum>2026-12-01T09:30:00</datum><comment>Karácsonyra</comment></mozgasok>" +
                "<tetelek><csomagkod>1</csomagkod><darab>3</darab></tetelek></rendeles>");
            File.WriteAllText(Path.Combine(szerver, "rendelesek", "hibas.xml"), "nem rendelés");
            // Run twice: the order must come in only once, its file must be removed from the
            // server, and the bad file must stay.
            new UpdateData(db).DoItAsServer();
            new UpdateData(db).DoItAsServer();
            Seged.Var(db);
            List<Mozgas> r = new Listak().LoadRendelesek(db, "62888");
            Assert.Single(r);
            Assert.Equal("Karácsonyra", r[0].comment);
            Assert.Equal(3, r[0].kosar.kosar[0].mennyiseg);
            Assert.False(Van("rendelesek/r1.xml"));
            Assert.True(Van("rendelesek/hibas.xml"));
            // Importing an order leaves 62888's stock at zero for every package.
            Assert.All(new Kosar().KeszletCs(db, "62888", new DateTime(2000, 1, 1), DateTime.Now, false), c => Assert.Equal(0, c.mennyiseg));
        }

        [Fact]
        public void Update_regebbi_valtozatnal_nem_tesz_semmit()
        {
            // A server version older than the running program.
            File.WriteAllText(Path.Combine(szerver, "version.txt"), "1.0.0.0\n");
            File.WriteAllText(Path.Combine(szerver, "adatbazis.exe"), "uj");
            new Update();
            // No .old backup next to the test assembly means nothing was replaced.
            Assert.False(File.Exists(typeof(Update).Assembly.Location + ".old"));
        }

        [Fact]
        public void Update_ujabb_valtozatot_letolti_es_feltoltes_nelkul_kilep()
        {
            File.WriteAllText(Path.Combine(szerver, "version.txt"), "99.0\n");
            File.WriteAllText(Path.Combine(szerver, "adatbazis.exe"), "uj valtozat");
            string mappa = Seged.UjMappa();
            File.Delete(Path.Combine(mappa, "test.txt"));
            string exe = Path.Combine(mappa, "adatbazis.exe");
            // The program runs as a copy in its own folder, so replacing it leaves the test
            // assembly untouched.
            File.Copy(typeof(Update).Assembly.Location, exe);
            // The child process reads the server address from its config file, since the static
            // field set by Beallit does not reach it.
            File.WriteAllText(exe + ".config", "<configuration><appSettings><add key=\"KozpontiSzerver\" value=\"" + cim + "\" /></appSettings></configuration>");
            ProcessStartInfo psi = new ProcessStartInfo("mono", "adatbazis.exe");
            psi.WorkingDirectory = mappa;
            psi.UseShellExecute = false;
            Process program = Process.Start(psi);
            // Waits 30 seconds at most, as the program has to exit on its own after downloading.
            if (!program.WaitForExit(30000)) program.Kill();
            // The file now holds the server's content and the previous program is kept as .old; no
            // backup was uploaded even though test.txt was deleted.
            Assert.Equal("uj valtozat", File.ReadAllText(exe));
            Assert.True(File.Exists(exe + ".old"));
            Assert.False(Van("cucc.zip"));
        }

        [Fact]
        public void Elerhetetlen_vagy_nema_szervernel_megy_tovabb()
        {
            OleDbAdatbazis db = Seged.UjDb();
            File.Delete("test.txt");
            // With the server gone, every call below must return without throwing.
            ftp.Kill();
            ftp.WaitForExit();
            Stopwatch sw = Stopwatch.StartNew();
            db.DoUpdate();
            new UpdateData(db).GetReal();
            new UpdateData(db).DoItAsServer();
            new Update();
            // This listener is started but never accepts or answers, so the FTP client has to give
            // up by itself.
            TcpListener nema = new TcpListener(IPAddress.Loopback, 0);
            nema.Start();
            Beallit("ftp://127.0.0.1:" + ((IPEndPoint)nema.LocalEndpoint).Port + "/");
            new UpdateData(db).DoItAsServer();
            nema.Stop();
            // All the calls together must finish within ten seconds, and the elapsed time is shown
            // on failure.
            Assert.True(sw.Elapsed < TimeSpan.FromSeconds(10), sw.Elapsed.ToString());
            // Neither server let any order come in.
            Assert.Empty(new Listak().LoadRendelesek(db, "62888"));
        }
    }
}
