/*
 * Hooks for the whole application: AppData is saved to PlayerPrefs whenever the app loses focus or
 * quits. Escape asks UIMgr to remove a dialog when one is shown, and otherwise to show the exit
 * dialog.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class App : MonoSingleton<App> {
    [RuntimeInitializeOnLoadMethod]
    static void Initialize() {
        if (SceneManager.GetActiveScene().name == "LoadScene")
            return;
    }
    void Start() {

    }

    void OnApplicationFocus(bool focus) {
        if (!focus) {
            AppData.Instance.SaveData();
        }
    }

    void OnApplicationQuit() {
        AppData.Instance.SaveData();
    }

    void Update() {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            if (UIMgr.Instance.IsShowDlg()) {
                UIMgr.Instance.DelDlg(Enums.DlgId.DlgNone, false);
            } else {
                UIMgr.Instance.ShowDlg(Enums.DlgId.DlgExit, null);
            }
        }
    }
}
