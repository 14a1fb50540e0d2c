// Plain stand-in for the Altium 365 sign-in service and the web pages that a browser shows, which are not rebuilt here.
using System;

namespace Altium365;

public static class Platform
{
    public static bool SignIn(string server)
    {
        Console.WriteLine($"Signed in to {server}");
        return true;
    }

    public static void OpenPage(string url) => Console.WriteLine($"Opened {url}");
}
