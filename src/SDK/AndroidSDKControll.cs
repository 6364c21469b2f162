/*
 * Forwards game requests for ads, payment, login, sharing, invites, statistics, exit, store jumps,
 * vibration and version lookup to static methods of one Java class, reached through an
 * AndroidJavaClass handle held by a lazily created shared instance. Init has to run first: until
 * it sets jc, the request methods only log and return, and the boolean queries return whatever
 * SDKTool._instan already holds. Methods taking an Action store it in a callback field on
 * SDKTool._instan before the Java call, and the boolean queries write the Java answer into
 * SDKTool._instan flags, so SDKTool._instan must be set before any of them run.
 */
using UnityEngine;

namespace SDK
{
    /// <summary>
    /// No access modifier, so the class is internal to its assembly; callers reach it through Ins.
    /// </summary>
    class AndroidSDKControll
    {
        /// <summary>
        /// Handle to the Java controller class; null until Init, and every method below checks it
        /// before calling into Java.
        /// </summary>
        AndroidJavaClass jc;
        /// <summary>
        /// Shared instance behind Ins; the public constructor still allows separate instances, each
        /// with its own jc that stays null until that instance's Init runs.
        /// </summary>
        private static AndroidSDKControll ins = null;
        public AndroidSDKControll() { }
        public static AndroidSDKControll Ins
        {
            get
            {
                if (ins == null)
                {
                    ins = new AndroidSDKControll();
                }
                return ins;
            }
        }
        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            Debug.Log("初始化安卓sdk....");
            // Unity looks the Java class up by this fully qualified name; calling Init again
            // replaces jc with a new handle.
            jc = new AndroidJavaClass("com.cloud.sdk.controls.SDKController");
        }
        /// <summary>
        /// 显示广告
        /// </summary>
        public void ShowAd(string type,string adid,string sceneType, System.Action ac = null)
        {
            Debug.Log("ShowAd----> type :" + type + "  adid :" + adid + "  sceneType :" + sceneType);
            // Guard used before every Java call: without Init the request is dropped after this
            // log, and any callback passed in is not stored.
            if (jc == null) {
                Debug.Log("控制器为空....");
                return;
            }
            if (ac != null) {
                Debug.Log("添加回调....");
                // There is a single ad callback slot: a newer ShowAd with a callback replaces one
                // still waiting, and passing null leaves the previous one in place for the next ad
                // result.
                SDKTool._instan.adCallback = ac;
            }
            // Unity picks the Java method by name and by the types of the arguments, so this
            // three-string call and the two- and one-string calls below each need a matching
            // showAd on the Java side.
            jc.CallStatic("showAd",type, adid, sceneType);
        }
        /// <summary>
        /// 显示广告
        /// </summary>
        public void ShowAd(string type, string adid, System.Action ac = null)
        {
            Debug.Log("ShowAd----> type :" + type + "  adid :" + adid);
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            if (ac != null)
            {
                Debug.Log("添加回调....");
                SDKTool._instan.adCallback = ac;
            }
            // Same flow as the three-argument overload, without the scene value.
            jc.CallStatic("showAd", type, adid);
        }
        /// <summary>
        /// 显示广告
        /// </summary>
        public void ShowAd(string type, System.Action ac = null)
        {
            Debug.Log("ShowAd----> type :" + type);
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            if (ac != null)
            {
                Debug.Log("添加回调....");
                SDKTool._instan.adCallback = ac;
            }
            // Only the type is sent; the callback rule is the same as above.
            jc.CallStatic("showAd", type);
        }

        /// <summary>
        /// 关闭广告
        /// </summary>
        public void HideAd(string type, string sceneType)
        {
            Debug.Log("HideAd----> type :" + type + "  sceneType" + sceneType);
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            // HideAd sends the type and scene and stores no callback.
            jc.CallStatic("hideAd", type, sceneType);
        }
        /// <summary>
        /// 关闭广告
        /// </summary>
        public void HideAd(string type)
        {
            Debug.Log("HideAd----> type :" + type);
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            // One-argument hideAd for callers with no scene value.
            jc.CallStatic("hideAd", type);
        }
        /// <summary>
        /// 支付
        /// </summary>  
        public void Pay(string type, int id, System.Action ac = null)
        {
            Debug.Log("Pay----> type :" + type + "  id :" + id);
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            // The Java pay call sits inside this check, so Pay with a null callback logs and
            // returns without sending a payment request; a non-null callback replaces any earlier
            // one still waiting.
            if (ac != null)
            {
                Debug.Log("添加回调....");
                SDKTool._instan.payCallback = ac;
                jc.CallStatic("pay", type, id);
            }
        }
        /// <summary>
        /// 登入
        /// </summary>      
        public void Login(string type)
        {
            Debug.Log("Login----> type :" + type);
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            // Login stores no callback, unlike ShowAd or Pay.
            jc.CallStatic("login", type);
        }
        /// <summary>
        /// 登出
        /// </summary>    
        public void LoginOut(string type)
        {
            Debug.Log("LoginOut----> type :" + type);
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            jc.CallStatic("loginOut", type);
        }
        /// <summary>
        /// 分享
        /// </summary>  
        public void Share(string type, System.Action ac = null)
        {
            Debug.Log("Share----> type :" + type);
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            if (ac != null)
            {
                Debug.Log("添加回调....");
                // The share slot works like the ad one: replaced on each call that passes a
                // callback, kept when null is passed.
                SDKTool._instan.shareCallback = ac;
            }
            jc.CallStatic("share",type);
        }
        /// <summary>
        /// 邀请
        /// </summary> 
        public void InvitationFriend(string type, System.Action ac)
        {
            Debug.Log("InvitationFriend----> type :" + type);
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            // ac has no default value here, but null is still accepted and leaves the stored
            // invitation callback unchanged.
            if (ac != null)
            {
                Debug.Log("添加回调....");
                SDKTool._instan.invitationFriendCallback = ac;
            }
            jc.CallStatic("invitationFriend", type);
        }
        /// <summary>
        /// 友盟统计
        /// </summary> 
        public void UMStatistics(int id,string scene)
        {
            Debug.Log("UMStatistics----> id :" + id + "  scene :" + scene);
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            // The id and scene go to Java unchanged; no range check is made on id.
            jc.CallStatic("uMStatistics", id, scene);
        }
        /// <summary>
        /// 萌推统计
        /// </summary> 
        public void AdjustStatistics(int id)
        {
            Debug.Log("AdjustStatistics----> id :" + id);
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            jc.CallStatic("adjustStatistics", id);
        }
        /// <summary>
        /// firebase统计
        /// </summary> 
        public void FirebaseStatistics(int id,string selectLevel, string fireLevel, string speedLevel, string coinNumber)
        {
            Debug.Log("FirebaseStatistics----> id :" + id);
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            // The four strings are forwarded as they are, empty or null included; only id appears
            // in the log.
            jc.CallStatic("firebaseStatistics", id, selectLevel, fireLevel, speedLevel, coinNumber);
        }
        /// <summary>
        /// FB统计
        /// </summary> 
        public void FBStatistics(int id, string selectLevel, string fireLevel, string speedLevel, string coinNumber)
        {
            Debug.Log("fBStatistics----> id :" + id);
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            // Same argument order as FirebaseStatistics, but a different Java method,
            // fBStatistics.
            jc.CallStatic("fBStatistics", id, selectLevel, fireLevel, speedLevel, coinNumber);
        }
        /// <summary>
        /// 退出
        /// </summary> 
        public void Exit()
        {
            Debug.Log("Exit---->");
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            // The Java method is named doExit.
            jc.CallStatic("doExit");
        }
        /// <summary>
        /// 判断退出
        /// </summary> 
        public bool IsExit()
        {
            if (jc != null)
            {
                // The Java boolean is stored on SDKTool._instan first, so the field and the return
                // value below agree.
                SDKTool._instan.isExit = jc.CallStatic<bool>("isExit");
                Debug.Log("IsExit---->" + SDKTool._instan.isExit);
            }
            else {
                // With no handle the Java query is skipped and the method returns the flag's
                // current value, which is false unless set earlier or in the Inspector.
                Debug.Log("控制器为空....");
            }
            return SDKTool._instan.isExit;
        }
        /// <summary>
        /// 判断横幅
        /// </summary> 
        public bool IsBanner()
        {
            if (jc != null)
            {
                // Same store-then-return pattern as IsExit; each query writes its own flag.
                SDKTool._instan.isBanner = jc.CallStatic<bool>("isBanner");
                Debug.Log("IsBanner---->" + SDKTool._instan.isBanner);
            }
            else
            {
                Debug.Log("控制器为空....");
            }
            return SDKTool._instan.isBanner;
        }
        /// <summary>
        /// 判断插屏
        /// </summary> 
        public bool IsInterstitial()
        {
            if (jc != null)
            {
                SDKTool._instan.isInterstitial = jc.CallStatic<bool>("isInterstitial");
                Debug.Log("IsInterstitial---->" + SDKTool._instan.isInterstitial);
            }
            else
            {
                Debug.Log("控制器为空....");
            }
            return SDKTool._instan.isInterstitial;
        }
        /// <summary>
        /// 判断视频
        /// </summary> 
        public bool IsVideo()
        {
            if (jc != null)
            {
                SDKTool._instan.isVideo = jc.CallStatic<bool>("isVideo");
                Debug.Log("IsVideo---->" + SDKTool._instan.isVideo);
            }
            else
            {
                Debug.Log("控制器为空....");
            }
            return SDKTool._instan.isVideo;
        }
        /// <summary>
        /// 判断全屏视频
        /// </summary> 
        public bool IsScreenVide()
        {
            if (jc != null)
            {
                // The Java method is isScreenVideo, while the C# method and the SDKTool flag are
                // spelled isScreenVide.
                SDKTool._instan.isScreenVide = jc.CallStatic<bool>("isScreenVideo");
                Debug.Log("IsScreenVide---->" + SDKTool._instan.isScreenVide);
            }
            else
            {
                Debug.Log("控制器为空....");
            }
            return SDKTool._instan.isScreenVide;
        }
        /// <summary>
        /// 判断显示FPS
        /// </summary> 
        public bool IsFPS()
        {
            if (jc != null)
            {
                SDKTool._instan.isFPS = jc.CallStatic<bool>("isFPS");
                Debug.Log("IsFPS---->" + SDKTool._instan.isFPS);
            }
            else
            {
                Debug.Log("控制器为空....");
            }
            return SDKTool._instan.isFPS;
        }
        /// <summary>
        /// 判断联网
        /// </summary> 
        public bool IsNetwork()
        {
            if (jc != null)
            {
                // The Java method queried here is getIsNetwork.
                SDKTool._instan.isNetwork = jc.CallStatic<bool>("getIsNetwork");
                Debug.Log("IsNetwork---->" + SDKTool._instan.isNetwork);
            }
            else
            {
                Debug.Log("控制器为空....");
            }
            return SDKTool._instan.isNetwork;
        }
        /// <summary>
        /// 跳转商店
        /// </summary>
        public void JumpShop(string type)
        {
            Debug.Log("JumpShop----> type:" + type);
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            jc.CallStatic("jumpShop",type);
        }
        /// <summary>
        /// 跳转APK
        /// </summary>
        public void JumpApk()
        {
            Debug.Log("JumpApk---->");
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            jc.CallStatic("jumpApk");
        }
        /// <summary>
        /// 跳转震动
        /// </summary>
        public void Vibrations(int time, bool isVibrations)
        {
            Debug.Log("Vibrations---->");
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            // Sends the duration and the on/off flag to the Java method getVibrations; SDKTool
            // supplies 100 and true as defaults.
            jc.CallStatic("getVibrations", time, isVibrations);
        }
        /// <summary>
        /// 获取app版本号
        /// </summary>
        public void GetAppVersion()
        {
            if (jc == null)
            {
                Debug.Log("控制器为空....");
                return;
            }
            // The version comes back only through SDKTool._instan.version, so that Text must be
            // assigned in the Inspector or this line throws NullReferenceException.
            SDKTool._instan.version.text = jc.CallStatic<string>("getAppVersion");
            Debug.Log("GetAppVersion---->" + SDKTool._instan.version.text);
        }
    }
}
