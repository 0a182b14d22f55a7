/*
 * Bootstrap component that stores itself in a static field and survives scene loads. In Start it
 * runs anti-addiction init, then ad SDK init, then analytics start and rewarded ad registration.
 * Anti-addiction success sets a public flag; failure shows a dialog that quits or retries. The
 * anti-addiction session is logged out on application quit.
 */
using UnityEngine;
using Umeng;
using UnityEngine.SceneManagement;

public class InterfaceManager : MonoBehaviour
{
    public static InterfaceManager interfaceManagerInsta;
    public string groMoreAppId_Android = string.Empty;
    public string groMoreRewardAdId_Android = string.Empty;
    public string admobRewardedId_iOS = string.Empty;
    public string umengId_Android = string.Empty;
    public string umengId_iOS = string.Empty;
    public string clientID = string.Empty;

    /// <summary>
    /// Guards the public InitAd so a second call neither restarts analytics nor reaches
    /// AdController's duplicate-registration error.
    /// </summary>
    private bool isInitAd;

    [HideInInspector]
    public bool isAntiAddictionUIKitSuccess;

    void Awake()
    {
        interfaceManagerInsta = this;
    }
    void Start()
    {
        DontDestroyOnLoad(gameObject);
        //初始化防沉迷
        DoAntiAddictionUIKitInit();

        //Initiate SDK initiate.
        if (groMoreAppId_Android != string.Empty)
        {
            AdController.adControllerInsta.InitSDK(groMoreAppId_Android);
        }
        else
        {
            // Only logs; InitAd below still runs.
            Debug.LogError("----------------groMoreAppId_Android不能为空");
        }
        InitAd();
    }

    //初始化各个平台和广告
    public void InitAd()
    {
        if (!isInitAd)
        {
            Analytics.StartWithAppKeyAndChannelId(umengId_Android, "");
            AdController.adControllerInsta.InitAd(enSDKType.GroMore, enAdType.Rewarded, string.Empty, groMoreRewardAdId_Android);
            isInitAd = true;
        }
    }

    public void DoAntiAddictionUIKitInit()
    {
        AndroidAdController.GetAdController().AntiAddictionUIKitInit(clientID, DoAntiAddictionUIKitSuccess, DoAntiAddictionUIKitInitFail);
    }
    public void DoAntiAddictionUIKitSuccess()
    {
        isAntiAddictionUIKitSuccess = true;
    }

    public void DoAntiAddictionUIKitInitFail()
    {
        DialogController.ShowDialog("苦逼的程序员：你这样我很难做的… 你不完成防沉迷实名认证我是不能让你玩儿游戏的，不然我会被抓的，呜呜呜……\r\n\r\n请完成防沉迷实名认证。", "退出游戏", "重新认证",
            (index) =>
            {
                // Index 0 is the first button label given above and quits; any other index reruns
                // init, so each further failure shows this dialog again.
                if (index == 0)
                {
                    Application.Quit();
                }
                else
                {
                    DoAntiAddictionUIKitInit();
                }
            });
    }

    void OnApplicationQuit()
    {
        AndroidAdController.GetAdController().AntiAddictionUIKitlogout();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void IntoNext()
    {
        SceneManager.LoadScene(1);

    }
}
