// Stand-in for Unity's Android bridge (AndroidJavaClass, AndroidJavaObject) and for the game's Android
// activity with its GroMore ad SDK and TapTap anti-addiction (real-name) SDK, which can't run here.
// A Java class name finds the C# class of the same full name below. The activity answers as
// UnitySendMessage does, with a message to the CSJAdController object. No real-name verification can be
// made here, so the anti-addiction check always fails.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        internal object javaObject;

        public void Call(string methodName, params object[] args)
        {
            Call<object>(methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return (T)javaObject.GetType().GetMethod(methodName).Invoke(javaObject, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        readonly Type javaClass;

        public AndroidJavaClass(string className)
        {
            javaClass = Type.GetType(className);
        }

        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new()
        {
            return new T { javaObject = javaClass.GetField(fieldName).GetValue(null) };
        }
    }
}

namespace com.unity3d.player
{
    public class UnityPlayer
    {
        public static MainActivity currentActivity = new MainActivity();

        //发消息给场景里这个名字的物体
        public static void UnitySendMessage(string gameObjectName, string methodName, string message)
        {
            GameObject.Find(gameObjectName).SendMessage(methodName);
        }
    }

    public class MainActivity
    {
        readonly long startUpTime = DateTimeOffset.Now.ToUnixTimeMilliseconds();
        readonly List<string> adUnits = new List<string>();

        static void Answer(string methodName)
        {
            UnityPlayer.UnitySendMessage("CSJAdController", methodName, "");
        }

        //这里做不了实名认证：防沉迷初始化总是失败
        public void AntiAddictionUIKitInit(string clientID, string userIdentifier)
        {
            Debug.Log("防沉迷: 无法实名认证 clientID=" + clientID);
            Answer("AntiAddictionUIKitInitFail");
        }

        public void AntiAddictionUIKitlogout()
        {
            Debug.Log("防沉迷: 退出登录");
        }

        public void InitSDK(string appId)
        {
            Debug.Log("GroMore: 初始化 appId=" + appId);
            Answer(appId == "" ? "InitSDKFail" : "InitSDKSuccess");
        }

        public void InitAd(string adUnitId)
        {
            Debug.Log("GroMore: 加载广告单元 " + adUnitId);
            adUnits.Add(adUnitId);
        }

        public void ShowRewardVideoAd()
        {
            if (adUnits.Count == 0)
            {
                Answer("DoNoRewardVideoAd");
                return;
            }
            Debug.Log("GroMore: 播放激励视频");
            Answer("DoRewardVerify");
        }

        public void ShowInteractionAd()
        {
            Debug.Log("GroMore: 显示插屏广告");
        }

        public void ShowFullScreenVideoAd()
        {
            Debug.Log("GroMore: 显示全屏视频广告");
        }

        public void StopBanner()
        {
            Debug.Log("GroMore: 关闭横幅广告");
        }

        public long GetStartUpTime()
        {
            return startUpTime;
        }
    }
}
