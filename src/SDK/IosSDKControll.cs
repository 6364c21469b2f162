/*
 * Binds native functions linked into the iOS app binary through DllImport("__Internal") and pairs
 * each with a public wrapper that logs its arguments and calls the native function. Unlike the
 * Android controller there is no handle to check, so the wrappers call the native functions
 * directly with int arguments. Wrappers that take an Action store it in a callback field on
 * SDKTool._instan first, and the Is... methods that take a string turn a "true" or "false" reply
 * into the matching SDKTool._instan flag, so SDKTool._instan must be set before any of them run.
 */
using UnityEngine;

namespace SDK
{
    /// <summary>
    /// Unlike the Android controller this class is public; Ins creates the shared instance on first
    /// access.
    /// </summary>
    public class IosSDKControll
    {
        /// <summary>
        /// The public constructor also allows other instances, though all of them write to the same
        /// SDKTool._instan fields.
        /// </summary>
        private static IosSDKControll ins = null;
        public IosSDKControll() { }
        public static IosSDKControll Ins
        {
            get
            {
                if (ins == null)
                {
                    ins = new IosSDKControll();
                }
                return ins;
            }
        }
        /// <summary>
        /// "__Internal" makes the runtime look up init in the app executable itself, so a native
        /// function with that exact name and C linkage has to be compiled into the iOS build.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("__Internal")]
        static extern void init();
        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            Debug.Log("Ios...SDK初始化...");
            init();
        }
        /// <summary>
        /// Type, ad id and scene are passed as ints here, where the Android controller passes
        /// strings.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("__Internal")]
        static extern void showAd(int type,int adid, int sceneType);
        /// <summary>
        /// 显示广告
        /// </summary>
        public void ShowAd(int type,int adid, int sceneType, System.Action ac = null)
        {
            Debug.Log("ShowAd----> type:" + type + "  adid:" + adid + "  sceneType:" + sceneType);
            if (ac != null)
            {
                Debug.Log("添加回调....");
                // One ad callback slot is shared by the three ShowAd overloads: a newer call with
                // a callback replaces the waiting one, and null keeps it.
                SDKTool._instan.adCallback = ac;
            }
            showAd(type, adid, sceneType);
        }
        [System.Runtime.InteropServices.DllImport("__Internal")]
        static extern void showAd(int type, int adid);
        /// <summary>
        /// 显示广告
        /// </summary>
        public void ShowAd(int type, int adid, System.Action ac = null)
        {
            Debug.Log("ShowAd----> type:" + type + "  adid:" + adid);
            if (ac != null)
            {
                Debug.Log("添加回调....");
                SDKTool._instan.adCallback = ac;
            }
            showAd(type,adid);
        }
        [System.Runtime.InteropServices.DllImport("__Internal")]
        static extern void showAd(int type);
        /// <summary>
        /// 显示广告
        /// </summary>
        public void ShowAd(int type, System.Action ac = null)
        {
            Debug.Log("ShowAd----> type:" + type );
            if (ac != null)
            {
                Debug.Log("添加回调....");
                SDKTool._instan.adCallback = ac;
            }
            showAd(type);
        }
        [System.Runtime.InteropServices.DllImport("__Internal")]
        static extern void hideAd(int type,int sceneType);
        /// <summary>
        /// 关闭广告
        /// </summary>
        public void HideAd(int type,int sceneType)
        {
            Debug.Log("HideAd----> type:" + type + "  sceneType:" + sceneType);
            hideAd(type, sceneType);
        }
        [System.Runtime.InteropServices.DllImport("__Internal")]
        static extern void hideAd(int type);
        /// <summary>
        /// 关闭广告
        /// </summary>
        public void HideAd(int type)
        {
            Debug.Log("HideAd----> type:" + type );
            hideAd(type);
        }
        [System.Runtime.InteropServices.DllImport("__Internal")]
        static extern void pay(int type,int id);
        /// <summary>
        /// 支付
        /// </summary>      
        public void Pay(int type, int id, System.Action ac = null)
        {
            Debug.Log("Pay----> type:" + type + "  id:" + id);
            // The native pay call is made only inside this check, so Pay without a callback sends
            // nothing; with one, the earlier payment callback is replaced.
            if (ac != null)
            {
                Debug.Log("添加回调....");
                SDKTool._instan.payCallback = ac;
                pay(type,id);

            }
        }
        [System.Runtime.InteropServices.DllImport("__Internal")]
        static extern void login(int type);
        /// <summary>
        /// 登入
        /// </summary>      
        public void Login(int type)
        {
            Debug.Log("Login----> type:" + type);
            // Login and LoginOut forward only the type and keep no callback.
            login(type);
        }
        [System.Runtime.InteropServices.DllImport("__Internal")]
        static extern void loginOut(int type);
        /// <summary>
        /// 登出
        /// </summary> 
        public void LoginOut(int type)
        {
            Debug.Log("LoginOut----> type:" + type);
            loginOut(type);
        }
        [System.Runtime.InteropServices.DllImport("__Internal")]
        static extern void share(int type);
        /// <summary>
        /// 分享
        /// </summary>  
        public void Share(int type, System.Action ac)
        {
            Debug.Log("Share----> type:" + type);
            // Share here has no default for ac, unlike the Android Share; a null still skips
            // storing.
            if (ac != null)
            {
                Debug.Log("添加回调....");
                SDKTool._instan.shareCallback = ac;
            }
            share(type);
        }
        [System.Runtime.InteropServices.DllImport("__Internal")]
        static extern void invitationFriend(int type);
        /// <summary>
        /// 邀请
        /// </summary> 
        public void InvitationFriend(int type, System.Action ac)
        {
            Debug.Log("InvitationFriend----> type:" + type);
            if (ac != null)
            {
                Debug.Log("添加回调....");
                // Writes the same invitationFriendCallback slot that the Android controller uses.
                SDKTool._instan.invitationFriendCallback = ac;
            }
            invitationFriend(type);
        }
        /// <summary>
        /// The iOS statistics call takes only an id; there is no scene argument as on Android.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("__Internal")]
        static extern void uMStatistics(int id);
        /// <summary>
        /// 友盟统计
        /// </summary> 
        public void UMStatistics(int id)
        {
            Debug.Log("UMStatistics----> id:" + id);
            uMStatistics(id);
        }
        [System.Runtime.InteropServices.DllImport("__Internal")]
        static extern void adjustStatistics(int id);
        /// <summary>
        /// 萌推统计
        /// </summary> 
        public void AdjustStatistics(int id)
        {
            Debug.Log("AdjustStatistics----> id:" + id);
            adjustStatistics(id);
        }
        /// <summary>
        /// 跳转震动
        /// </summary>
        [System.Runtime.InteropServices.DllImport("__Internal")]
        static extern void vibrations();

        /// <summary>
        /// Takes no duration or on/off flag, unlike the Android Vibrations.
        /// </summary>
        public void Vibrations()
        {
            Debug.Log("Vibrations---->");
            vibrations();
        }
        /// <summary>
        /// 跳转商店
        /// </summary>
        [System.Runtime.InteropServices.DllImport("__Internal")]
        static extern void jumpShop(int type);
       
        public void JumpShop(int type)
        {
            Debug.Log("JumpShop---->  type：" + type);
            jumpShop(type);
        }
        /// <summary>
        /// 判断横幅回调
        /// </summary>
        public void IsBanner(string str)
        {
            Debug.Log("IsBanner----> str :" + str);
            // The comparison is exact and case-sensitive: "true" and "false" set the flag, and any
            // other text, including "True" or null, leaves it unchanged.
            if (str == "true")
            {
                SDKTool._instan.isBanner = true;
            }
            if (str == "false")
            {
                SDKTool._instan.isBanner = false;
            }
        }
        /// <summary>
        /// 判断插屏回调
        /// </summary>
        public void IsInterstitial(string str)
        {
            Debug.Log("IsInterstitial----> str :" + str);
            // Same rule as IsBanner, applied to the interstitial flag.
            if (str == "true")
            {
                SDKTool._instan.isInterstitial = true;
            }
            if (str == "false")
            {
                SDKTool._instan.isInterstitial = false;
            }
        }
        /// <summary>
        /// 判断视频回调
        /// </summary>
        public void IsVideo(string str)
        {
            Debug.Log("IsVideo----> str :" + str);
            if (str == "true")
            {
                SDKTool._instan.isVideo = true;
            }
            if (str == "false")
            {
                SDKTool._instan.isVideo = false;
            }
        }
        /// <summary>
        /// 判断全屏视频回调
        /// </summary>
        public void IsScreenVide(string str)
        {
            Debug.Log("IsScreenVide----> str :" + str);
            // Sets isScreenVide under the same "true"/"false" rule.
            if (str == "true")
            {
                SDKTool._instan.isScreenVide = true;
            }
            if (str == "false")
            {
                SDKTool._instan.isScreenVide = false;
            }
        }
        /// <summary>
        /// 判断显示FPS回调
        /// </summary>
        public void IsFPS(string str)
        {
            Debug.Log("IsFPS----> str :" + str);
            if (str == "true")
            {
                SDKTool._instan.isFPS = true;
            }
            if (str == "false")
            {
                SDKTool._instan.isFPS = false;
            }
        }
        /// <summary>
        /// 判断联网回调
        /// </summary>
        public void IsNetwork(string str)
        {
            Debug.Log("IsNetwork----> str :" + str);
            // Like the other string handlers it returns nothing; the new value is only visible
            // through SDKTool._instan.isNetwork.
            if (str == "true")
            {
                SDKTool._instan.isNetwork = true;
            }
            if (str == "false")
            {
                SDKTool._instan.isNetwork = false;
            }
        }
    }
}
