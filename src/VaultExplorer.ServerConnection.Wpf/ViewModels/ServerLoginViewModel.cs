/*
 * Backs the server login view. State is derived from the connection manager in a fixed order:
 * login, then workspace, then connection. The server list and the commands are built lazily on
 * first access and then cached. Refresh rebuilds the list and raises change notifications. It then
 * polls on a background task for up to about ten seconds until the workspace reports loaded, and
 * raises State again when it does.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Altium.Controls.Wpf;
using VaultExplorer.ServerConnection.Datalayer.Abstractions;
using VaultExplorer.ServerConnection.Wpf.Data;

namespace VaultExplorer.ServerConnection.Wpf.ViewModels;

public class ServerLoginViewModel : NotifyPropertyChangedBase
{
    private readonly IServerConnectionManager connectionManager;
    private readonly IServersProvider serversProvider;
    private List<ServerItemViewModel> servers;
    private ICommand signInCommand;
    private ICommand signUpCommand;
    private ICommand createWorkspaceCommand;

    internal ServerLoginViewModel(IServerConnectionManager connectionManager,
        IServersProvider serversProvider)
    {
        this.connectionManager = connectionManager;
        this.serversProvider = serversProvider;
        LearnMoreCommand = new RelayCommand<object>(LearnMore);
    }

    /// <summary>
    /// Each command is created on first read and reused afterwards.
    /// </summary>
    public ICommand SignInCommand => signInCommand ?? (signInCommand = new SimpleCommand(OnSignIn));
    public ICommand SignUpCommand => signUpCommand ?? (signUpCommand = new SimpleCommand(OnSignUp));
    public ICommand CreateWorkspaceCommand => createWorkspaceCommand ?? (createWorkspaceCommand = new SimpleCommand(CreateWorkspace));
    public ICommand LearnMoreCommand { get; }
    
    /// <summary>
    /// Built once on first read. Later reads see the same list until Refresh replaces it.
    /// </summary>
    public List<ServerItemViewModel> Servers => servers ?? (servers = GetServerViewModels());
    public bool IsOneServerAvailable => Servers.Count == 1;
    
    public ServerItemViewModel FirstServer => Servers.FirstOrDefault();

    public ConnectionState State
    {
        get
        {
            // Example: the user is logged in and a workspace is available, but there is no
            // connection. This gives NoConnectionToWorkspace.
            if (!connectionManager.IsLoggedIn)
            {
                return ConnectionState.NotLoggedIn;
            }

            if (HasWorkspace)
            {
                return connectionManager.IsConnected ? ConnectionState.Connected : ConnectionState.NoConnectionToWorkspace;
            }

            return ConnectionState.NoWorkspace;
        }
    }
    
    public event EventHandler WorkspaceCreated;

    private List<ServerItemViewModel> GetServerViewModels()
    {
        return ServerItemViewModelFactory.Create(
            serversProvider.GetAvailableServers(),
            connectionManager);
    }
    
    private bool HasWorkspace => connectionManager.IsAvailableWorkspace();

    private void LearnMore(object path)
    {
        connectionManager.OpenA365LearnMorePage(path?.ToString());
    }

    private void OnSignIn()
    {
        connectionManager.SignIn();
    }

    private void OnSignUp()
    {
        connectionManager.SignUp();
    }

    private void CreateWorkspace()
    {
        connectionManager.AddNewWorkspace();
        // The event is raised once AddNewWorkspace returns, whatever that call did.
        WorkspaceCreated?.Invoke(this, new EventArgs());
    }

    public void Refresh()
    {
        // The list is rebuilt before notifying, so the bindings that re-read Servers,
        // IsOneServerAvailable and FirstServer get the new list.
        servers = GetServerViewModels();
        RaisePropertyChanged(nameof(State));
        RaisePropertyChanged(nameof(Servers));
        RaisePropertyChanged(nameof(IsOneServerAvailable));
        RaisePropertyChanged(nameof(FirstServer));
        
        //Sometimes space doesn't load on first try, added trying to load for several seconds
        const int timeOut = 10;
        Task.Run(() =>
        {
            var stopwatch = new Stopwatch();
            stopwatch.Start();
            var spaceLoaded = false;

            while (true)
            {
                // The check runs on the UI thread at ApplicationIdle priority. The background loop
                // only sees the result after that queued call has run.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    spaceLoaded = connectionManager.IsWorkspaceLoaded;
                    if (spaceLoaded)
                    {   
                        RaisePropertyChanged(nameof(State));
                    }
                }), DispatcherPriority.ApplicationIdle);
                
                // The non-short-circuit | evaluates both conditions. With 100 ms sleeps and a 10
                // second limit, this gives roughly 100 iterations at most.
                if (stopwatch.Elapsed.TotalSeconds > timeOut | spaceLoaded)
                {
                    break;
                }
                
                Thread.Sleep(100);
            }
        });
        
    }
}
