/*
 * Turns server records into list items, plus a synthetic entry for custom credentials.
 */
using System.Collections.Generic;
using VaultExplorer.ServerConnection.Datalayer.Abstractions;
using VaultExplorer.ServerConnection.Datalayer.Data;

namespace VaultExplorer.ServerConnection.Wpf.ViewModels;

internal class ServerItemViewModelFactory
{
    public static List<ServerItemViewModel> Create(
        List<ServerInfo> servers,
        IServerConnectionManager connectionManager)
    {
        var result = new List<ServerItemViewModel>();
        
        // One view model per server, in input order. An empty list gives an empty result.
        foreach (var server in servers)
        {
            // OnPrem entries show their Url, and every other type shows its Name.
            var tooltip = server.Type == ServerType.OnPrem ? server.Url : server.Name;
            
            result.Add(new ServerItemViewModel(server, connectionManager, tooltip));
        }
        
        return result;
    }

    public static ServerItemViewModel CreateCustom(IServerConnectionManager connectionManager)
    {
        var name = "Custom...";
        string url = null;
        var tooltip = "Connect by custom credentials";
        // The CredentialsSSO type makes this entry's command go to LoginWithUi, so no real server
        // record is needed.
        var serverInfo = new ServerInfo(name, url, null, ServerType.CredentialsSSO, true);

        return new ServerItemViewModel(serverInfo, connectionManager, tooltip);
    }
}
