/*
 * Holds one server's name, URL, id and type as read-only values, plus an Enabled flag. Assigning
 * Enabled raises OnEnabledChanged every time, even when the value is unchanged, while the
 * constructor sets the flag without raising it.
 */
using System;

namespace VaultExplorer.ServerConnection.Datalayer.Data;

public class ServerInfo
{
    private bool enabled;

    public ServerInfo(string name, string url, string id, ServerType type, bool enabled)
    {
        Name = name;
        Url = url;
        Id = id;
        Type = type;
        this.enabled = enabled;
    }

    public event EventHandler OnEnabledChanged;

    public string Name { get; }
    public string Url { get; }
    public string Id { get; }
    public ServerType Type { get; }

    public bool Enabled
    {
        get => enabled;
        set
        {
            enabled = value;
            OnEnabledChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
