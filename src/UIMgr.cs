/*
 * Registers the layers and dialogs found under two scene roots. It also keeps prefab tables from
 * Resources for ids that are not in the scene. It shows one layer at a time and stacks dialogs by
 * sibling order. It holds run-wide values that RunIngLayer reads and writes (coins, revive count,
 * progress) and sequences the start of a run. AnimBack is a coroutine that calls back when a named
 * Animation clip stops. Coins are read from AppData on enable and written back on disable and
 * after every change.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIMgr : MonoSingleton<UIMgr> {
    [SerializeField]
    private Transform _layerRoot;

    [SerializeField]

    private Transform _dlgRoot;

    private BaseLayer _showLayer;



    [Header("可以复活的次数")] public int rebornNum = 1;

    [Header("头顶的钻石")] public GameObject diamondInfo;

    [Header("boos受到的攻击数量")] public float boosHit;

    [Header("是否已经过关了")] public bool SuccessGame;

    [Header("金币数量")] public int coinNum = 1;
    [Header("主界面金币数量显示")]public Text _coinNumShow;
    [Header("结算界面进步数量显示")] public Text _resultCoinNum;
    [Header("本局游戏获得金币数量")] public int getCoinNum;

    [Header("当前关卡进度")]public float sliderValue;
    private void OnEnable()
    {
        coinNum = AppData.Instance.coinNum;
    }

    private void OnDisable()
    {
        AppData.Instance.coinNum = coinNum;
    }
    private void Start()
    {
      
        // Totals above 1000 show thousands plus one truncated hundreds digit: 2350 gives 2.3K and
        // 1999 gives 1.9K. Exactly 1000 prints 1000.
        if (coinNum>1000)
        {
            int thousands = coinNum / 1000;
            int hundreds = (coinNum % 1000) / 100;
            _coinNumShow.text = thousands.ToString() + "." + hundreds.ToString() + "K";
            _resultCoinNum.text = thousands.ToString() + "." + hundreds.ToString() + "K";
        }else
        {
            _coinNumShow.text = coinNum.ToString();
            _resultCoinNum.text = coinNum.ToString();
        }

        diamondInfo.SetActive(false);
        // ShowLayer finds nothing until LoadUI has registered the scene layers.
        StartCoroutine(LoadUI());
    }
    public void OpenSetDlg()
    {
        MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Btn);
        ShowDlg(Enums.DlgId.DlgSet);
    }
    /// <summary>
    /// Live layer instances by id, from the scene or instantiated from prefabs.
    /// </summary>
    private Dictionary<Enums.LayerId,BaseLayer> _layers = new Dictionary<Enums.LayerId, BaseLayer>();

    private Dictionary<Enums.DlgId, BaseDlg> _dlgs = new Dictionary<Enums.DlgId, BaseDlg>();

    /// <summary>
    /// Dialogs in the order they were shown; the last entry is the topmost.
    /// </summary>
    private readonly List<BaseDlg> _showDlgs = new List<BaseDlg>();

    /// <summary>
    /// Prefab tables used when an id has no live instance yet.
    /// </summary>
    private Dictionary<Enums.LayerId, GameObject> _layerDic = new Dictionary<Enums.LayerId, GameObject>();

    private Dictionary<Enums.DlgId, GameObject> _dlgDic = new Dictionary<Enums.DlgId, GameObject>();

    public IEnumerator LoadUI()
    {
        // Scene layers are deactivated and registered. The first one found for an id wins, and
        // later duplicates are ignored.
        foreach (var layer in _layerRoot.GetComponentsInChildren<BaseLayer>(true))
        {
            if (!_layers.ContainsKey(layer.id))
            {
                layer.gameObject.SetActive(false);
                _layers.Add(layer.id, layer);
            }
        }

        // The splash appears right after the scene layers are registered. Dialogs and prefab
        // tables load on later frames, one step per yield.
        ShowLayer(Enums.LayerId.LayerSplash);
        yield return null;

        foreach (var dlg in _dlgRoot.GetComponentsInChildren<BaseDlg>(true))
        {
            if (!_dlgs.ContainsKey(dlg.id))
            {
                dlg.transform.position = Vector3.zero;
                dlg.gameObject.SetActive(false);
                _dlgs.Add(dlg.id, dlg);
            }
        }
        yield return null;

        GameObject[] layerPrefabs = Resources.LoadAll<GameObject>("Prefabs/UIs/Layers");
        foreach (GameObject layerPrefab in layerPrefabs)
        {
            // Every layer prefab must carry a BaseLayer. An id already live in the scene still
            // gets a prefab entry, but ShowLayer uses the live instance.
            Enums.LayerId id = layerPrefab.GetComponent<BaseLayer>().id;
            if (!_layerDic.ContainsKey(id))
            {
                _layerDic.Add(id, layerPrefab);
            }
        }
        yield return null;

        GameObject[] dlgPrefabs = Resources.LoadAll<GameObject>("Prefabs/UIs/Dlgs");
        foreach (GameObject dlgPrefab in dlgPrefabs)
        {
            Enums.DlgId id = dlgPrefab.GetComponent<BaseDlg>().id;
            if (!_dlgDic.ContainsKey(id))
            {
                _dlgDic.Add(id, dlgPrefab);
            }
        }
        yield return null;
    }

    public void ShowLayer(Enums.LayerId id ,object obj = null)
    {
        // The current layer is hidden before the lookup, so an unknown id logs an error and leaves
        // no layer shown.
        if (_showLayer != null)
        {
            _showLayer.OnHide();
            _showLayer = null;
        }

        if (_layers.ContainsKey(id))
        {
            _layers[id].OnShow(obj);
            _showLayer = _layers[id];
        }
        else if (_layerDic.ContainsKey(id))
        {
            // The instance is cached in _layers, so later shows reuse it instead of instantiating
            // again.
            BaseLayer layer = GameObject.Instantiate(_layerDic[id], _layerRoot).GetComponent<BaseLayer>();
            _layers.Add(id, layer);
            layer.transform.SetParent(_layerRoot);
            layer.OnShow(obj);
            _showLayer = layer;
        }
        else
        {
            Debug.LogError("Not Find Layer:" + id);
        }
    }

    public void HideLayer(Enums.LayerId id = Enums.LayerId.LayerNone, bool destroy = false)
    {
        // With LayerNone, whichever layer is current gets hidden. With an explicit id, that layer
        // is hidden and _showLayer is cleared only if it was the current one.
        if (id == Enums.LayerId.LayerNone && _showLayer != null)
        {
            _showLayer.OnHide();
            if (destroy)
            {
                _layers.Remove(_showLayer.id);
                Destroy(_showLayer.gameObject);
            }
            _showLayer = null;
        }
        else if (_layers.ContainsKey(id))
        {
            if (_showLayer == _layers[id])
            {
                _showLayer = null;
            }
            _layers[id].OnHide();
            if (destroy)
            {
                // A destroyed layer is rebuilt from its prefab on the next ShowLayer, if its id is
                // in _layerDic.
                Destroy(_layers[id].gameObject);
                _layers.Remove(id);
            }
        }
    }

    public void ShowDlg(Enums.DlgId id,object obj = null)
    {
        if (_dlgs.ContainsKey(id))
        {
            _dlgs[id].OnShow(obj);
            // UGUI draws later siblings on top, so the dialog goes right after the last shown one,
            // or to index 0 if none is shown.
            if (_showDlgs.Count == 0)
            {
                _dlgs[id].transform.SetSiblingIndex(0);
            }
            else
            {
                _dlgs[id].transform.SetSiblingIndex(_showDlgs[_showDlgs.Count - 1].transform.GetSiblingIndex() + 1);
            }
            _showDlgs.Add(_dlgs[id]);
        }
        else if (_dlgDic.ContainsKey(id))
        {
            BaseDlg dlg = GameObject.Instantiate(_dlgDic[id], _dlgRoot).GetComponent<BaseDlg>();
            dlg.transform.SetParent(_dlgRoot);
            _dlgs.Add(id, dlg);
            dlg.OnShow(obj);
            if (_showDlgs.Count == 0)
            {
                dlg.transform.SetSiblingIndex(0);
            }
            else
            {
                dlg.transform.SetSiblingIndex(_showDlgs[_showDlgs.Count - 1].transform.GetSiblingIndex() + 1);
            }
            _showDlgs.Add(_dlgs[id]);
        }
        else
        {
            Debug.LogError("Not Find Dlg:" + id);
        }
    }

    public void DelDlg(Enums.DlgId id = Enums.DlgId.DlgNone, bool destroy = false)
    {
        // With no id, entries are popped from the top until an active dialog is found. Inactive
        // ones are dropped from the list along the way, and the active one is hidden.
        if(id == Enums.DlgId.DlgNone)
        {
            BaseDlg dlg = null;
            for (int i = _showDlgs.Count - 1; i >= 0; i--)
            {
                if (_showDlgs[i].gameObject.activeSelf)
                {
                    dlg = _showDlgs[i];
                    _showDlgs.RemoveAt(i);
                    break;
                }
                else
                {
                    _showDlgs.RemoveAt(i);
                    continue;
                }
            }
            if (dlg != null)
            {
                dlg.OnHide();
                if (destroy)
                {
                    Destroy(dlg.gameObject);
                    _dlgs.Remove(dlg.id);
                }
            }
        }
        else
        {
            // The id must be in _showDlgs; otherwise FindIndex returns -1 and the indexer throws.
            int index = _showDlgs.FindIndex(obj => obj.id == id);
            BaseDlg dlg = _showDlgs[index];
            _showDlgs[index].OnHide();
            _showDlgs.RemoveAt(index);
            if (destroy)
            {
                Destroy(dlg.gameObject);
                _dlgs.Remove(id);
            }
        }

    }

    public bool IsShowDlg()
    {
        // Find returns the first active dialog or null, and UnityEngine.Object's implicit bool
        // conversion turns that into the result.
        return _showDlgs.Find(obj =>
        {
            if (obj.gameObject.activeSelf)
            {
                return true;
            }
            else
            {
                return false;
            }
        });
    }

    public T GetLayer<T>(Enums.LayerId id) where T:BaseLayer 
    {
        if (_layers.ContainsKey(id))
        {
            return _layers[id] as T;
        }
        return null;
    }

    public T GetDlg<T>(Enums.DlgId id) where T : BaseDlg 
    {
        // Searches only the shown dialogs, unlike GetLayer, which searches every cached layer. A
        // mismatched T also yields null.
        BaseDlg dlg = _showDlgs.Find(item => item.id == id);
        return dlg == null ? null : dlg as T;
    }

    /// <summary>
    /// 显示或隐藏钻石信息
    /// </summary>
    /// <param name="showOrHide"></param>
    public void ShowDiamondInfo(bool showOrHide)
    {
        if (showOrHide)
        {
            diamondInfo.SetActive(true);
        }else
        {
            diamondInfo.SetActive(false);
        }
    }

    /// <summary>
    /// Polls IsPlaying every frame. If the clip is not playing when the coroutine starts, act runs
    /// at once on that first step.
    /// </summary>
    public IEnumerator AnimBack(Animation anim, string animName, System.Action act = null)
    {
        while (true)
        {
            if (anim.IsPlaying(animName))
            {
                yield return null;
            }else
            {
                if (act!=null)
                {
                    act();
                }
                break;
            }
        }
    }

    /// <summary>
    /// 进入游戏开始进度
    /// </summary>
    public void StatGame()
    {
        StartCoroutine(Game());

    }
    IEnumerator Game()
    {
        // Clears the boss hit count, then after one second switches to the run layer, starts the
        // player moving, and plays the take-off sound 0.5 s later.
        boosHit = 0;

        yield return new WaitForSeconds(1f);
        MonoSingleton<Player>.Instance.moveStep = 0;
        ShowDiamondInfo(false);
        ShowLayer(Enums.LayerId.LayerRunIng);
        MonoSingleton<Player>.Instance.moveBool = true;
        MonoSingleton<Player>.Instance.rotationBoolUp = true;
        PlayTakeOff();
    }

    /// <summary>
    /// 播放起飞音效
    /// </summary>
    public void PlayTakeOff()
    {
        StartCoroutine(timeOut());
    }

    IEnumerator timeOut()
    {
        yield return new WaitForSeconds(0.5f);
        MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.TakeOff);
    }

    /// <summary>
    /// 计算并显示金币数量
    /// </summary>
    public void ChangeCoinNum(int num)
    {
        // num can be negative, such as the revive cost of -120. The label format matches Start,
        // and the total is saved to AppData straight away.
        coinNum += num;
        if (coinNum > 1000)
        {
            int thousands = coinNum / 1000;
            int hundreds = (coinNum % 1000) / 100;
            _coinNumShow.text = thousands.ToString() + "." + hundreds.ToString() + "K";
            _resultCoinNum.text = thousands.ToString() +"."+hundreds.ToString()+ "K";
        }
        else
        {
            _coinNumShow.text = coinNum.ToString();
            _resultCoinNum.text = coinNum.ToString();
        }

        AppData.Instance.coinNum = coinNum;
    }
}
