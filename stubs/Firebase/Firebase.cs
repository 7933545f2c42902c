/*
 * Stand-in for the Firebase SDK (App, Realtime Database, Auth, the task extension): the database is
 * an in-memory tree of this device, and reads and transactions complete at once; the scripts'
 * continuations then run on the engine's loop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Firebase
{
    public sealed class FirebaseApp
    {
        public static FirebaseApp DefaultInstance { get; } = new FirebaseApp();
        internal string databaseUrl;
    }
}

namespace Firebase.Extensions
{
    public static class TaskExtension
    {
        // Runs the continuation on the engine's loop, which stands for Unity's main thread.
        public static Task ContinueWithOnMainThread<T>(this Task<T> task, Action<Task<T>> continuation) =>
            task.ContinueWith(continuation, UnityEngine.Engine.MainThread);
    }
}

namespace Firebase.Unity.Editor
{
    public static class FirebaseEditorExtensions
    {
        public static void SetEditorDatabaseUrl(this FirebaseApp app, string url) => app.databaseUrl = url;
    }
}

namespace Firebase.Auth
{
    public sealed class FirebaseAuth
    {
        public static FirebaseAuth DefaultInstance { get; } = new FirebaseAuth();
        bool signedIn = true;
        /// <summary>
        /// This only clears a private flag that nothing reads. The real SignOut ends the session
        /// for the current user.
        /// </summary>
        public void SignOut() => signedIn = false;
    }
}

namespace Firebase.Database
{
    public sealed class FirebaseDatabase
    {
        public static FirebaseDatabase DefaultInstance { get; } = new FirebaseDatabase();
        internal readonly Dictionary<string, object> root = new Dictionary<string, object>();

        public DatabaseReference GetReference(string path) => new DatabaseReference(this, path.Split('/'));
    }

    public sealed class DatabaseReference
    {
        readonly FirebaseDatabase database;
        readonly string[] path;

        internal DatabaseReference(FirebaseDatabase database, string[] path)
        {
            this.database = database;
            this.path = path;
        }

        Dictionary<string, object> Parent()
        {
            var node = database.root;
            foreach (string key in path.Take(path.Length - 1))
            {
                if (!(node.TryGetValue(key, out object child) && child is Dictionary<string, object> d))
                    node[key] = d = new Dictionary<string, object>();
                node = d;
            }
            return node;
        }

        object Read() => Parent().TryGetValue(path.Last(), out object value) ? value : null;

        /// <summary>
        /// This completes at once with a deep copy of this device's tree. The real SDK reads the
        /// shared online database asynchronously.
        /// </summary>
        public Task<DataSnapshot> GetValueAsync() => Task.FromResult(new DataSnapshot(Copy(Read())));

        // Hands the function a copy of the value here and writes it back on success.
        public Task<DataSnapshot> RunTransaction(Func<MutableData, TransactionResult> transaction)
        {
            // The function runs once, on the value stored locally. The real SDK may call it again,
            // for example after a conflicting write.
            var data = new MutableData(new Dictionary<string, object> { [""] = Copy(Read()) }, "");
            if (transaction(data).success)
                Parent()[path.Last()] = data.Value;
            return Task.FromResult(new DataSnapshot(Copy(data.Value)));
        }

        internal static object Copy(object value) =>
            value is Dictionary<string, object> d ? d.ToDictionary(e => e.Key, e => Copy(e.Value)) : value;
    }

    public sealed class DataSnapshot
    {
        readonly object value;
        internal DataSnapshot(object value) { this.value = value; }
        public object Value => value;
        public bool HasChild(string path) => value is Dictionary<string, object> d && d.ContainsKey(path);
        public DataSnapshot Child(string path) => new DataSnapshot(HasChild(path) ? ((Dictionary<string, object>)value)[path] : null);
    }

    public sealed class MutableData
    {
        readonly Dictionary<string, object> parent;
        readonly string key;

        internal MutableData(Dictionary<string, object> parent, string key)
        {
            this.parent = parent;
            this.key = key;
        }

        public object Value
        {
            get => parent.TryGetValue(key, out object value) ? value : null;
            set => parent[key] = value;
        }

        public MutableData Child(string path)
        {
            if (!(Value is Dictionary<string, object> d))
                Value = d = new Dictionary<string, object>();
            return new MutableData(d, path);
        }
    }

    public sealed class TransactionResult
    {
        internal bool success;
        public static TransactionResult Success(MutableData resultData) => new TransactionResult { success = true };
    }
}
