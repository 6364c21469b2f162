/*
 * A MonoBehaviour that game code calls for SDK features and that holds their shared state: in
 * Awake it makes itself the static _instan and initializes the Android controller, and that
 * instance must exist before either controller runs. The string-typed request methods forward to
 * AndroidSDKControll.Ins, which writes availability flags and stores callbacks in the fields here.
 * Replies arrive as "true" or "false" strings in the Callback... methods, which run the stored
 * callback on success and clear the slot on either reply.
 */
using SDK;
using UnityEngine;
using UnityEngine.UI;

public class SDKTool:MonoBehaviour
{
    /// <summary>
    /// Set in Awake and null until then; if several SDKTool objects exist, the last one to wake
    /// replaces it.
    /// </summary>
    public static SDKTool _instan;//单例
    [Header("版本号")]
    public Text version;//版本号
    [Header("是否渠道退出")]
    public bool isExit = false;
    [Header("是否有视频")]
    public bool isVideo = false;
    [Header("是否有插屏")]
    public bool isInterstitial = false;
    [Header("是否有横幅")]
    public bool isBanner = false;
    [Header("是否有全屏视频")]
    public bool isScreenVide = false;
    [Header("是否显示FPS")]
    public bool isFPS = false;
    [Header("是否联网")]
    public bool isNetwork = false;
    /// <summary>
    /// Each callback kind has one slot: a new request with a callback replaces one still waiting,
    /// and a reply clears it.
    /// </summary>
    public System.Action adCallback;//广告回调
    public System.Action payCallback;//支付回调
    public System.Action shareCallback;//分享回调
    public System.Action invitationFriendCallback;//邀请回调
    [Header("玩家数据")]
    public string playerData = "-1";//玩家数据

    /// <summary>
    /// Filled by FirebaseStatistics on every call; FBStatistics has parameters with the same names,
    /// which hide these fields inside it.
    /// </summary>
    string selectLevel = string.Empty;
    string fireLevel = string.Empty;
    string speedLevel = string.Empty;
    string coinNumber = string.Empty;
    public void Awake()
    {
        // _instan is assigned first; every controller method that stores a callback or flag
        // reaches this object through it.
        _instan = this;
        AndroidSDKControll.Ins.Init();
    }
    public void Start()
    {


    }
    #region 广告控制
    /// <summary>
    /// 显示广告(安卓使用)
    /// </summary>
    public void ShowAd(string type, string adid, string sceneType, System.Action ac = null)
    {
        Debug.Log("ShowAd----> type :" + type + "  adid :" + adid + "  sceneType :" + sceneType);
        // Logs, then forwards; the controller logs the same arguments again and drops the request
        // if its Java handle is missing.
        AndroidSDKControll.Ins.ShowAd(type, adid, sceneType, ac);
    }
    /// <summary>
    /// 显示广告(安卓使用)
    /// </summary>
    public void ShowAd(string type, string adid, System.Action ac = null)
    {
        Debug.Log("ShowAd----> type :" + type + "  adid :" + adid);
        AndroidSDKControll.Ins.ShowAd(type, adid, ac);
    }
    /// <summary>
    /// 显示广告(安卓使用)
    /// </summary>
    public void ShowAd(string type, System.Action ac = null)
    {
        Debug.Log("ShowAd----> type :" + type);
        AndroidSDKControll.Ins.ShowAd(type, ac);
    }
    /// <summary>
    /// ios
    /// 显示广告
    /// </summary>
    /// <param name="type">0:Banner 1:Interstitial 2:Video</param>
    /// <param name="adid">广告Id</param>
    /// <param name="sceneType">场景1-32在奖励项</param>
    public void ShowAd(int type,int adid,int sceneType, System.Action ac = null)
    {
       
        Debug.Log("ShowAd----> type :" + type + "  adid :" + adid + "  sceneType :" + sceneType);
        
    }
    /// <summary>
    ///  ios
    /// 显示广告
    /// </summary>
    public void ShowAd(int type, int adid, System.Action ac = null)
    {
       
        Debug.Log("ShowAd----> type :" + type + "  adid :" + adid);
        
    }
    /// <summary>
    ///  ios
    /// 显示广告
    /// </summary>
    public void ShowAd(int type, System.Action ac = null)
    {
       
        Debug.Log("ShowAd----> type :" + type);
        
    }
    /// <summary>
    /// 关闭广告(安卓使用)
    /// </summary>
    public void HideAd(string type,string sceneType)
    {
        Debug.Log("HideAd----> type :" + type + "  sceneType:" + sceneType);
        // Forwards with no callback, so hiding an ad never touches a callback slot.
        AndroidSDKControll.Ins.HideAd(type, sceneType);
    }
    /// <summary>
    /// 关闭广告(安卓使用)
    /// </summary>
    public void HideAd(string type)
    {
        Debug.Log("HideAd----> type :" + type);
        AndroidSDKControll.Ins.HideAd(type);
    }
    /// <summary>
    ///  ios
    /// 关闭广告
    /// </summary>
    /// <param name="type">0:Banner 1:Interstitial 2:Video</param>
    /// <param name="sceneType">场景1-32在奖励项</param>
    public void HideAd(int type,int sceneType)
    {
        Debug.Log("HideAd----> type :" + type + "  sceneType:" + sceneType);
        
    }
    /// <summary>
    ///  ios
    /// 关闭广告
    /// </summary>
    public void HideAd(int type)
    {
        Debug.Log("HideAd----> type :" + type );
        
    }
    /// <summary>
    /// 支付(安卓使用)
    /// </summary>
    public void Pay(string type, int id, System.Action ac = null )
    {
        Debug.Log("Pay----> type :" + type +"  id:" +  id);
        // The controller sends the payment only when ac is not null, so calling Pay without a
        // callback sends nothing.
        AndroidSDKControll.Ins.Pay(type, id,ac);
    }
    /// <summary>
    /// ios
    /// 支付
    /// </summary>      
    public void Pay(int type, int id, System.Action ac = null)
    {
        Debug.Log("Pay----> type :" + type + "  id:" + id);
    }
    /// <summary>
    /// 登入(安卓使用)
    /// </summary>      
    public void Login(string type)
    {
        Debug.Log("Login----> type :" + type);
         // No callback is stored for login; CallbackIsLogin only logs, and CallbackLoginData only
         // stores the data string.
         AndroidSDKControll.Ins.Login(type);
    }
    /// <summary>
    /// ios
    /// 登入
    /// </summary>
    public void Login(int type)
    {
        Debug.Log("Login----> type :" + type);
    }
    /// <summary>
    /// 登出(安卓使用)
    /// </summary>
    public void LoginOut(string type)
    {
        Debug.Log("LoginOut----> type :" + type);
        AndroidSDKControll.Ins.LoginOut(type);
    }
    /// <summary>
    ///  ios
    /// 登出
    /// </summary>
    public void LoginOut(int type)
    {
        Debug.Log("LoginOut----> type :" + type);
    }
    /// <summary>
    /// 原生分享(安卓使用)
    /// </summary>  
    public void Share(string type ,System.Action ac = null)
    {
        Debug.Log("Share----> type :" + type);
        AndroidSDKControll.Ins.Share(type, ac);
    }
    /// <summary>
    /// ios
    /// 原生分享
    /// </summary>
    public void Share(int type, System.Action ac = null)
    {
        Debug.Log("Share----> type :" + type);
    }
    /// <summary>
    /// 邀请好友(安卓使用)
    /// </summary> 
    public void InvitationFriend(string type,System.Action ac)
    {
        Debug.Log("InvitationFriend----> type :" + type );
        // ac may be null; the controller then keeps whatever invitation callback is already
        // stored.
        AndroidSDKControll.Ins.InvitationFriend(type,ac);
    }
    /// <summary>
    /// ios
    /// 邀请好友
    /// </summary>
    public void InvitationFriend(int type, System.Action ac)
    {
        Debug.Log("InvitationFriend----> type :" + type );
    }
    /// <summary>
    /// 友盟统计(安卓使用)
    /// </summary> 
    public void UMStatistics(int id ,string scene)
    {
        Debug.Log("UMStatistics----> id :"+ id + "  scene:" + scene);
        AndroidSDKControll.Ins.UMStatistics(id, scene);
    }
    /// <summary>
    /// ios
    /// 友盟统计
    /// </summary>
    public void UMStatistics(int id)
    {
        Debug.Log("UMStatistics----> id :" + id);
    }
    /// <summary>
    /// 萌推统计(安卓使用)
    /// </summary> 
    public void AdjustStatistics(int id)
    {
        Debug.Log("AdjustStatistics----> id :" + id);
        AndroidSDKControll.Ins.AdjustStatistics(id);
    }
    /// <summary>
    /// firebase统计(安卓用)
    /// </summary>
    public void FirebaseStatistics(int id)
    {
        // Reads lvId, fireGrade, rateGrade and coinNum from AppData.Instance and converts each to
        // text with ToString before forwarding, so AppData.Instance must be set.
        selectLevel = AppData.Instance.lvId.ToString();
        fireLevel = AppData.Instance.fireGrade.ToString();
        speedLevel = AppData.Instance.rateGrade.ToString();
        coinNumber = AppData.Instance.coinNum.ToString();
        // Unlike the other request methods, this one logs nothing itself.
        AndroidSDKControll.Ins.FirebaseStatistics(id, selectLevel, fireLevel, speedLevel, coinNumber);
    }
    /// <summary>
    /// FB统计(安卓使用)
    /// </summary>
    public void FBStatistics(int id,string selectLevel, string fireLevel, string speedLevel, string coinNumber)
    {
        Debug.Log("FBStatistics----> selectLevel :" + selectLevel);
        // The parameters here are what the caller passes, not the fields filled by
        // FirebaseStatistics.
        AndroidSDKControll.Ins.FBStatistics(id, selectLevel,  fireLevel,  speedLevel,  coinNumber);
    }
    /// <summary>
    /// 退出(安卓使用)
    /// </summary> 
    public void Exit()
    {
        Debug.Log("Exit---->");
        AndroidSDKControll.Ins.Exit();
    }
    /// <summary>
    /// 判断退出(安卓使用)
    /// </summary> 
    public bool IsExit()
    {
        Debug.Log("Exit---->");
        // The controller stores the Java answer in isExit and also returns it; that return is
        // ignored and the field is read instead, which holds the same value or, without a Java
        // handle, the previous one.
        AndroidSDKControll.Ins.IsExit();
        return isExit;
    }
    /// <summary>
    /// 判断视频(安卓使用)
    /// </summary> 
    public bool IsVideo()
    {
        Debug.Log("IsVideo---->");
        AndroidSDKControll.Ins.IsVideo();
        // Each parameterless Is... method below uses the same query-then-read-field pattern.
        return isVideo;
    }
    /// <summary>
    /// ios
    /// 判断视频
    /// </summary> 
    public void IsVideo(string str)
    {
        Debug.Log("IsVideo----> str:" + str);
    }
    /// <summary>
    /// 判断插屏(安卓使用)
    /// </summary> 
    public bool IsInterstitial()
    {
        Debug.Log("IsInterstitial---->");
        AndroidSDKControll.Ins.IsInterstitial();
        return isInterstitial;
    }
    /// <summary>
    /// ios
    /// 判断插屏
    /// </summary> 
    public void IsInterstitial(string str)
    {
        Debug.Log("IsInterstitial----> str :" + str);
    }
    /// <summary>
    /// 判断横幅(安卓使用)
    /// </summary> 
    public bool IsBanner()
    {
        Debug.Log("IsBanner---->");
        AndroidSDKControll.Ins.IsBanner();
        return isBanner;
    }
    /// <summary>
    /// ios
    /// 判断横幅
    /// </summary> 
    public void IsBanner(string str)
    {
        Debug.Log("IsBanner---->"+str);
    }
    /// <summary>
    /// 判断全屏视频(安卓使用)
    /// </summary> 
    public bool IsScreenVide()
    {
        Debug.Log("IsScreenVide---->");
        AndroidSDKControll.Ins.IsScreenVide();
        return isScreenVide;
    }
    /// <summary>
    /// ios
    /// 判断全屏视频
    /// </summary> 
    public void IsScreenVide(string str)
    {
        Debug.Log("IsScreenVide----> str:" + str);
    }
    /// <summary>
    /// 判断FPS(安卓使用)
    /// </summary> 
    public bool IsFPS()
    {
        Debug.Log("IsFPS---->");
        AndroidSDKControll.Ins.IsFPS();
        return isFPS;
    }
    /// <summary>
    /// ios
    /// 判断FPS
    /// </summary> 
    public void IsFPS(string str)
    {
        Debug.Log("IsFPS----> str:" + str);
    }
    /// <summary>
    /// 判断联网(安卓使用)
    /// </summary> 
    public bool IsNetwork()
    {
        Debug.Log("IsNetwork---->");
        AndroidSDKControll.Ins.IsNetwork();
        return isNetwork;
    }
    /// <summary>
    /// ios
    /// 判断联网
    /// </summary> 
    public void IsNetwork(string str)
    {
        Debug.Log("IsNetwork----> str：" + str);
    }
    /// <summary>
    /// app商店链接跳转(安卓使用)
    /// </summary>
    public void JumpShop(string type)
    {
        Debug.Log("JumpShop----> type：" + type);
        AndroidSDKControll.Ins.JumpShop(type);
    }
    /// <summary>
    /// ios
    /// app商店链接跳转
    /// </summary>
    public void JumpShop(int type)
    {
        Debug.Log("JumpShop----> type：" + type);
    }
    /// <summary>
    /// off-Api 跳转APK
    /// </summary>
    public void JumpApk()
    {
        Debug.Log("JumpApk---->");
        AndroidSDKControll.Ins.JumpApk();
    }
    /// <summary>
    /// off-Api 震动
    /// </summary>
    public void Vibrations(int time = 100, bool isVibrations = true)//震动
    {
        // Defaults are 100 and true; nothing is logged here, because the controller logs the call.
        AndroidSDKControll.Ins.Vibrations(time, isVibrations);
    }
    /// <summary>
    /// 获取app版本
    /// </summary>
    public void GetAppVersion()
    {
        Debug.Log("GetAppVersion---->");
        // The version appears only in the version Text; nothing is returned.
        AndroidSDKControll.Ins.GetAppVersion();
    }
    #endregion
    #region  安卓回调
    /// <summary>
    ///  广告播放回调
    /// </summary>
    public void CallbackAd(string str)
    {
        if (str == "true")
        {
            // _instan.adCallback and adCallback are the same field whenever this object is
            // _instan.
            if (_instan.adCallback != null)
            {
                _instan.adCallback();
            }
            // The slot is cleared after the call, so a callback that stores a new ad callback
            // while running loses it here; if the callback throws, this line is skipped and the
            // slot keeps it.
            adCallback = null;
            Debug.Log("广告播放成功---->");
        }
        // Any reply other than "true" or "false", including null, changes nothing.
        if (str == "false")
        {
            _instan.adCallback = null;
            Debug.Log("广告播放失败---->");
        }
    }
    /// <summary>
    /// 玩家支付回调
    /// </summary>
    public void CallbackPay(string str)
    {
        if (str == "true")
        {
            // There is no null check here: a "true" with no stored callback throws
            // NullReferenceException, which also skips clearing the slot.
            payCallback();
            payCallback = null;
            Debug.Log("玩家支付成功---->");
        }
        if (str == "false")
        {
            // A failed payment drops the callback without calling it.
            payCallback = null;
            Debug.Log("玩家支付失败---->");
        }
    }
    /// <summary>
    /// 玩家用户数据回调
    /// </summary>
    public void CallbackLoginData(string data)
    {
        // Stored as given, with no parsing; null or empty also replaces "-1".
        playerData = data;
    }
    /// <summary>
    /// 玩家分享回调
    /// </summary>
    public void CallbackShare(string str)
    {
        if (str == "true")
        {
            // This handler checks for null, unlike the pay and invitation handlers, so a "true"
            // with no stored callback is only logged.
            if (shareCallback != null)
            {
                shareCallback();
            }
            shareCallback = null;
            Debug.Log("玩家分享成功---->");
        }
        if (str == "false")
        {
            shareCallback = null;
            Debug.Log("玩家分享失败---->");
        }
    }
    /// <summary>
    /// 玩家登录回调
    /// </summary>
    public void CallbackIsLogin(string str)
    {
        // Login replies are only logged; no state changes.
        if (str == "true")
        {
            Debug.Log("玩家登陆成功---->");
        }
        if (str == "false")
        {
            Debug.Log("玩家登陆失败---->");
        }
    }
    /// <summary>
    /// 玩家邀请回调
    /// </summary>
    public void CallbackInvitationFriend(string str)
    {
        if (str == "true")
        {
            // As in CallbackPay, a "true" with no stored invitation callback throws
            // NullReferenceException.
            invitationFriendCallback();
            invitationFriendCallback = null;
            Debug.Log("玩家邀请成功---->");
        }
        if (str == "false")
        {
            invitationFriendCallback = null;
            Debug.Log("玩家邀请失败---->");
        }
    }
    #endregion
}
