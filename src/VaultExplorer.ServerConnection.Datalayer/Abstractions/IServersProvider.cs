/*
 * Contract for listing the servers a user can connect to.
 */
using System.Collections.Generic;
using VaultExplorer.ServerConnection.Datalayer.Data;

namespace VaultExplorer.ServerConnection.Datalayer.Abstractions;

public interface IServersProvider
{
    List<ServerInfo> GetAvailableServers();
}
