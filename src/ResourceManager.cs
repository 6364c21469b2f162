using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.U2D;

/// <summary>
/// 资源管理器：加载图集
/// </summary>
public class ResourceManager : MonoSingleton<ResourceManager>
{

    [SerializeField]
    AtlasConfig atlasConfig;
    [SerializeField]
    PrefabConfig prefabConfig;
    Dictionary<string, Sprite> spriteDic = new Dictionary<string, Sprite>();
    public Dictionary<string, GameObject> prefabDic = new Dictionary<string, GameObject>();

    private int resourceCount;
    [SerializeField]
    public float loadPercent = 0;

    /// <summary>
    /// Counts the atlases and the final step after them, so loadPercent reaches 1 only at the end,
    /// e.g. 3 atlases go 1/4, 2/4, 3/4, 4/4.
    /// </summary>
    public override void Awake()
    {
        base.Awake();
        resourceCount += atlasConfig.atlas.Count + 1;
        StartCoroutine(LoadResource());
    }

    /// <summary>
    /// 加载图集-加载窗口
    /// </summary>
    /// <returns></returns>
    public IEnumerator LoadResource()
    {

        // Waits one frame so other Awakes, such as ConfigManager, run before loading.
        yield return null;
        float loadCount = 0;
        foreach (GameObject item in prefabConfig.prefabList)
        {
            if (!prefabDic.ContainsKey(item.name))
            {
                // The first prefab with a given name wins; later duplicates are skipped.
                prefabDic.Add(item.name, item);
            }
        }

        foreach (SpriteAtlas item in atlasConfig.atlas)
        {
            Sprite[] tmpSprites = new Sprite[item.spriteCount];
            item.GetSprites(tmpSprites);
            foreach (Sprite sprite in tmpSprites)
            {
                // Strips the "(Clone)" suffix so lookups can use the sprite's original name.
                sprite.name = sprite.name.Replace("(Clone)", string.Empty);

                // Both branches overwrite, so the last atlas holding a name wins.
                if (spriteDic.ContainsKey(sprite.name))
                {
                    spriteDic[sprite.name] = sprite;
                }
                else
                {
                    spriteDic[sprite.name] = sprite;
                }
            }
            loadCount++;
            loadPercent = loadCount / resourceCount;
            // Yields after each atlas so the loading bar can update between atlases.
            yield return null;
        }
        yield return null;
        loadCount++;
        loadPercent = loadCount / resourceCount;
    }

    public Sprite GetSprite(string name)
    {
        return spriteDic.ContainsKey(name) ? spriteDic[name] : null;
    }


    /// <summary>
    /// url is also the cache key; a sprite already cached is returned synchronously.
    /// </summary>
    public void LoadSprite(string url, System.Action<Sprite> callback)
    {
        if (!spriteDic.ContainsKey(url))
            StartCoroutine(DownloaderImage(url, callback));
        else if (callback != null)
            callback(spriteDic[url]);
    }

    IEnumerator DownloaderImage(string url, System.Action<Sprite> callback)
    {
        WWW www = new WWW(url);
        yield return www;
        Texture2D texture = www.texture;
        // A failed download is neither cached nor handed on as a sprite.
        if (!string.IsNullOrEmpty(www.error))
        {
            if (callback != null)
                callback(null);
            yield break;
        }

        // The pivot is at the bottom-left, not the center.
        Sprite sp = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);
        if (callback != null)
        {
            // Cached only when a callback is given; a second download of one url that finishes
            // later replaces the entry.
            spriteDic[url] = sp;
            callback(sp);
        }
    }
}
