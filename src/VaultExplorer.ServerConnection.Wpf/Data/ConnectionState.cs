/*
 * Connection stages, as ServerLoginViewModel.State picks them in order.
 */
namespace VaultExplorer.ServerConnection.Wpf.Data;

public enum ConnectionState
{
	NotLoggedIn = 0,
	NoWorkspace,
	NoConnectionToWorkspace,
    Connected
}
