/*
 * xUnit tests of the view model built by ServerLoginViewModelFactory. The constructor redirects
 * Console output into a StringWriter, so tests can check the lines Platform writes. It also resets
 * Servers.xml in the application base directory to an empty list, and tests rewrite that file to
 * control which servers later reads see.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using VaultExplorer.ServerConnection.Datalayer.Data;
using VaultExplorer.ServerConnection.Wpf.Data;
using VaultExplorer.ServerConnection.Wpf.ViewModels;
using Xunit;

namespace VaultExplorer.ServerConnection.Tests;

public class ServerLoginTests
{
    private readonly StringWriter output = new();

    public ServerLoginTests()
    {
        Console.SetOut(output);
        WriteServers();
    }

    /// <summary>
    /// With no arguments it writes an empty Servers root, giving no servers.
    /// </summary>
    private static void WriteServers(params string[] servers) =>
        File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Servers.xml"), $"<Servers>{string.Concat(servers)}</Servers>");

    private static string Server(string name, string type) =>
        $"<Server Name=\"{name}\" Url=\"https://{name}\" Id=\"{name}\" Type=\"{type}\" Enabled=\"true\" />";

    [Fact]
    public void StateFollowsSignInServersAndConnection()
    {
        var viewModel = ServerLoginViewModelFactory.Create();
        // State is expected to go from NotLoggedIn to NoWorkspace after sign-in, and then to
        // NoConnectionToWorkspace once the file lists a server. That last step needs no Refresh
        // call. The state becomes Connected after connecting.
        Assert.Equal(ConnectionState.NotLoggedIn, viewModel.State);
        viewModel.SignInCommand.Execute(null);
        Assert.Equal(ConnectionState.NoWorkspace, viewModel.State);
        WriteServers(Server("a", "Cloud"));
        Assert.Equal(ConnectionState.NoConnectionToWorkspace, viewModel.State);
        viewModel.FirstServer.ConnectToServerCommand.Execute(null);
        Assert.Equal(ConnectionState.Connected, viewModel.State);
    }

    [Fact]
    public void SignInCommandSignsInToAltium365()
    {
        ServerLoginViewModelFactory.Create().SignInCommand.Execute(null);
        // Platform.SignIn writes "Signed in to" plus the name it gets, so this checks the name
        // passed by the sign-in command.
        Assert.Equal("Signed in to Altium 365", output.ToString().Trim());
    }

    [Fact]
    public void PageCommandsOpenAltium365Pages()
    {
        var viewModel = ServerLoginViewModelFactory.Create();
        var created = false;
        viewModel.WorkspaceCreated += (_, _) => created = true;
        viewModel.SignUpCommand.Execute(null);
        viewModel.CreateWorkspaceCommand.Execute(null);
        viewModel.LearnMoreCommand.Execute("pricing");
        // At least one of the three commands must have raised WorkspaceCreated.
        Assert.True(created);
        // Each command must write exactly one Opened line. Lines are trimmed to drop the carriage
        // return that a Windows newline leaves after Split('\n').
        Assert.Equal(new[] { "Opened https://365.altium.com/signup", "Opened https://365.altium.com/workspaces/new", "Opened https://365.altium.com/learn-more/pricing" },
            output.ToString().Trim().Split('\n').Select(l => l.Trim()));
    }

    [Fact]
    public void ServersShowTheListedServers()
    {
        WriteServers(Server("prem", "OnPrem"), Server("cloud", "Cloud"));
        var viewModel = ServerLoginViewModelFactory.Create();
        // The OnPrem server's tooltip is its URL and the Cloud server's is its name. Order follows
        // the file, and with two servers IsOneServerAvailable is false.
        Assert.Equal(new[] { "https://prem", "cloud" }, viewModel.Servers.Select(s => s.Tooltip));
        Assert.Equal("prem", viewModel.FirstServer.Name);
        Assert.False(viewModel.IsOneServerAvailable);
    }

    [Fact]
    public void ConnectToServerCommandLogsInByServerType()
    {
        WriteServers(Server("cloud", "Cloud"), Server("prem", "OnPrem"), Server("custom", "CredentialsSSO"));
        // Builds a fresh view model per call. Output accumulates in the shared StringWriter, so
        // the Contains checks also see earlier calls.
        ConnectionState Connect(int index, bool signIn)
        {
            var viewModel = ServerLoginViewModelFactory.Create();
            if (signIn)
            {
                viewModel.SignInCommand.Execute(null);
            }
            viewModel.Servers[index].ConnectToServerCommand.Execute(null);
            return viewModel.State;
        }
        Assert.Equal(ConnectionState.Connected, Connect(0, true));
        Assert.Equal(ConnectionState.Connected, Connect(1, true));
        Assert.Contains("Signed in to prem", output.ToString());
        // Without a prior sign-in, the CredentialsSSO server is expected to sign in with the
        // custom-credentials name yet remain unconnected.
        Assert.Equal(ConnectionState.NoConnectionToWorkspace, Connect(2, false));
        Assert.Contains("Signed in to custom credentials", output.ToString());
    }

    [Fact]
    public void ConnectingToAServerNoLongerListedConnectsNothing()
    {
        WriteServers(Server("cloud", "Cloud"));
        var viewModel = ServerLoginViewModelFactory.Create();
        viewModel.SignInCommand.Execute(null);
        var server = viewModel.FirstServer;
        // The item was built from the old file, so looking up its id in the new one finds nothing.
        WriteServers(Server("other", "Cloud"));
        server.ConnectToServerCommand.Execute(null);
        Assert.Equal(ConnectionState.NoConnectionToWorkspace, viewModel.State);
    }

    [Fact]
    public void RefreshReadsServersAgainAndRaisesPropertyChanged()
    {
        var viewModel = ServerLoginViewModelFactory.Create();
        Assert.Empty(viewModel.Servers);
        WriteServers(Server("cloud", "Cloud"));
        var raised = new List<string>();
        viewModel.PropertyChanged += (_, e) => raised.Add(e.PropertyName);
        viewModel.Refresh();
        // Refresh must raise these four notifications first and in this order; Take(4) ignores any
        // later ones.
        Assert.Equal(new[] { "State", "Servers", "IsOneServerAvailable", "FirstServer" }, raised.Take(4));
        Assert.True(viewModel.IsOneServerAvailable);
    }

    [Fact]
    public void EnabledFollowsTheServerInfo()
    {
        var server = new ServerInfo("a", null, "a", ServerType.Cloud, true);
        var viewModel = new ServerItemViewModel(server, null, "a");
        var raised = new List<string>();
        viewModel.PropertyChanged += (_, e) => raised.Add(e.PropertyName);
        // The item must raise exactly one Enabled notification and report the new value.
        server.Enabled = false;
        Assert.Equal(new[] { "Enabled" }, raised);
        Assert.False(viewModel.Enabled);
    }
}
