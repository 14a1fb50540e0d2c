/*
 * Server kinds; ServersProvider parses each Type attribute into one by name.
 */
namespace VaultExplorer.ServerConnection.Datalayer.Data;

public enum ServerType
{
    Cloud,
    OnPrem,
    CredentialsSSO
}
