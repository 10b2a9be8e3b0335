using TNet;

/// <summary>
/// Implement this interface in your game server handler class.
/// </summary>

public interface IServerHandler
{
    /// <summary>
    /// Write-only, so the handler is given game data but this contract offers no way to read it
    /// back.
    /// </summary>
    object gameData { set; }
    void HandlePacket(TcpPlayer player, Buffer buffer, System.IO.BinaryReader reader, Packet request, bool reliable);
    void HandleCommand(string command);
    void HandlePlayerConnect(Player player);
    void HandlePlayerDisconnect(Player player);
    void OnUpdate();
    void Destroy();
}
