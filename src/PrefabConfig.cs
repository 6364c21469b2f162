/*
 * Editor-side collector of prefabs for ResourceManager: SaveObj adds each prefab once and rejects
 * names already seen since the last ListNewInfo.
 */
using System.Collections.Generic;
using UnityEngine;

public class PrefabConfig : ScriptableObject {
    public List<GameObject> prefabList;
    Dictionary<int, string> prefabKeyDic = new Dictionary<int, string>();
    public void SaveObj(GameObject obj) {
        if (prefabList == null) {
            prefabList = new List<GameObject>();
        }
        // The name index is keyed 0, 1, 2… by arrival and is not serialized, so it restarts empty
        // when the asset reloads.
        if (!prefabKeyDic.ContainsValue(obj.name)) {
            prefabKeyDic.Add(prefabKeyDic.Count, obj.name);
            if (!prefabList.Contains(obj)) {
                prefabList.Add(obj);
            }
        }
        else {
            Debug.LogError("预制名字相同了,兄滴:" + obj.name);
            return;
        }
    }

    public void ListNewInfo() {
        prefabList = new List<GameObject>();
        prefabKeyDic = new Dictionary<int, string>();
    }
}
