/*
 * Tracks sign-in and the connected server, and delegates sign-in and page opening to Platform.
 * Sign-in methods only set IsLoggedIn. Connecting stores the server found by id in a freshly read
 * list, so IsConnected and IsWorkspaceLoaded always agree.
 */
using Altium365;
using VaultExplorer.ServerConnection.Datalayer.Abstractions;
using VaultExplorer.ServerConnection.Datalayer.Data;

namespace VaultExplorer.ServerConnection.Datalayer.Services;

public class ServerConnectionManager : IServerConnectionManager
{
    private const string A365 = "https://365.altium.com/";
    private readonly IServersProvider serversProvider;
    private ServerInfo connectedServer;

    public ServerConnectionManager(IServersProvider serversProvider)
    {
        this.serversProvider = serversProvider;
    }

    public bool IsLoggedIn { get; private set; }
    public bool IsConnected => connectedServer != null;
    public bool IsWorkspaceLoaded => IsConnected;

    public bool IsAvailableWorkspace() => serversProvider.GetAvailableServers().Count > 0;

    public void SignIn() => IsLoggedIn = Platform.SignIn("Altium 365");

    public void LoginWithUi() => IsLoggedIn = Platform.SignIn("custom credentials");

    /// <summary>
    /// Find gives null for an id not in the current file, which also drops any earlier connection.
    /// </summary>
    public void LoginToWorkspace(string id) => connectedServer = serversProvider.GetAvailableServers().Find(s => s.Id == id);

    /// <summary>
    /// Connects only if signing in to the named server succeeds. IsLoggedIn is left unchanged.
    /// </summary>
    public void LoginOnPremServer(string id, string name)
    {
        if (Platform.SignIn(name))
        {
            LoginToWorkspace(id);
        }
    }

    public void SignUp() => Platform.OpenPage(A365 + "signup");

    public void AddNewWorkspace() => Platform.OpenPage(A365 + "workspaces/new");

    public void OpenA365LearnMorePage(string path) => Platform.OpenPage(A365 + "learn-more/" + path);
}
