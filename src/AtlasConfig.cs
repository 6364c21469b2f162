/*
 * Editor-side collector of sprite atlases for ResourceManager: SaveAtlas adds each atlas once and
 * rejects any whose name was already seen since the last ListNewInfo.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.U2D;

public class AtlasConfig : ScriptableObject {

    public List<SpriteAtlas> atlas;
    Dictionary<int, string> atlasKeyDic = new Dictionary<int, string>();


    public void SaveAtlas(SpriteAtlas spriteAtlas) {
        if (atlas == null) {
            atlas = new List<SpriteAtlas>();
        }
        // The name index is keyed 0, 1, 2… by arrival and is not serialized, so it restarts empty
        // whenever the asset reloads.
        if (!atlasKeyDic.ContainsValue(spriteAtlas.name)) {
            atlasKeyDic.Add(atlasKeyDic.Count, spriteAtlas.name);
            if (!atlas.Contains(spriteAtlas)) {
                atlas.Add(spriteAtlas);
            }
        }
        else {
            Debug.LogError("图集名字相同了,兄滴:" + spriteAtlas.name);
            return;
        }
    }

    public void ListNewInfo() {
        atlas = new List<SpriteAtlas>();
        atlasKeyDic = new Dictionary<int, string>();
    }
}
