/*
 * Backs up and restores one string of game data through Google Play Games saved-game snapshots,
 * reporting each stage to the view held by the CloudSaveLoadMana passed to the constructor. Each
 * public entry point first runs the sign-in helper and, on success, marks the login state and then
 * runs its save, load or picker step; sign-in failure ends in a login error state instead. A save
 * waits for the end of the frame and then opens, writes and commits one fixed-name snapshot. A
 * load lists the snapshots, picks the one with the longest played time, and converts its bytes
 * back to a string for the caller's callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SA.Android.GMS.Auth;
using SA.Android.GMS.Games;
using SA.Android.GMS.Common;
using SA.Android.GMS.Drive;
using UnityEngine.UI;

public class GP_SavedGames_GALBETIA {

    private CloudSaveLoadMana cloudSaveLoadMana;
    GP_SineIn_GALBETIA gp_SineIn_GALBETIA = new GP_SineIn_GALBETIA();

    /// <summary>
    /// Set by playService_And_Save and read only later, when the save coroutine runs after sign-in,
    /// so a second save call made before then replaces the data that gets written.
    /// </summary>
    private string savedata;
    /// <summary>
    /// Set by playService_And_Load and called only with non-empty data, once the chosen snapshot
    /// has been read and decoded.
    /// </summary>
    private UnityEngine.Events.UnityAction<string> loadCompFunc;

    public GP_SavedGames_GALBETIA(CloudSaveLoadMana cloudSaveLoadMana)
    {
        this.cloudSaveLoadMana = cloudSaveLoadMana;
    }

    public void playService_And_Save(string savedata) {
        this.savedata = savedata;
        gp_SineIn_GALBETIA.playServiceConnect_SetCompFunc(() => { PlayService_OK(pleyService_Save); }, pleyService_Failed);
    }

    public void playService_And_Load(UnityEngine.Events.UnityAction<string> f)
    {
        loadCompFunc = f;
        gp_SineIn_GALBETIA.playServiceConnect_SetCompFunc(() => { PlayService_OK(pleyService_Load); }, pleyService_Failed);
    }

    public void loadTestShowUI() {
        gp_SineIn_GALBETIA.playServiceConnect_SetCompFunc(() => { PlayService_OK(ShowSavedGamesUI); }, pleyService_Failed);
    }

    /// <summary>
    /// Runs only after sign-in succeeds, so the login OK state always reaches the view before any
    /// save or load state does.
    /// </summary>
    void PlayService_OK(UnityEngine.Events.UnityAction nextFunc)
    {
        cloudSaveLoadMana.cloudSaveLoadViewMana.loginState(3);//LoginState_OK
        nextFunc();
    }

    void pleyService_Failed(string error) {
        cloudSaveLoadMana.cloudSaveLoadViewMana.loginState(4, error);//LoginState_Error
    }

    /// <summary>
    /// An empty decoded string counts as no data rather than success, so loadCompFunc never
    /// receives null or an empty string.
    /// </summary>
    void End_LoadDataOK(string data)
    {
        if (string.IsNullOrEmpty(data))
        {
            End_LoadNoData(string.Empty);
            return;
        }
        loadCompFunc(data);
    }
    void End_LoadNoData(string error)
    {
        cloudSaveLoadMana.cloudSaveLoadViewMana.loadState(6);
        nowState("データがありません");
    }
    void End_LoadError(string error)
    {
        cloudSaveLoadMana.cloudSaveLoadViewMana.loadState(4);
        nowState("ロードに失敗しました:" + error);
    }

    void End_SaveOK()
    {
        cloudSaveLoadMana.cloudSaveLoadViewMana.saveState(3);
        nowState("バックアップ成功");
    }

    void End_SaveError(string error)
    {
        cloudSaveLoadMana.cloudSaveLoadViewMana.saveState(4);
        nowState("バックアップ失敗:" + error);
    }

    /// <summary>
    /// The snapshot work is started as a coroutine on the CloudSaveLoadMana component because this
    /// class is not a MonoBehaviour and cannot run coroutines itself.
    /// </summary>
    private void pleyService_Save()
    {
        nowState("Save開始");
        cloudSaveLoadMana.cloudSaveLoadViewMana.saveState(0);//SaveState_Start
        cloudSaveLoadMana.StartCoroutine(MakeScreenshotAndSaveGameData());
    }

    private void pleyService_Load() {
        nowState("Load開始");
        cloudSaveLoadMana.cloudSaveLoadViewMana.loadState(0);//LoadState_Start
        AN_SnapshotsClient snapshotsClient = AN_Games.GetSnapshotsClient();
        snapshotsClient.Load((result) => {
            if (result.IsSucceeded) {
                // An empty list is treated as no saved data, not as an error.
                if (result.Snapshots.Count >= 1) {
                    AN_SnapshotMetadata mostPlayedMeta = null;
                    long mostPlayedTime = 0;
                    foreach (AN_SnapshotMetadata meta in result.Snapshots) {
                        // The strict comparison keeps the first of tied snapshots and skips any
                        // with a played time of zero or less; with times 5000, 12000 and 12000 the
                        // first 12000 entry wins, and if every time is zero none is chosen and the
                        // load ends in an error.
                        if (mostPlayedTime < meta.PlayedTime) {
                            mostPlayedTime = meta.PlayedTime;
                            mostPlayedMeta = meta;
                        }
                        PrintMeta(meta);
                    }
                    if (mostPlayedMeta != null) {
                        RestoreSnapshot(mostPlayedMeta.Title);
                    }
                    else
                    {
                        //Error
                        End_LoadError(string.Empty);
                    }
                }
                else
                {
                    //Nodata
                    End_LoadNoData(string.Empty);
                }
            }
            else
            {
                //Error
                End_LoadError(result.Error.FullMessage);
            }
        });
    }

    void ShowSavedGamesUI()
    {
        AN_SnapshotsClient snapshotsClient = AN_Games.GetSnapshotsClient();
        snapshotsClient.ShowSelectSnapshotIntent("Hello World!", (result) => {
            if (result.IsSucceeded)
            {
            }
            else
            {
                Debug.Log("Snapshots UI Failed: " + result.Error.FullMessage);
            }
        });
    }

    /// <summary>
    /// Waits for the end of the frame, then passes the stored savedata to CreateSnapshot with a 1x1
    /// cover texture.
    /// </summary>
    IEnumerator MakeScreenshotAndSaveGameData()
    {
        //We should only save game state after the frame is rendered.
        yield return new WaitForEndOfFrame();

        Texture2D screenshot = new Texture2D (1, 1, TextureFormat.RGB24, false);
        // The cast is applied to the summed seconds before the multiplication, so any fraction is
        // dropped first: a sum of 130.5 gives 130 and then 130000 milliseconds.
        long TotalPlayedTime = (long)(DataVFennozo81Wrapper.playTime + DataVFennozo81Wrapper.playTimeSum) * 1000;
        // Every save uses this one name, so it replaces the same snapshot, and the load by most
        // played time normally finds it.
        string currentSaveName = "Tower-of-Hero";
        string description = "Modified data at: " + System.DateTime.Now.ToString("MM/dd/yyyy H:mm:ss");
        
        CreateSnapshot(currentSaveName, savedata, TotalPlayedTime, description, screenshot);
    }

    /// <summary>
    /// Opens the snapshot by the title taken from its metadata, passing false where the save path
    /// passes true, then decodes the whole contents with GetString.
    /// </summary>
    private void RestoreSnapshot(string name)
    {
        AN_SnapshotsClient snapshotsClient = AN_Games.GetSnapshotsClient();
        snapshotsClient.Open(name, false, AN_SnapshotsClient.ResolutionPolicy.LAST_MODIFIED, (result) => {
            if (result.IsSucceeded)
            {
                AN_Snapshot snapshot = result.Data;
                byte[] saveData = snapshot.ReadFully();
                long progress = snapshot.GetMetadata().ProgressValue;
                string getTxt = GetString(saveData);

                End_LoadDataOK(getTxt);
            }
            else
            {
                End_LoadError(result.Error.FullMessage);
            }
        });
    }

    /// <summary>
    /// Opens or creates the snapshot, replaces its bytes with the UTF-16 form of playerData, and
    /// commits it with new metadata; either a failed open or a failed commit ends in the save error
    /// state.
    /// </summary>
    private void CreateSnapshot(string name, string playerData, long TotalPlayedTime, string description, Texture2D screenshot)
    {
        AN_SnapshotsClient client = AN_Games.GetSnapshotsClient();
        client.Open(name, true, AN_SnapshotsClient.ResolutionPolicy.LAST_MODIFIED, (result) =>
        {
            if (result.IsSucceeded)
            {
                AN_Snapshot snapshot = result.Data;

                byte[] data = snapshot.ReadFully();
                // The stored progress value is read here so that each successful commit raises it
                // by one.
                long progress = snapshot.GetMetadata().ProgressValue;
                string ss = System.Convert.ToBase64String(data);

                byte[] saveData = GetBytes(playerData);
                snapshot.WriteBytes(saveData);

                AN_SnapshotMetadataChange.Builder metadataBuilder = new AN_SnapshotMetadataChange.Builder();
                metadataBuilder.SetDescription(description);

                metadataBuilder.SetPlayedTimeMillis(TotalPlayedTime);
                metadataBuilder.SetProgressValue(progress + 1);
                metadataBuilder.SetCoverImage(screenshot);

                AN_SnapshotMetadataChange metadataChange = metadataBuilder.Build();
                client.CommitAndClose(snapshot, metadataChange, (commitResult) => {
                    if (commitResult.IsSucceeded) {
                        PrintMeta(commitResult.Metadata);

                        End_SaveOK();

                    }
                    else
                    {
                        Debug.Log("CommitAndClose Snapshots Failed: " + commitResult.Error.FullMessage);
                        End_SaveError(commitResult.Error.FullMessage);
                    }
                });
            }
            else
            {
                End_SaveError(result.Error.FullMessage);
            }
        });
    }

    /// <summary>
    /// Copies the string's chars as raw two-byte units, so "AB" becomes 4 bytes; GetString reverses
    /// this on load.
    /// </summary>
    private static byte[] GetBytes(string str)
    {
        byte[] bytes = new byte[str.Length * sizeof(char)];
        System.Buffer.BlockCopy(str.ToCharArray(), 0, bytes, 0, bytes.Length);
        return bytes;
    }

    /// <summary>
    /// An odd byte count gets one extra char; for 5 bytes the array has 3 chars, and the last one
    /// takes only the fifth byte, with its other byte left at zero.
    /// </summary>
    private static string GetString(byte[] bytes)
    {
        char[] chars;
        if (bytes.Length % 2 != 0)
        {
            chars = new char[bytes.Length / sizeof(char) + 1];
        }
        else
        {
            chars = new char[bytes.Length / sizeof(char)];
        }
        System.Buffer.BlockCopy(bytes, 0, chars, 0, bytes.Length);
        return new string(chars);
    }

    void PrintMeta(AN_SnapshotMetadata meta)
    {

    }

    /// <summary>
    /// Only writes to the Unity log; it does not change the view.
    /// </summary>
    void nowState(string t) {
        Debug.Log("nowState:" + t);
    }
}
