/*
 * Reads commands from the console and drives a view model built by ServerLoginViewModelFactory.
 * After each recognised command it prints the connection state and a numbered server list.
 */
using System;
using VaultExplorer.ServerConnection.Wpf.ViewModels;

var viewModel = ServerLoginViewModelFactory.Create();
// A raised WorkspaceCreated makes the view model read the servers again.
viewModel.WorkspaceCreated += (_, _) => viewModel.Refresh();
Print();
string line;
// Stops at end of input, when ReadLine returns null, or at the word quit.
while ((line = Console.ReadLine()) != null && line != "quit")
{
    var words = line.Split(' ');
    switch (words[0])
    {
        case "signin": viewModel.SignInCommand.Execute(null); break;
        case "signup": viewModel.SignUpCommand.Execute(null); break;
        case "create": viewModel.CreateWorkspaceCommand.Execute(null); break;
        case "learn": viewModel.LearnMoreCommand.Execute(words.Length > 1 ? words[1] : null); break;
        // N is one-based. A missing, non-numeric or out-of-range N, e.g. connect 3 with two
        // servers, falls through to the default usage line.
        case "connect" when words.Length > 1 && int.TryParse(words[1], out var n) && n > 0 && n <= viewModel.Servers.Count:
            viewModel.Servers[n - 1].ConnectToServerCommand.Execute(null); break;
        case "refresh": viewModel.Refresh(); break;
        // continue skips the Print below, so an unrecognised command shows only the usage line.
        default: Console.WriteLine("signin, signup, create, learn [path], connect N, refresh, quit"); continue;
    }
    Print();
}

void Print()
{
    Console.WriteLine(viewModel.State);
    for (var i = 0; i < viewModel.Servers.Count; i++)
    {
        var server = viewModel.Servers[i];
        Console.WriteLine($"{i + 1}. {server.Name} {server.Type} {(server.Enabled ? "enabled" : "disabled")} {server.Tooltip}");
    }
}
