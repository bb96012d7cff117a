using System;
using DorlaRen;
using DorlaRen.Stubs;

// Drives the component through its interop interface and prints each status change it reports.
class Program
{
    static void Main()
    {
        var component = new FortisslvpnComponent();
        fortisslvpn vpn = component;
        vpn.statuschange += () => Console.WriteLine("statuschange: " + component.status);
        foreach (var call in new Action[] { vpn.install, vpn.connect, vpn.getstatus, vpn.disconnect, vpn.logoff, vpn.uninstall })
        {
            Console.WriteLine(call.Method.Name + "()");
            call();
        }
    }
}
