/*
 * Binds one server entry to a login command. The Connect method picks the login call from the
 * server's type. The model's OnEnabledChanged event is forwarded as a change of the Enabled
 * property, so bindings follow the model without polling. The tooltip is supplied by the creator
 * rather than taken from the model.
 */
using System;
using System.Windows.Input;
using Altium.Controls.Wpf;
using VaultExplorer.ServerConnection.Datalayer.Abstractions;
using VaultExplorer.ServerConnection.Datalayer.Data;

namespace VaultExplorer.ServerConnection.Wpf.ViewModels;

public class ServerItemViewModel : NotifyPropertyChangedBase
{
    private readonly IServerConnectionManager connectionManager;
    private readonly ServerInfo model;

    public ServerItemViewModel(ServerInfo model, IServerConnectionManager connectionManager, string tooltip)
    {
        this.model = model;
        this.connectionManager = connectionManager;

        Tooltip = tooltip;
        ConnectToServerCommand = new SimpleCommand(Connect);
        // The model holds this handler, so it stays subscribed for as long as the model lives.
        model.OnEnabledChanged += (_, _) => RaisePropertyChanged(nameof(Enabled));
    }

    public ICommand ConnectToServerCommand { get; }
    public string Name => model.Name;
    public string Tooltip { get; }
    public ServerType Type => model.Type;
    public bool Enabled => model.Enabled;

    private void Connect()
    {
        // Cloud and OnPrem entries log in by the server's Id, and OnPrem also passes its Name.
        // CredentialsSSO opens the UI login. Any other type does nothing.
        switch (model.Type)
        {
            case ServerType.Cloud:
                connectionManager.LoginToWorkspace(model.Id);
                break;
            case ServerType.OnPrem:
                connectionManager.LoginOnPremServer(model.Id, model.Name);
                break;
            case ServerType.CredentialsSSO:
                CustomLogin();
                break;
            default:
                break;
        }
    }

    private void CustomLogin()
    {
        connectionManager.LoginWithUi();
    }
}
