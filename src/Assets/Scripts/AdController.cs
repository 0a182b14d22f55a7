/*
 * Keeps one shared instance that records, per SDK type, which ad types have been initialized. It
 * forwards SDK init, ad init, show and banner-stop requests to AndroidAdController. For rewarded
 * video, it wraps the reward and no-ad callbacks with its own methods, which run the caller's
 * callback and then log an Umeng analytics event.
 */
using UnityEngine;
using Umeng;
using System.Collections.Generic;

public class AdController
{
    //单例类
    public static AdController adControllerInsta = new AdController();
    //设置一个Dictionary用来储存所有完成初始化的平台和广告，键为平台，值为类型列表
    private Dictionary<enSDKType, List<enAdType>> adDatas = new Dictionary<enSDKType, List<enAdType>>();
    //看视频奖励后回调函数
    private AdCallBack doUserReward;
    private AdCallBack doNoUserReward;
    //无广告后回调函数
    private AdCallBack doNoRewardVedioAd;

    public void RequestIDFA(AdCallBack doIDFA)
    {

    }

    //初始化SDK
    public void InitSDK(string appId)
    {
        //需要调用原生代码传入appId初始化SDK
        AndroidAdController.GetAdController().InitSDK(appId);
    }

    //初始化广告单元
    public void InitAd(enSDKType sdkType, enAdType adType, string appId, string adUnitId)
    {
        // Scans every SDK's list, so only one Banner can be registered across all SDK types; a
        // second Banner request logs an error and returns before any native call.
        if (adType == enAdType.Banner)
        {
            foreach (var item in adDatas)
            {
                if (item.Value.Contains(enAdType.Banner))
                {
                    Debug.LogError("Banner被重复初始化，只能选择一种Banner");
                    return;
                }
            }
        }
        //添加类型
        if (adDatas.ContainsKey(sdkType))
        {
            // For example, calling InitAd twice with the same sdkType and adType logs an error on
            // the second call and returns, so native InitAd runs once per pair; only adUnitId
            // reaches native code.
            if (adDatas[sdkType].Contains(adType))
            {
                Debug.LogError("重复初始化，sdkType=" + sdkType.ToString() + ",adType=" + adType.ToString());
                return;
            }
            else
            {
                adDatas[sdkType].Add(adType);
            }
        }
        else
        {
            adDatas.Add(sdkType, new List<enAdType>() { adType });
        }     

        //调用原生代码，传入adUnitId初始化具体类型的广告
        AndroidAdController.GetAdController().InitAd(adUnitId);
    }

    //互动广告
    public void ShowInterstitialAd()
    {
        AndroidAdController.GetAdController().ShowInteractionAd();
    }

    //新插全屏
    public void ShowFullScreenAd()
    {
        AndroidAdController.GetAdController().ShowFullScreenAd();
    }

    //激励视频
    public void ShowRewardBasedVideoAd(AdCallBack doUserReward, AdCallBack doNoUserReward, AdCallBack doNoRewardVedioAd)
    {
        this.doUserReward = doUserReward;
        this.doNoUserReward = doNoUserReward;
        this.doNoRewardVedioAd = doNoRewardVedioAd;
        // Each call replaces the callbacks held from the previous request. DoUserReward and
        // DoNoRewardVedioAd are passed so their analytics events fire, while doNoUserReward is
        // passed through unwrapped.
        AndroidAdController.GetAdController().ShowRewardVideoAd(DoUserReward, doNoUserReward, DoNoRewardVedioAd);
    }

    public void DoUserReward()
    {
        if (doUserReward != null)
        {
            doUserReward();
        }
        // The event is logged even when no callback was supplied.
        Analytics.Event("WanChengGuanKan");
    }

    public void DoNoAdmobRewardVedioAd()
    {
    }
    public void DoNoRewardVedioAd()
    {
        if (doNoRewardVedioAd != null)
        {
            doNoRewardVedioAd();
        }
        Analytics.Event("WuGuangGao");
    }

    public void StopBanner()
    {
        AndroidAdController.GetAdController().StopBanner();
    }
}
