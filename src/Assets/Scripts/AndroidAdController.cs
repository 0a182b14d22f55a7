/*
 * Lazily creates one MonoBehaviour on a new GameObject and bridges to the current Android
 * activity. It calls named Java methods for ad SDK init, ad loading and display, banner stop,
 * anti-addiction login and logout, and startup time. Callbacks passed to the anti-addiction and
 * rewarded video methods are kept in fields. The parameterless methods of the runtime callback
 * region run those callbacks, each skipping a null one. SwitchAccount clears the saved device
 * identifier and reruns anti-addiction init with the stored client ID and callbacks.
 */
using UnityEngine;
using System;


public class AndroidAdController : MonoBehaviour
{
    private static AndroidAdController csjAdControllerInsta;
    public AdCallBack doUserReward;
    public AdCallBack doNoUserReward;
    public AdCallBack doNoRewardVedioAd;
    private static AndroidJavaClass mJc;
    private static AndroidJavaObject mJo;

    private String userIdentifierKey = "userIdentifierKey";
    private string appId;
    private AdCallBack doAntiAddictionUIKitInitFail;
    private AdCallBack doAntiAddictionUIKitSuccess;
    private string clientID;

    public static AndroidAdController GetAdController()
    {
        if (csjAdControllerInsta == null)
        {
            GameObject go = new GameObject();
            go.name = "CSJAdController";
            // AddComponent runs Awake at once on this new active object, so mJo is already set
            // before the instance is returned and used.
            csjAdControllerInsta = go.AddComponent<AndroidAdController>();
        }
        return csjAdControllerInsta;
    }

    void Awake()
    {
        mJc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        mJo = mJc.GetStatic<AndroidJavaObject>("currentActivity");
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void AntiAddictionUIKitInit(string clientID, AdCallBack doAntiAddictionUIKitSuccess, AdCallBack doAntiAddictionUIKitInitFail)
    {
        this.clientID = clientID;
        this.doAntiAddictionUIKitSuccess = doAntiAddictionUIKitSuccess;
        this.doAntiAddictionUIKitInitFail = doAntiAddictionUIKitInitFail;

        // The identifier is written only when the key is missing, so later calls send the same
        // stored value until SwitchAccount deletes the key.
        if (!PlayerPrefs.HasKey(userIdentifierKey))
        {
            PlayerPrefs.SetString(userIdentifierKey, SystemInfo.deviceUniqueIdentifier);
            PlayerPrefs.Save();
        }
        string deviceIdentifier = PlayerPrefs.GetString(userIdentifierKey);

        mJo.Call("AntiAddictionUIKitInit", clientID, deviceIdentifier);
    }

    public void AntiAddictionUIKitlogout()
    {
        mJo.Call("AntiAddictionUIKitlogout");
    }

    public void InitSDK(string appId)
    {
        this.appId = appId;
        mJo.Call("InitSDK", appId);
    }
    public void InitAd(string adUnitId)
    {
        mJo.Call("InitAd", adUnitId);
    }
       

    public void ShowRewardVideoAd(AdCallBack doUserReward, AdCallBack doNoUserReward, AdCallBack doNoRewardVedioAd)
    {
        // Replaces any callbacks from an earlier request; DoRewardVerify, DoNotRewardVerify and
        // DoNoRewardVideoAd run whichever set was stored last.
        this.doUserReward = doUserReward;
        this.doNoUserReward = doNoUserReward;
        this.doNoRewardVedioAd = doNoRewardVedioAd;
        mJo.Call("ShowRewardVideoAd");
    }

   
    public void ShowInteractionAd()
    {
        mJo.Call("ShowInteractionAd");
    }

    public void ShowFullScreenAd()
    {
        mJo.Call("ShowFullScreenVideoAd");
    }

  

    public void StopBanner()
    {
        mJo.Call("StopBanner");
    }

    public long GetStartUpDateTime()
    {
        // Integer division by 1000 truncates, so a native value of 1999 returns 1.
        return mJo.Call<long>("GetStartUpTime") / 1000;
    }

    #region 运行时回调函数

    //防沉迷成功回调
    public void AntiAddictionUIKitLoginSuccess()
    {
        doAntiAddictionUIKitSuccess?.Invoke();
    }

    //防沉迷失败回调
    public void AntiAddictionUIKitInitFail()
    {
        doAntiAddictionUIKitInitFail?.Invoke();
    }

    //游客切换账号
    public void SwitchAccount()
    {
        PlayerPrefs.DeleteKey(userIdentifierKey);
        PlayerPrefs.Save();
        // Reruns init with the fields saved by the previous call; with the key gone, it stores
        // SystemInfo.deviceUniqueIdentifier again before calling native code.
        AntiAddictionUIKitInit(clientID, doAntiAddictionUIKitSuccess, doAntiAddictionUIKitInitFail);
    }

    //广告
    public void InitSDKSuccess()
    {
        Debug.Log("初始化广告SDK成功回调");
    }
    public void InitSDKFail()
    {
    }

    public void DoRewardVerify()
    {
        doUserReward?.Invoke();
    }

    public void DoNotRewardVerify()
    {
        doNoUserReward?.Invoke();

    }

    public void DoNoRewardVideoAd()
    {
        doNoRewardVedioAd?.Invoke();

    }
    #endregion
}
