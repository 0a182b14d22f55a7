/*
 * Tests that play the game through Program.Run, just as console commands would, and then check the
 * fields of GameManager.I_gameManager. Each test loads its scene through the registered builders.
 * Because the scenes and the GameManager are shared by the whole process, the tests run one at a
 * time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

//一个进程一个世界，和 Unity 一样：测试一个一个跑
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    //从主菜单进入游戏，建好名为 name 的武将
    static GameManager Play(string name)
    {
        // The menu's InToGame loads the game scene. Loading rebuilds the buttons map, so the
        // second "click InToGame" reaches the game's own InToGame once the name is typed.
        Program.RegisterScenes();
        SceneManager.LoadScene(1);
        Program.Run("click InToGame");
        Program.Run("type " + name);
        Program.Run("click InToGame");
        return GameManager.I_gameManager;
    }

    //过年直到敌军出现
    static void UntilEnemies(GameManager game)
    {
        // Each click advances one year. In the year test below, enemies first appear when the year
        // reaches 188.
        while (game.thatheromon.childCount == 0)
        {
            Program.Run("click ChangDay");
        }
    }

    [Fact]
    public void MenuPlaysNormalOrHardGame()
    {
        Program.RegisterScenes();
        SceneManager.LoadScene(1);
        Program.Run("click OpenView");
        Assert.True(Object.FindObjectsOfType<MainMenu>()[0].howtoplaypanel.activeSelf);
        Program.Run("click CloseView");
        Assert.False(Object.FindObjectsOfType<MainMenu>()[0].howtoplaypanel.activeSelf);
        Program.Run("click InToHardGame");
        Assert.Equal(1, GameManager.I_gameManager.nandu);
        SceneManager.LoadScene(1);
        Program.Run("click InToGame");
        Assert.Equal(0, GameManager.I_gameManager.nandu);
    }

    [Fact]
    public void CharacterPanelSharesFortyPointsAndMakesYourHero()
    {
        // Deletes both keys so the run starts with no saved name and no ZhiDaoLe value.
        PlayerPrefs.DeleteKey("YourName");
        PlayerPrefs.DeleteKey("ZhiDaoLe");
        Program.RegisterScenes();
        SceneManager.LoadScene(2);
        GameManager game = GameManager.I_gameManager;
        Program.Run("click InToGame");
        Assert.True(game.startmon.activeSelf);
        Assert.Equal(0, game.myheromon.childCount);

        // Forty clicks of Addzhili spend all 40 points, taking 智力 to 100. One more Addwuli then
        // moves a point across: 武力 becomes 61, 智力 becomes 99, and 0 points remain.
        for (int i = 0; i < 40; i++)
        {
            Program.Run("click Addzhili");
        }
        Program.Run("click Addwuli");
        Assert.Equal("武力： 61", game.yourwulitext.text);
        Assert.Equal("智力： 99", game.yourzhilitext.text);
        Assert.Equal("剩余点数： 0", game.shengyutext.text);
        Program.Run("click AllWuLi");
        // AllWuLi puts all 40 points into 武力 from the 60/60 base, giving (100, 60).
        Assert.Equal((100, 60), (game.yourwuli, game.yourzhili));
        Program.Run("click FuWei");
        Assert.Equal((60, 60), (game.yourwuli, game.yourzhili));
        Assert.Equal("剩余点数： 40", game.shengyutext.text);
        Program.Run("click AllZhiLi");

        Program.Run("type 张三");
        Program.Run("click InToGame");
        SetHero hero = game.myheromon.GetChild(0).GetComponent<SetHero>();
        // With every point in 智力, the hero's name gets a trailing space, its type is 文 and its
        // power is 100.
        Assert.Equal(("张三 ", "文", 100), (hero.HeroName.text, hero.HeroType.text, hero._num));
        Assert.False(game.startmon.activeSelf);
        Assert.Equal("张三", PlayerPrefs.GetString("YourName"));
        Assert.True(game.howtoplayimage.gameObject.activeSelf);
        // The first click swaps in the second picture; the second click hides the panel.
        Program.Run("click ZhiDaoLe");
        Assert.Equal(game.howtoplay02, game.howtoplayimage.sprite);
        Program.Run("click ZhiDaoLe");
        Assert.False(game.howtoplayimage.gameObject.activeSelf);
    }

    [Fact]
    public void AYearFollowsItsPolicyAndWaitsForTheEnemiesToFall()
    {
        GameManager game = Play("张三");
        // Each policy button is followed by one ChangDay. The year moves from 184 to 185.
        Program.Run("click ZhengbingButton");
        Program.Run("click ChangDay");
        Assert.True(game.myArmyNum > 3000);
        Assert.Equal("公元185年", game.year.text);

        int power = game.myheromon.GetChild(0).GetComponent<SetHero>()._num;
        Program.Run("click JingLianButton");
        Program.Run("click ChangDay");
        Assert.True(game.myheromon.GetChild(0).GetComponent<SetHero>()._num > power);

        Program.Run("click ZhaoMuButton");
        Program.Run("click ChangDay");
        Assert.True(game.myheromon.childCount > 1);
        Assert.Equal(0, game.thatheromon.childCount);

        // In 188 enemies arrive, and the year stops advancing while they remain.
        Program.Run("click ChangDay");
        Assert.Equal("公元188年", game.year.text);
        Assert.True(game.thatheromon.childCount > 0);
        Program.Run("click ChangDay");
        Assert.Equal("公元188年", game.year.text);
    }

    [Fact]
    public void BattleRoutsTheLoserAndYourHeroBeatenEndsTheGame()
    {
        GameManager game = Play("张三");
        UntilEnemies(game);
        // Picking the same hero twice clears the selection.
        Program.Run("hero my 0");
        Program.Run("hero my 0");
        Assert.Null(game.whichSelected);

        SetHero enemy = game.thatheromon.GetChild(0).GetComponent<SetHero>();
        // Lowering the enemy's power forces your hero to win. The beaten card is removed, and the
        // text names both heroes with 阵亡.
        enemy._num = -1000;
        int enemies = game.thatheromon.childCount;
        Program.Run("hero my 0");
        Program.Run("hero enemy 0");
        Assert.Equal(enemies - 1, game.thatheromon.childCount);
        Assert.Contains("张三 ", game.downShowText.text);
        Assert.Contains(enemy.HeroName.text, game.downShowText.text);
        Assert.Contains("阵亡", game.downShowText.text);
        Assert.True(game.canSelected);

        UntilEnemies(game);
        // With the enemy picked first and given 1000 power, your only hero loses, and the end
        // panel appears with selection turned off.
        game.thatheromon.GetChild(0).GetComponent<SetHero>()._num = 1000;
        Program.Run("hero enemy 0");
        Program.Run("hero my 0");
        Assert.True(game.endpanel.activeSelf);
        Assert.False(game.canSelected);
    }

    [Fact]
    public void EndPanelRestartsOrGoesBackToTheMenu()
    {
        GameManager game = Play("张三");
        UntilEnemies(game);
        game.thatheromon.GetChild(0).GetComponent<SetHero>()._num = -1000;
        // Winning with an army of 0 still ends the game, after 4 years from 184 to 188.
        game.myArmyNum = 0;
        Program.Run("hero my 0");
        Program.Run("hero enemy 0");
        Assert.True(game.endpanel.activeSelf);
        Assert.StartsWith("存活4年", game.counttext.text);

        Program.Run("click Restart");
        Assert.False(game.endpanel.activeSelf);
        Assert.True(game.startmon.activeSelf);
        // Restart resets the year label, empties both columns and sets the army back to 3000.
        Assert.Equal("公元184年：", game.year.text);
        Assert.Equal((0, 0, 3000), (game.myheromon.childCount, game.thatheromon.childCount, game.myArmyNum));

        Program.Run("click InToGame");
        UntilEnemies(game);
        game.thatheromon.GetChild(0).GetComponent<SetHero>()._num = 1000;
        Program.Run("hero enemy 0");
        Program.Run("hero my 0");
        // The 击败数 count starts again at 0 after Restart.
        Assert.Contains("击败数： 0", game.counttext.text);
        Program.Run("click BackToManu");
        Assert.Single(Object.FindObjectsOfType<MainMenu>());
    }

    [Fact]
    public void MusicFadesInAndTheSoundButtonTurnsItOffAndOn()
    {
        GameManager game = Play("张三");
        // The music is at volume 1 once the game is entered.
        Assert.Equal(1, game.Bgaudio.volume);
        Program.Run("click StopSound");
        // StopSound stops the music and mutes the effects; a second click restores both.
        Assert.False(game.Bgaudio.isPlaying);
        Assert.Equal(0, game.audioSource.volume);
        Program.Run("click StopSound");
        Assert.True(game.Bgaudio.isPlaying);
        Assert.Equal(1, game.audioSource.volume);
    }
}
