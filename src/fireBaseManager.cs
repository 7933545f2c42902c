/*
 * Keeps the player's name, score, level and avatar in step between PlayerPrefs and the "Users"
 * node of Firebase Realtime Database, as a single instance that outlives scene loads.
 * InitializeFirebase must run first. It stores the user id and reads the whole Users node. It then
 * either copies that user's four fields into PlayerPrefs or creates default values and writes
 * them. DataBaseInvoke is the write path: it copies the current PlayerPrefs values and the
 * per-field flags into fields. The transaction handler then writes only the flagged fields under
 * the user id.
 */
using UnityEngine;

using Firebase;
using Firebase.Database;
using Firebase.Extensions;
using Firebase.Unity.Editor;
using UnityEngine.SceneManagement;
using System.Threading.Tasks;

public class fireBaseManager : MonoBehaviour {
    private static fireBaseManager _notToDestory;
    private string[] fireBaseKeys = new string[] { "UserName", "score", "level", "UserAvatar" };
    private string userName, userID;
    private int level, score,UserAvatar;
    private bool _changeName, _changelevel, _changeScore, _changeAvatar;

    private DataSnapshot _userDB;
    private FirebaseApp app;

    void Start()
    {
        app = FirebaseApp.DefaultInstance;
        FirebaseEditorExtensions.SetEditorDatabaseUrl(app, "https://game-database.example/");

        // The object survives scene loads. The first instance claims the static slot, and any
        // later copy destroys its own game object.
        DontDestroyOnLoad(this);

        if (_notToDestory == null)
        {
            _notToDestory = this;
        }
        else
            Destroy(gameObject);
    }
    public void InitializeFirebase(string usrID,int sceneToLoad)
    {
        userID = usrID;
        // The continuation sets PlayerPrefs and loads a scene, which only the main thread may do.
        FirebaseDatabase.DefaultInstance.GetReference("Users").GetValueAsync().ContinueWithOnMainThread(task =>
        {

            // A faulted read returns without loading any scene, so the requested scene change does
            // not happen.
            if (task.IsFaulted)
            {
                return;
            }else if (task.IsCompleted)
            {
                // The snapshot is kept for getfireBaseData; later reads come from it, not from
                // live data.
                _userDB = task.Result;
                if (_userDB.HasChild(usrID))
                {
                    LoadAssets(sceneToLoad);
                }
                else
                {
                    CreateUserAssets(sceneToLoad);
                }
            }
        });
    }
    private void LoadAssets(int sceneToLoad)
    {
        PlayerPrefs.SetString(fireBaseKeys[0], getfireBaseData(0).ToString());
        // Values come back as objects, and Convert.ToInt32 turns the stored numbers into ints for
        // PlayerPrefs.
        PlayerPrefs.SetInt(fireBaseKeys[1], System.Convert.ToInt32(getfireBaseData(1)));
        PlayerPrefs.SetInt(fireBaseKeys[2], System.Convert.ToInt32(getfireBaseData(2)));
        PlayerPrefs.SetInt(fireBaseKeys[3], System.Convert.ToInt32(getfireBaseData(3)));        
        SceneManager.LoadScene(sceneToLoad);
    }
    private void CreateUserAssets(int sceneToLoad)
    {
        userName = PlayerPrefs.GetString(fireBaseKeys[0]);
        UserAvatar = PlayerPrefs.GetInt(fireBaseKeys[3]);
        // A new player starts with 6000 score and level 0. The name and avatar are taken from
        // PlayerPrefs set before this call, and all four fields are written.
        score = 6000;
        PlayerPrefs.SetInt(fireBaseKeys[1], score);
        level = 0;
        PlayerPrefs.SetInt(fireBaseKeys[2], level);
        PlayerPrefs.SetInt(fireBaseKeys[3],UserAvatar);
        DataBaseInvoke(true, true, true, true);
        SceneManager.LoadScene(sceneToLoad);
    }
    public object getfireBaseData(int returnInfo)
    {
        
        // returnInfo indexes fireBaseKeys, so it must be 0 to 3.
        return _userDB.Child(userID).Child(fireBaseKeys[returnInfo]).Value;
    }
    // The task gives whether the transaction succeeded, once it has completed.
    public Task<bool> DataBaseInvoke(bool changeName, bool changelevel, bool changeScore, bool changeAvatar)
    {
        bool returned = false;
        
        // These are fields because the transaction handler reads them when it runs, so they must
        // hold until the transaction has run.
        _changeName = changeName;
        _changelevel = changelevel;
        _changeScore = changeScore;
        _changeAvatar = changeAvatar;
        userName = PlayerPrefs.GetString(fireBaseKeys[0]);
        score = PlayerPrefs.GetInt(fireBaseKeys[1]);
        level = PlayerPrefs.GetInt(fireBaseKeys[2]);
        UserAvatar = PlayerPrefs.GetInt(fireBaseKeys[3]);
        DatabaseReference reference = FirebaseDatabase.DefaultInstance.GetReference("Users");
               return reference.RunTransaction(AddScoreTransaction)
  .ContinueWith(task => {
      // A faulted task has Exception set and yields false; any other completion, cancellation
      // included, yields true.
      if (task.Exception != null)
      {
          returned = false;
      }
      else if (task.IsCompleted)
      {
          returned = true;        
      }
      return returned;
  });
        
            
    }
    /// <summary>
    /// Writes into the whole Users node under userID, leaves unflagged fields unchanged, and always
    /// reports success.
    /// </summary>
    TransactionResult AddScoreTransaction(MutableData mutableData)
    {
        if (_changeName)
        {
            mutableData.Child(userID).Child(fireBaseKeys[0]).Value = userName;
        }
        if (_changeScore)
        {
            mutableData.Child(userID).Child(fireBaseKeys[1]).Value = score;
        }
        if (_changelevel)
        {
            mutableData.Child(userID).Child(fireBaseKeys[2]).Value = level;
        }
        if (_changeAvatar)
        {
            mutableData.Child(userID).Child(fireBaseKeys[3]).Value = UserAvatar;
        }
        
       
            return TransactionResult.Success(mutableData);
        
    }
}
