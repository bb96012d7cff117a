/*
 * Tests a cookie-keeping web client against a local HTTP listener, and checks that an owner-drawn
 * list paints its ball image only for connected rows. TwoRequests finds a free port, then serves
 * two requests on a background task while the client makes them on the calling thread. It returns
 * the Cookie header the second request carried.
 */
using System;
using System.Drawing;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Windows.Forms;
using RadiusDemo;
using Xunit;

namespace Security.Tests
{
    public class RadiusDemoTests
    {
        /// <summary>
        /// Serves two requests on 127.0.0.1: the first response sets the cookies, the second echoes the
        /// Cookie header it received.
        /// </summary>
        private static string TwoRequests(CookieWebClient client, out Uri site)
        {
            // Binding port 0 lets the OS choose a free port; the probe is stopped right away so
            // HttpListener can claim that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            site = new Uri("http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/");
            probe.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add(site.ToString());
            listener.Start();
            try
            {
                // GetContext blocks, so the server runs on its own task while this thread issues
                // the two downloads.
                var server = Task.Run(() =>
                {
                    var first = listener.GetContext();
                    first.Response.Headers.Add("Set-Cookie", "session=abc; path=/");
                    // The expiry is one day ahead in RFC 1123 ("R") format, so this cookie is
                    // persistent and not already expired.
                    first.Response.Headers.Add("Set-Cookie", "user=bob; expires=" + DateTime.UtcNow.AddDays(1).ToString("R") + "; path=/");
                    first.Response.Close();
                    var second = listener.GetContext();
                    var received = second.Request.Headers["Cookie"];
                    second.Response.Close();
                    return received;
                });
                client.DownloadString(site);
                client.DownloadString(new Uri(site, "page"));
                // Result waits for the server task and rethrows any server failure wrapped in an
                // AggregateException.
                return server.Result;
            }
            finally
            {
                // The listener is stopped even if a download throws, which frees the port.
                listener.Stop();
            }
        }

        [Fact]
        public void CookieWebClient_SendsBackTheCookiesItWasGiven()
        {
            var client = new CookieWebClient();
            Uri site;
            var received = TwoRequests(client, out site);
            Assert.Contains("session=abc", received);
            Assert.Contains("user=bob", received);
            // Both cookies carry path=/, so they also apply to a different path on the same host.
            Assert.Equal("bob", client.getCookie(new Uri(site, "other/path"), "user"));
            Assert.Null(client.getCookie(site, "missing"));
        }

        /// <summary>
        /// The subclass exposes the protected OnDrawItem, so a row can be painted into a bitmap
        /// without showing the control.
        /// </summary>
        private class DrawnList : IconListBox
        {
            public Bitmap DrawRow(int index)
            {
                var row = new Bitmap(200, ItemHeight);
                using (var g = Graphics.FromImage(row))
                {
                    OnDrawItem(new DrawItemEventArgs(g, Font, new Rectangle(0, 0, 200, ItemHeight), index, DrawItemState.None, Color.Black, Color.White));
                }
                return row;
            }
        }

        [Fact]
        public void IconListBox_DrawsTheBallOnlyBeforeConnectedRows()
        {
            // The test assumes that the painted ball's pixel at (1,1) of a row matches the image's
            // corner pixel.
            var ball = RadiusDemo.Properties.Resources.greenball.GetPixel(0, 0);
            using (var list = new DrawnList())
            {
                list.Items.Add(new RConnection { name = "up", state = RConnection.CONNECTED });
                list.Items.Add(new RConnection { name = "down" });
                Assert.Equal(ball, list.DrawRow(0).GetPixel(1, 1));
                // The second item keeps its default state, so no ball is drawn and the pixel
                // differs.
                Assert.NotEqual(ball, list.DrawRow(1).GetPixel(1, 1));
            }
        }
    }
}
