/*
 * Runs the FTP client against a local pyftpdlib server started by FtpServer: a connect, a date
 * query and a download for a file that exists and for one that does not, then a wrong password and
 * a port with no server. Every request only queues work and takes a callback, so the test sees
 * answers by running engine frames through Host.RunUntil.
 */
using System;
using System.IO;
using System.Threading;
using RALLARIO;
using Utils.Net;
using Xunit;

namespace Tests
{
    /// <summary>
    /// FTPClient's requests, run on ThreadManager's workers against pyftpdlib.
    /// </summary>
    public class NetTests
    {
        /// <summary>
        /// Connect, LastModified and Download answer on the main thread (ThreadManager.Update); a
        /// missing file has no date and downloads nothing; a refused login or an unreachable server
        /// is not connected, and the latter gives no date.
        /// </summary>
        [Fact]
        public void RequestsAnswerOnMainThread()
        {
            // Disposing the server kills the python process even when an assertion fails.
            using (var server = new FtpServer())
            {
                string device = Host.NewDevice();
                var when = new DateTime(2020, 1, 2, 3, 4, 5, DateTimeKind.Utc);
                File.SetLastWriteTimeUtc(Path.Combine(server.Folder, "Trivia.xml"), when);
                // onMain counts callbacks that ran on the test's own thread; four callbacks call
                // answered, so 4 at the check below means every one of them ran here.
                int main = Thread.CurrentThread.ManagedThreadId, onMain = 0;
                // Null means no answer yet, which lets RunUntil tell a pending request from a
                // false answer.
                bool? connected = null, done = null, missing = null;
                DateTime? modified = null, none = null;
                Action answered = () => onMain += Thread.CurrentThread.ManagedThreadId == main ? 1 : 0;
                var ftp = FTPClient.instance;
                ftp.Connect(Globals.Server, Globals.User, Globals.Password, c => { connected = c; answered(); });
                Assert.True(Host.RunUntil(() => connected != null));
                Assert.True(connected);
                ftp.LastModified("Trivia.xml", d => { modified = d; answered(); });
                ftp.Download("Trivia.xml", Path.Combine(device, "Trivia.xml"), ok => { done = ok; answered(); });
                // This callback does not call answered, which is why the expected count is 4 and
                // not 5.
                ftp.LastModified("Missing.xml", d => none = d);
                ftp.Download("Missing.xml", Path.Combine(device, "Missing.xml"), ok => { missing = ok; answered(); });
                Assert.True(Host.RunUntil(() => modified != null && done != null && none != null && missing != null));
                // ToUniversalTime lets the answer compare with the UTC date set on the server
                // copy, whatever kind the client returns.
                Assert.Equal(when, modified.Value.ToUniversalTime());
                Assert.True(done);
                Assert.Equal(4, onMain);
                Assert.Equal(File.ReadAllBytes(Path.Combine(server.Folder, "Trivia.xml")), File.ReadAllBytes(Path.Combine(device, "Trivia.xml")));
                Assert.Equal(DateTime.MinValue, none);
                Assert.False(missing);
                Assert.False(File.Exists(Path.Combine(device, "Missing.xml")));
                // Reset to null so the wait below sees the new answer rather than the earlier
                // true.
                connected = null;
                ftp.Connect(Globals.Server, Globals.User, "wrong", c => connected = c);
                Assert.True(Host.RunUntil(() => connected != null));
                Assert.False(connected);

                connected = null;
                modified = null;
                // FreePort closes its listener before returning, so nothing accepts on this port;
                // LastModified is queued without waiting for the connect.
                ftp.Connect("ftp://127.0.0.1:" + Host.FreePort(), Globals.User, Globals.Password, c => connected = c);
                ftp.LastModified("Trivia.xml", d => modified = d);
                Assert.True(Host.RunUntil(() => connected != null && modified != null));
                Assert.False(connected);
                Assert.Equal(DateTime.MinValue, modified);
            }
        }
    }
}
