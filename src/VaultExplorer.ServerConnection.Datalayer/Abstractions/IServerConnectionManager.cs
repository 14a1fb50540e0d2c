/*
 * Contract for signing in, connecting to a server by id and opening Altium 365 pages, with flags
 * that report the login and connection state.
 */
namespace VaultExplorer.ServerConnection.Datalayer.Abstractions;

public interface IServerConnectionManager
{
    bool IsLoggedIn { get; }
    bool IsConnected { get; }
    bool IsWorkspaceLoaded { get; }
    bool IsAvailableWorkspace();
    void SignIn();
    void SignUp();
    void AddNewWorkspace();
    void OpenA365LearnMorePage(string path);
    void LoginToWorkspace(string id);
    void LoginOnPremServer(string id, string name);
    void LoginWithUi();
}
