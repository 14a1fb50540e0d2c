/*
 * Builds a login view model whose connection manager and view model share a single ServersProvider
 * instance.
 */
using VaultExplorer.ServerConnection.Datalayer.Providers;
using VaultExplorer.ServerConnection.Datalayer.Services;

namespace VaultExplorer.ServerConnection.Wpf.ViewModels;

public static class ServerLoginViewModelFactory
{
    public static ServerLoginViewModel Create()
    {
        var serversProvider = new ServersProvider();
        return new ServerLoginViewModel(new ServerConnectionManager(serversProvider), serversProvider);
    }
}
