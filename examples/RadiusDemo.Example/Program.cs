/*
 * Finds a free loopback port by starting a TcpListener on port 0, reading its endpoint and
 * stopping it, then serves exactly two requests on a background thread. One CookieWebClient
 * fetches both pages, so the second reply shows the cookies it kept from the first. The form then
 * runs until it is closed.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using RadiusDemo;

// A CookieWebClient against a small HttpListener on 127.0.0.1 whose first response sets two cookies,
// one with an expires date; then a window with an IconListBox of a few connections.
class Program
{
    [STAThread]
    static void Main()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var site = new Uri("http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/");
        probe.Stop();
        var listener = new HttpListener();
        listener.Prefixes.Add(site.ToString());
        listener.Start();
        new Thread(() =>
        {
            for (int i = 1; i <= 2; ++i)
            {
                var context = listener.GetContext();
                // Only the first response sets cookies, so the Cookie header of request 2 shows
                // only what the client stored.
                if (i == 1)
                {
                    context.Response.Headers.Add("Set-Cookie", "session=abc123; path=/");
                    // The "R" format gives an RFC 1123 date, the form an expires attribute takes.
                    context.Response.Headers.Add("Set-Cookie", "user=demo; expires=" + DateTime.UtcNow.AddDays(1).ToString("R") + "; path=/");
                }
                var body = System.Text.Encoding.UTF8.GetBytes("request " + i + " came with cookies: " + context.Request.Headers["Cookie"]);
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }).Start();

        var client = new CookieWebClient();
        Console.WriteLine(client.DownloadString(site));
        // Resolves to /second under the same host; both cookies have path=/, so they still apply.
        Console.WriteLine(client.DownloadString(new Uri(site, "second")));
        Console.WriteLine("getCookie(user) = " + client.getCookie(site, "user"));
        listener.Stop();

        var list = new IconListBox { Dock = DockStyle.Fill };
        list.Items.Add(new RConnection { name = "Office RADIUS", state = RConnection.CONNECTED });
        // state is left at its default of 0, so only the other two rows count as CONNECTED.
        list.Items.Add(new RConnection { name = "Lab RADIUS" });
        list.Items.Add(new RConnection { name = "Backup RADIUS", state = RConnection.CONNECTED });
        var form = new Form { Text = "RadiusDemo" };
        form.Controls.Add(list);
        Application.Run(form);
    }
}
