/*
 * Stand-in for the Photon PUN client: PhotonNetwork talks to the in-process room server that the
 * host hands in (server). Once connected, each frame it sends OnJoinedRoom after a join (or
 * OnPhotonRandomJoinFailed after a random join that found no room) and runs the RPCs that reached
 * this device, in order, on the PhotonView of the same viewID.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using ExitGames.Client.Photon;

namespace ExitGames.Client.Photon
{
    public class Hashtable : System.Collections.Hashtable
    {
        public Hashtable() { }
        public Hashtable(System.Collections.IDictionary d) : base(d) { }
    }
}

namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        public PhotonView photonView => GetComponent<PhotonView>();
    }
}

public class PunRPC : Attribute { }

public enum PhotonTargets { All, Others, MasterClient, AllBuffered, OthersBuffered }

public class RoomOptions
{
    public byte MaxPlayers;
    public int PlayerTtl;
    public bool IsVisible, IsOpen;
    public string[] CustomRoomPropertiesForLobby;
    public Hashtable CustomRoomProperties;
}

public class Room
{
    readonly PhotonServer.Room room;
    internal Room(PhotonServer.Room room) { this.room = room; }
    public int PlayerCount => room.Players.Count;
    public int MaxPlayers => room.MaxPlayers;
    public Hashtable CustomProperties => new Hashtable(room.Properties);
}

public class PhotonPlayer
{
    readonly PhotonServer.Player player;
    internal PhotonPlayer(PhotonServer.Player player) { this.player = player; }
    public Hashtable CustomProperties => new Hashtable(player.Properties);

    /// <summary>
    /// expectedValues and webForward are ignored, and the values are written straight into the
    /// server's player entry. Real PUN treats expectedValues as a condition for the update.
    /// </summary>
    public void SetCustomProperties(Hashtable propertiesToSet, Hashtable expectedValues, bool webForward)
    {
        foreach (System.Collections.DictionaryEntry e in propertiesToSet)
            player.Properties[e.Key] = e.Value;
    }
}

public class PhotonView : Photon.MonoBehaviour
{
    public int viewID;

    public void RPC(string methodName, PhotonTargets target, params object[] parameters) =>
        PhotonNetwork.Send(this, methodName, target, parameters);
}

public static class PhotonNetwork
{
    public static PhotonServer.Server server;
    static PhotonServer.Player me;
    static bool joined, joinFailed;
    public static bool isMessageQueueRunning = true;

    public static bool connectedAndReady => me != null;
    public static bool inRoom => me?.Room != null;
    public static int countOfRooms => server.rooms.Count(r => r.IsOpen);
    public static Room room => inRoom ? new Room(me.Room) : null;
    public static PhotonPlayer player => new PhotonPlayer(me);
    public static PhotonPlayer[] playerList => me.Room.Players.Select(p => new PhotonPlayer(p)).ToArray();
    public static bool isMasterClient => inRoom && me.Room.Master == me;
    public static string playerName { get => me.Name; set => me.Name = value; }

    /// <summary>
    /// This connects at once and ignores gameVersion. Real PUN connects asynchronously and reports
    /// the connection through callbacks.
    /// </summary>
    public static bool ConnectUsingSettings(string gameVersion)
    {
        me = server.Connect();
        Engine.frameHooks -= Service;
        Engine.frameHooks += Service;
        return true;
    }

    /// <summary>
    /// roomName, typedLobby, IsVisible, IsOpen and PlayerTtl are ignored here. Only MaxPlayers and
    /// the custom properties reach the server.
    /// </summary>
    public static bool CreateRoom(string roomName, RoomOptions roomOptions, object typedLobby)
    {
        server.Create(me, roomOptions.MaxPlayers, new System.Collections.Hashtable(roomOptions.CustomRoomProperties), roomOptions.CustomRoomPropertiesForLobby);
        return joined = true;
    }

    // As PUN: true once the request is sent; whether a room was found comes back next frame.
    public static bool JoinRandomRoom(Hashtable expectedCustomRoomProperties, byte expectedMaxPlayers)
    {
        joined = server.JoinRandom(me, expectedCustomRoomProperties, expectedMaxPlayers) != null;
        joinFailed = !joined;
        return true;
    }

    // The server is in this process.
    public static int GetPing() => 0;

    public static void LeaveRoom() => server.Leave(me);

    public static void Disconnect()
    {
        if (me != null)
            server.Leave(me);
        me = null;
    }

    internal static void Send(PhotonView view, string method, PhotonTargets target, object[] args)
    {
        // Enum arguments travel as int and are turned back into the parameter's enum type by Run
        // on arrival.
        var message = new PhotonServer.Message { ViewId = view.viewID, Method = method, Args = args.Select(a => a is Enum ? Convert.ToInt32(a) : a).ToArray() };
        if (target == PhotonTargets.All || target == PhotonTargets.AllBuffered)
            Run(view, message);
        var others = me.Room.Players.Where(p => p != me);
        me.Room.Send(message, target == PhotonTargets.MasterClient ? new[] { me.Room.Master } : others,
            target == PhotonTargets.AllBuffered || target == PhotonTargets.OthersBuffered);
    }

    static void Service()
    {
        if (joined)
        {
            joined = false;
            foreach (var b in Engine.behaviours.ToArray())
                Engine.Call(b, "OnJoinedRoom");
        }
        if (joinFailed)
        {
            joinFailed = false;
            foreach (var b in Engine.behaviours.ToArray())
                Engine.Call(b, "OnPhotonRandomJoinFailed");
        }
        while (me != null && isMessageQueueRunning && me.Inbox.Count > 0)
        {
            var view = Engine.behaviours.OfType<PhotonView>().FirstOrDefault(v => v.viewID == me.Inbox.Peek().ViewId && v.gameObject.activeInHierarchy);
            if (view == null)
                return;
            Run(view, me.Inbox.Dequeue());
        }
    }

    // Runs each [PunRPC] method of that name on the view's object, arguments converted to the
    // parameter types.
    static void Run(PhotonView view, PhotonServer.Message message)
    {
        foreach (var b in view.gameObject.components.OfType<UnityEngine.MonoBehaviour>().ToArray())
            foreach (var m in b.GetType().GetMethods().Where(m => m.Name == message.Method && m.GetCustomAttribute<PunRPC>() != null))
            {
                var types = m.GetParameters().Select(p => p.ParameterType).ToArray();
                var args = message.Args.Select((a, i) => types[i].IsEnum ? Enum.ToObject(types[i], a) : Convert.ChangeType(a, types[i])).ToArray();
                Engine.Safe(() => m.Invoke(b, args));
            }
    }
}
