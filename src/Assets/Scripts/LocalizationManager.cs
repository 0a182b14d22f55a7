/*
 * Lazily builds a table from SystemLanguage to per-key strings and returns the entry for the
 * device language. Only a Chinese table is filled, and the same dictionary object is registered
 * under Chinese, ChineseSimplified and ChineseTraditional. Lookups fall back to English and then
 * to Chinese. Templates contain & markers that this class returns unreplaced.
 */
using System.Collections.Generic;
using UnityEngine;

public class LocalizationManager
{
    private static LocalizationManager localizationManagerInsta;
    public Dictionary<SystemLanguage, Dictionary<enStringEnum, string>> gameStrings = new Dictionary<SystemLanguage, Dictionary<enStringEnum, string>>();
    private LocalizationManager()
    {
        Dictionary<enStringEnum, string> chinese = new Dictionary<enStringEnum, string>();
        // Uses Unity rich text color tags, so a Text showing it needs rich text enabled to render
        // the colors rather than the raw tags.
        chinese.Add(enStringEnum.标题, "<color=#de10c8>六</color> <color=#f5b805>色</color> <color=#039340>谜</color> <color=#2a1771>盘</color>");
        chinese.Add(enStringEnum.可选关卡, "当前可选择第&关及以前的关卡");
        chinese.Add(enStringEnum.关卡数字, "第&关");
        chinese.Add(enStringEnum.目标图形, "目标图形");
        chinese.Add(enStringEnum.恭喜过关, "恭喜过关");
        chinese.Add(enStringEnum.用时, "用时:");
        chinese.Add(enStringEnum.下一关, "下一关");
        chinese.Add(enStringEnum.返回, "返 回");
        chinese.Add(enStringEnum.重新挑战, "重新挑战");
        chinese.Add(enStringEnum.重置进度, "重置进度");
        chinese.Add(enStringEnum.提示, "提示");
        chinese.Add(enStringEnum.提示开始内容, "完整观看一段15-30秒赞助商广告可获得本关提示，是否确认获取提示？");
        chinese.Add(enStringEnum.确定, "确  定");
        chinese.Add(enStringEnum.取消, "取  消");
        chinese.Add(enStringEnum.观看视频失败, "未完整观看赞助商广告，无法开启提示");
        chinese.Add(enStringEnum.无视频资源, "无视频资源，请确手机保网络正常");

        chinese.Add(enStringEnum.玩法, "玩法");
        chinese.Add(enStringEnum.玩法说明, "玩法说明");
        chinese.Add(enStringEnum.点击后, "点击后");
        chinese.Add(enStringEnum.我懂了, "我懂了");
        chinese.Add(enStringEnum.点击格子, "点击格子");
        chinese.Add(enStringEnum.点击可切换层, "点击可切换层");
        chinese.Add(enStringEnum.完成提示, "完成提示");
        chinese.Add(enStringEnum.完成提示内容, "苦逼的程序员非常感谢您的支持，点击开始按钮即可开始关卡提示。");
        chinese.Add(enStringEnum.开始, "开  始");
        chinese.Add(enStringEnum.层, "第&层");
        chinese.Add(enStringEnum.层数和点击, "&1/&2\r\n点击停止");

        // All three keys share one dictionary instance, so a change made through any key shows
        // under the others.
        gameStrings.Add(SystemLanguage.Chinese, chinese);
        gameStrings.Add(SystemLanguage.ChineseSimplified, chinese);
        gameStrings.Add(SystemLanguage.ChineseTraditional, chinese);
    }

    public static string GetGameString(enStringEnum stringEnum)
    {
        if (localizationManagerInsta == null)
        {
            localizationManagerInsta = new LocalizationManager();
        }
        SystemLanguage systemLanguage = Application.systemLanguage;
        // Example: a device set to Japanese or English has no entry, so the language becomes
        // English; English has no table either, so the next check switches to Chinese.
        if (!localizationManagerInsta.gameStrings.ContainsKey(systemLanguage) || !localizationManagerInsta.gameStrings[systemLanguage].ContainsKey(stringEnum))
        {
            systemLanguage = SystemLanguage.English;
        }

        if (!localizationManagerInsta.gameStrings.ContainsKey(systemLanguage))
        {
            systemLanguage = SystemLanguage.Chinese;
        }

        // If the Chinese table lacks stringEnum, the fallback still lands on Chinese and this
        // indexer throws KeyNotFoundException.
        return localizationManagerInsta.gameStrings[systemLanguage][stringEnum];
    }
}
