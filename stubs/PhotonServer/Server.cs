/*
 * Stand-in for the Photon game server: in-memory rooms, their players and properties, and each
 * player's incoming queue, shared by every device of one host run. Only BCL types and this
 * assembly's own cross it, since every device has its own copy of the client types.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace PhotonServer
{
    public sealed class Server
    {
        public readonly List<Room> rooms = new List<Room>();
        int lastRoom, lastActor;

        public Player Connect() => new Player { Id = ++lastActor };

        public Room Create(Player player, int maxPlayers, Hashtable properties, string[] lobbyProperties)
        {
            var room = new Room { Name = "room" + ++lastRoom, MaxPlayers = maxPlayers, Properties = properties, LobbyProperties = lobbyProperties };
            rooms.Add(room);
            Join(player, room);
            return room;
        }

        // Finds an open room, not full, of that size, whose lobby-listed properties equal the
        // expected ones.
        public Room JoinRandom(Player player, Hashtable expected, int maxPlayers)
        {
            var room = rooms.FirstOrDefault(r => r.IsOpen && r.Players.Count < r.MaxPlayers && r.MaxPlayers == maxPlayers
                && expected.Keys.Cast<object>().All(k => r.LobbyProperties.Contains(k) && Equals(r.Properties[k], expected[k])));
            if (room != null)
                Join(player, room);
            return room;
        }

        void Join(Player player, Room room)
        {
            room.Players.Add(player);
            player.Room = room;
            room.Buffered.ForEach(player.Inbox.Enqueue);
        }

        public void Leave(Player player)
        {
            player.Room?.Players.Remove(player);
            if (player.Room?.Players.Count == 0)
                rooms.Remove(player.Room);
            player.Room = null;
            player.Inbox.Clear();
        }
    }

    public sealed class Room
    {
        public string Name;
        public int MaxPlayers;
        public bool IsOpen = true;
        public Hashtable Properties;
        public string[] LobbyProperties;
        public readonly List<Player> Players = new List<Player>();
        public readonly List<Message> Buffered = new List<Message>();
        public Player Master => Players.FirstOrDefault();

        // Queues a message for the players it goes to, and for later ones when buffered.
        public void Send(Message message, IEnumerable<Player> to, bool buffered)
        {
            foreach (var player in to)
                player.Inbox.Enqueue(message);
            if (buffered)
                Buffered.Add(message);
        }
    }

    public sealed class Player
    {
        public int Id;
        public string Name = "";
        public Hashtable Properties = new Hashtable();
        public Room Room;
        public readonly Queue<Message> Inbox = new Queue<Message>();
    }

    public sealed class Message
    {
        public int ViewId;
        public string Method;
        public object[] Args;
    }
}
