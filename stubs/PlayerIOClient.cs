// Stand-in for the multiplayer client library and its service, not the real service: sign-in
// always succeeds, and the rooms live in memory, shared by every client in this process.
using System;
using System.Collections.Generic;

namespace PlayerIOClient
{
    public static class PlayerIO
    {
        public static void Connect(string gameId, string connectionId, string userId, string auth, string partnerId,
            Action<Client> success, Action<PlayerIOError> error)
        {
            success(new Client(userId));
        }
    }

    public class Client
    {
        public Client(string userId) { ConnectUserId = userId; }
        public string ConnectUserId { get; }
        public Multiplayer Multiplayer { get; } = new Multiplayer();
    }

    public class PlayerIOError
    {
        public PlayerIOError(string message) { Message = message; }
        public string Message { get; }
    }

    public class ServerEndpoint
    {
        public string Address;
        public int Port;
    }

    /// <summary>
    /// Has no members here, so nothing can be sent or received on it, unlike the client library's
    /// connection, which carries messages.
    /// </summary>
    public class Connection { }

    public class Multiplayer
    {
        static readonly HashSet<string> rooms = new HashSet<string>();
        public Func<List<ServerEndpoint>, List<ServerEndpoint>> GameServerEndpointFilter;

        public void CreateRoom(string roomId, string roomType, bool visible, Dictionary<string, string> roomData,
            Action<string> success, Action<PlayerIOError> error)
        {
            if (!rooms.Add(roomId)) error(new PlayerIOError("Room " + roomId + " already exists"));
            else success(roomId);
        }

        public void CreateJoinRoom(string roomId, string roomType, bool visible, Dictionary<string, string> roomData,
            Dictionary<string, string> joinData, Action<Connection> success, Action<PlayerIOError> error)
        {
            rooms.Add(roomId);
            JoinRoom(roomId, joinData, success, error);
        }

        public void JoinRoom(string roomId, Dictionary<string, string> joinData, Action<Connection> success,
            Action<PlayerIOError> error)
        {
            if (!rooms.Contains(roomId)) { error(new PlayerIOError("No room " + roomId)); return; }
            List<ServerEndpoint> endpoints = new List<ServerEndpoint>();
            // Here the endpoints come from this variable rather than from the service; each
            // comma-separated entry is split at its last colon, and a port that is not a number
            // makes int.Parse throw.
            string setting = Environment.GetEnvironmentVariable("GAME_SERVER_ENDPOINTS") ?? "127.0.0.1:8184";
            foreach (string endpoint in setting.Split(','))
            {
                int colon = endpoint.LastIndexOf(':');
                endpoints.Add(new ServerEndpoint
                {
                    Address = endpoint.Substring(0, colon).Trim(),
                    Port = int.Parse(endpoint.Substring(colon + 1))
                });
            }
            if (GameServerEndpointFilter != null) endpoints = GameServerEndpointFilter(endpoints);
            if (endpoints.Count == 0) error(new PlayerIOError("No game server endpoint left to join room " + roomId));
            else success(new Connection());
        }
    }
}
