/*
 * Reads Servers.xml from the application base directory on every call. It turns each Server
 * element directly under the root into a ServerInfo, in file order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using VaultExplorer.ServerConnection.Datalayer.Abstractions;
using VaultExplorer.ServerConnection.Datalayer.Data;

namespace VaultExplorer.ServerConnection.Datalayer.Providers;

public class ServersProvider : IServersProvider
{
    /// <summary>
    /// A missing Name, Url or Id becomes null. A missing Enabled, or a Type that names no
    /// ServerType member, throws.
    /// </summary>
    public List<ServerInfo> GetAvailableServers() =>
        XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Servers.xml")).Root.Elements("Server")
            .Select(s => new ServerInfo((string)s.Attribute("Name"), (string)s.Attribute("Url"), (string)s.Attribute("Id"),
                (ServerType)Enum.Parse(typeof(ServerType), (string)s.Attribute("Type")), (bool)s.Attribute("Enabled")))
            .ToList();
}
