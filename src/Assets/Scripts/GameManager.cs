/*
 * Runs the whole turn-based war game from one MonoBehaviour: the start panel where the player
 * spends stat points and names a hero, one policy chosen per year, generation of own and enemy
 * heroes as children of two container RectTransforms, and one-on-one fights between a selected own
 * hero and a selected enemy hero. A year advances through ChangDay, which applies the chosen
 * policy, increments yearnum and calls MakeEnemys. It only does this once the enemy container is
 * empty. Each fight runs through CompareHero, which calls Battle and then KillArmy. Army counts,
 * yearnum, kill, the two selection fields and the growing log in downShowText are shared by nearly
 * every method. ShowEndPanel ends a run, and Restart leads back through ReSetPlayers to the start
 * panel.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public class GameManager : MonoBehaviour
{
    public AudioSource Bgaudio;
    /// <summary>
    /// Index 0 is played by the button handlers, Restart and ReSetPlayers; index 1 is played when
    /// Battle starts.
    /// </summary>
    public AudioClip[] myaudio;
    public AudioSource audioSource;
    public Sprite howtoplay02;
    public Image howtoplayimage;
    /// <summary>
    /// Page counter for the how-to-play image: ZhiDaoLe swaps to the second sprite while this is 0
    /// and hides the image after that.
    /// </summary>
    public int howint;
    public InputField inputField;
    public GameObject onEnemy;
    /// <summary>
    /// Assigned in Awake after InitGame has run, so it stays null until this component's Awake has
    /// executed.
    /// </summary>
    public static GameManager I_gameManager;
    public GameObject heroPrefab;
    public RectTransform[] buttons;
    /// <summary>
    /// whichSelected is the own hero and thatSelected the enemy hero of the pending fight;
    /// CompareHero and Battle read both without null checks, and DestroyHero or a surrender clears
    /// both to null.
    /// </summary>
    public SetHero whichSelected;
    public SetHero thatSelected;
    /// <summary>
    /// Zenject fills these four RectTransforms by Id when it injects this component; JianTou is the
    /// marker that MoveJianTou, MoveThatJianTou and HideJiantou reposition.
    /// </summary>
    [Inject(Id = "JianTou")]
    public RectTransform JianTou;
    /// <summary>
    /// Own heroes are the children of myheromon and enemy heroes the children of thatheromon;
    /// HasHero, Battle, AddLevel and ChangDay read the child lists, and each hero added or removed
    /// changes the container height by 170.
    /// </summary>
    [Inject(Id = "HeroMon")]
    public RectTransform myheromon{ get; set; }
    [Inject(Id = "ThatMon")]
    public RectTransform thatheromon { get; set; }
    /// <summary>
    /// Slid horizontally by the three policy buttons to sit under the chosen one.
    /// </summary>
    [Inject(Id = "Gou")]
    public RectTransform gouzi { get; set; }
    /// <summary>
    /// myArmyNum falls in KillArmy and ends the game once it is below zero; thatArmyNum is set by
    /// MakeEnemys and reduced in Battle.
    /// </summary>
    public int myArmyNum;
    public int thatArmyNum;
    public Text myArmyText;
    public Text thstArmyText;
    public Text downShowText;
    public Text year;
    /// <summary>
    /// Difficulty read from PlayerPrefs "NanDu"; it widens the random range in Battle by 10 per
    /// step, and a value of 1 makes generated heroes whose name is already on the board get a
    /// random name instead.
    /// </summary>
    public int nandu;
    public Text yournametytext;
    public Text yourwulitext;
    public Text yourzhilitext;
    /// <summary>
    /// Both stats start at 60, and with the 40 spare points in shengyu they always sum to 160 on
    /// the start panel.
    /// </summary>
    public int yourwuli;
    public int yourzhili;
    public Text shengyutext;
    public GameObject startmon;
    /// <summary>
    /// Spare stat points left on the start panel; FuWei and ReSetPlayers restore 40.
    /// </summary>
    int shengyu=40;
    /// <summary>
    /// Current year, starting at 184; most formulas use yearnum - 184 as the number of years
    /// played.
    /// </summary>
    int yearnum=184;
    /// <summary>
    /// Enemy heroes destroyed in Battle; a surrendering enemy hero does not count.
    /// </summary>
    int kill;
    public GameObject endpanel;
    public Text chijitext;
    public Text counttext;
    public Text endreason;
    public bool isaudio = true;
    /// <summary>
    /// Set to false while CompareHero animates a fight and back to true once one of the two heroes
    /// is removed or changes sides.
    /// </summary>
    public bool canSelected = true;
    /// <summary>
    /// Policy applied by ChangDay: 1 from ZhaoMuButton, 2 from ZhengbingButton, any other value
    /// runs AddLevel (3 from JingLianButton).
    /// </summary>
    public int zhengce = 1;
    /// <summary>
    /// Reads the difficulty, which is 0 when it was never stored, resets counters and labels,
    /// publishes the instance, and loads the Hero prefab from Resources that every Make* method
    /// instantiates.
    /// </summary>
    private void Awake()
    {
        nandu = PlayerPrefs.GetInt("NanDu");
        InitGame();
        I_gameManager = this;
        heroPrefab = Resources.Load("Prefabs/Hero") as GameObject;
    }
    private void Start()
    {
        // Starts the music fade-in and refills the name field from the last name saved by
        // InToGame.
        PlayBGMusic();
        if (PlayerPrefs.HasKey("YourName"))
        {
            inputField.text = PlayerPrefs.GetString("YourName");
        }
        year.text = "公元" + yearnum.ToString() +"年：";
    }
    public void InitGame()
    {
        // Starting values for a new run: 3000 own soldiers, no enemy soldiers, and both player
        // stats at 60.
        myArmyNum = 3000;
        thatArmyNum = 0;
        myArmyText.text = "我军人数： " + myArmyNum.ToString();
        thstArmyText.text = "敌军人数： " +thatArmyNum.ToString();
        downShowText.text = "公元184年：";
        yourwuli = 60;
        yourzhili = 60;
    }
    public string RandomName()
    {
        // Joins one entry of Static.name1 with one of Static.name2; both indices come from
        // Random.Range with an exclusive upper bound.
        int name1= Random.Range(0, Static.name1.Length);
        int name2 = Random.Range(0, Static.name1.Length);
        return Static.name1[name1] + Static.name2[name2];
    }
    //生成随机名字的武将
    public SetHero MakeElseHero()
    {
        // The four Make* factories share one pattern: instantiate the prefab under a side's
        // container, initialise it, mark its side with isMyHero, and grow that container by 170.
        // This one creates an own "WuJiang" with a random name and a value of 66 to 96, because
        // the int Random.Range excludes 97.
        GameObject hero =
          Instantiate(heroPrefab, myheromon);
        SetHero setHero = hero.GetComponent<SetHero>();
        setHero.InitHero(RandomName(), "WuJiang", Random.Range(66, 97));
        setHero.isMyHero = true;
        myheromon.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, myheromon.sizeDelta.y + 170);
        return setHero;
    }
    //生成指定名字的武将
    public SetHero MakeAHero(string _name, string _type, int _num)
    {
        // Same as MakeElseHero but with a caller-given name, type and value; GaoYiGe and InToGame
        // use it.
        GameObject hero =
          Instantiate(heroPrefab, myheromon);
        SetHero setHero = hero.GetComponent<SetHero>();
        setHero.InitHero(_name, _type, _num);
        setHero.isMyHero = true;
        myheromon.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, myheromon.sizeDelta.y + 170);
        return setHero;
    }
    //生成对方随机名字的武将
    public SetHero MakeAThatElseHero()
    {
        // Enemy-side version of MakeElseHero, placing the hero under thatheromon with isMyHero
        // false.
        GameObject hero =
          Instantiate(heroPrefab, thatheromon);
        SetHero setHero = hero.GetComponent<SetHero>();
        setHero.InitHero(RandomName(), "WuJiang", Random.Range(66, 97));
        setHero.isMyHero = false;
        thatheromon.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, thatheromon.sizeDelta.y + 170);
        return setHero;
    }
    //生成对方指定名字的武将
    public SetHero MakeAThatHero(string _name,string _type,int _num)
    {
        // Enemy-side version of MakeAHero; MakeAEnemy uses it.
        GameObject hero =
          Instantiate(heroPrefab, thatheromon);
        SetHero setHero = hero.GetComponent<SetHero>();
        setHero.InitHero(_name, _type,_num);
        setHero.isMyHero = false;
        thatheromon.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, thatheromon.sizeDelta.y + 170);
        return setHero;
    }
    //移动尖头
    public void MoveJianTou()
    {
        // Puts the marker on the selected own hero and requires whichSelected to be set.
        JianTou.transform.position = whichSelected.transform.position;
    }
    /// <summary>
    /// Puts the marker on the selected enemy hero and requires thatSelected to be set.
    /// </summary>
    public void MoveThatJianTou()
    {
        JianTou.transform.position = thatSelected.transform.position;
    }
    //隐藏尖头
    public void HideJiantou()
    {
        // Moves the marker out of both hero containers by re-parenting it under the main camera,
        // then places it far off to the left at x = -1000.
        JianTou.transform.SetParent(Camera.main.transform);
        JianTou.transform.position = new Vector2(-1000, 0);
    }
    //消失武将
    public void DestroyHero(SetHero setHero)
    {
        // The marker is moved away first so it does not remain parented to anything being
        // destroyed. Unity's Destroy takes effect at the end of the frame, so the container's
        // childCount still includes this hero for the rest of the current call.
        HideJiantou();
        Destroy(setHero.gameObject);

        whichSelected = null;
        thatSelected = null;
        canSelected = true;
    }
    //战斗
     public IEnumerator CompareHero()
    {
        // Blocks new selections, shakes both heroes for 0.5 s with DOTween (strength 40, vibrato
        // 10, fade out), and waits 0.75 s so the shake has finished before the result is applied.
        // KillArmy runs after Battle in every case, including when Battle has opened the end
        // panel.
        canSelected = false;
        whichSelected.transform.DOShakePosition(0.5f, 40, 10,90f,false,true);
        thatSelected.transform.DOShakePosition(0.5f, 40, 10,90f,false,true);
        yield return new WaitForSeconds(0.75f);
        Battle();
        KillArmy();
       
    }
    //胜利文本
    public string wujiangString()
    {
        // Picks one of seven victory phrases for a "WuJiang" winner; Random.Range(0,7) yields 0 to
        // 6, so every case can come up.
        switch (Random.Range(0,7))
        {
            case 0:
                return " 击溃 ";
            case 1:
                return " 重创 ";
            case 2:
                return " 大败 ";
            case 3:
                return " 夜袭敌营，大胜 ";
            case 4:
                return " 直捣敌方中军，击败 ";
                case 5:
                return " 小胜 "; 
            case 6:
                return " 轻取 ";
            default : return "";
                
        }
    }
    //败北武将文本
    public string beiwujiangString()
    {
        // Seven defeat phrases that Battle appends after "被" and the enemy hero's name when the
        // enemy is a "WuJiang".
        switch (Random.Range(0, 7))
        {
            case 0:
                return " 击溃";
            case 1:
                return " 重创";
            case 2:
                return " 大败";
            case 3:
                return " 夜袭大营，而败北";
            case 4:
                return " 中军大破 战败";
            case 5:
                return " 击败";
            case 6:
                return " 击败";
            default: return "";

        }
    }
    //击败敌人谋士文本
    public string moushiString()
    {
        // Victory phrase for a winner that is not a "WuJiang"; Random.Range(0,5) yields 0 to 4.
        switch (Random.Range(0, 5))
        {
            case 0:
                return " 使用火攻之法，击溃 ";
            case 1:
                return " 使离间之计，大败 ";
            case 2:
                return " 使用奇门阵法，击败 ";
            case 3:
                return " 偷袭 大胜";
            case 4:
                return " 利用地形优势，大胜 ";
            case 5:
                return " 强军袭营，胜 ";
            case 6:
                return " 险胜 ";
            default: return "";

        }
    }
    //败北的谋士的文本
    public string beimoushiString()
    {
        // Defeat phrase used when the enemy hero is not a "WuJiang"; the pick also lies in 0 to 4.
        switch (Random.Range(0, 5))
        {
            case 0:
                return " 使用火攻之法，击溃";
            case 1:
                return " 使离间之计，败北";
            case 2:
                return " 使用奇门阵法，击败";
            case 3:
                return " 偷袭,大胜";
            case 4:
                return " 利用地形，大败";
            case 5:
                return " 袭营，败北";
            case 6:
                return " 大败";
            default: return "";

        }
    }
    //战斗环节
    public void Battle()
    {
        //打的音效
        audioSource.PlayOneShot(myaudio[1]);
        // Resolves a fight as a roll: the own hero wins when the value difference plus 50 is at
        // least a random number in [0, 78 + 10*nandu). For example, with nandu 1, values 80
        // against 70 give 60, so 61 of the 88 possible rolls (0 to 60) are wins.
        int compare = whichSelected._num - thatSelected._num;
        int rand = Random.Range(0, 78+nandu*10);
        if (compare + 50 >= rand)
        {
            //消灭对方的武将一部分士兵
            thatArmyNum-= thatArmyNum/ thatheromon.childCount;
            thstArmyText.text = "敌军人数：" + thatArmyNum.ToString();
            //赢了的话5%概率投降
            if(Random.Range(0, 20) == 1)
            {
                if (whichSelected._type == "WuJiang")
                {
                    downShowText.text += "\n"+ whichSelected.HeroName.text + wujiangString() + thatSelected.HeroName.text +
                        "，并招降敌将 " + thatSelected.HeroName.text;
                }
                else
                {
                    downShowText.text += "\n" + whichSelected.HeroName.text + moushiString() + thatSelected.HeroName.text +
                        "，并招降敌将 " + thatSelected.HeroName.text;
                }
                HideJiantou();
                // Moving the hero under myheromon switches its side for HasHero, AddLevel and
                // ChangDay's empty check, so the enemy container shrinks at the end of this branch
                // and the own container grows here.
                thatSelected.transform.SetParent(myheromon.transform);
                thatSelected.isMyHero = true;
                whichSelected = null;
                thatSelected = null;
                canSelected = true;
                myheromon.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, myheromon.sizeDelta.y + 170);
            }
            else
            {
                if (whichSelected._type == "WuJiang")
                {
                    downShowText.text += "\n" + whichSelected.HeroName.text + wujiangString() + thatSelected.HeroName.text +
                        ", " + thatSelected.HeroName.text + "败走";
                }
                else
                {
                    downShowText.text += "\n" + whichSelected.HeroName.text + moushiString() + thatSelected.HeroName.text +
                        ", " + thatSelected.HeroName.text + "败走";
                }
                // The hero is destroyed and added to kill only in the non-surrender case.
                DestroyHero(thatSelected);
                kill++;
            }
            // Runs for both win outcomes, because the enemy container loses one child either way.
            thatheromon.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, thatheromon.sizeDelta.y - 170);

        }
        else
        {
            //消灭对方的一部分士兵
            thatArmyNum = thatArmyNum- thatArmyNum / Random.Range(10, 20);
            thstArmyText.text = "敌军人数：" + thatArmyNum.ToString();
            // Losing with the player's own hero ends the run at once, before any log line is
            // written and before that hero is removed.
            if (IsYourHero(whichSelected))
            {
                ShowEndPanel();
                return;
            }
            if (thatSelected._type == "WuJiang")
            {
                downShowText.text += "\n"+ whichSelected.HeroName.text + " 被 " + thatSelected.HeroName.text+ beiwujiangString();
            }
            else
            {
                downShowText.text += "\n" + whichSelected.HeroName.text + " 被 " + thatSelected.HeroName.text + beimoushiString();
            }
            DestroyHero(whichSelected);
            myheromon.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, myheromon.sizeDelta.y - 170);

        }
    }
    //判断修改类型
    public string WuJiangOrMouShi(int num)
    {
        // Static.HeroWuLi and Static.HeroZhiLi are read as parallel arrays by hero index; a tie
        // counts as "MouShi".
        if(Static.HeroWuLi[num]> Static.HeroZhiLi[num])
        {
            return "WuJiang";
        }
        return "MouShi";
    }
    //判断添加的数字
    public int wujiangnum(int num)
    {
        // Returns the larger of the two stats for that index, taking zhili on a tie, so it agrees
        // with WuJiangOrMouShi.
        if (Static.HeroWuLi[num] > Static.HeroZhiLi[num])
        {
            return Static.HeroWuLi[num];
        }
        return Static.HeroZhiLi[num];
    }
    //判断是否有这个人
    public bool HasHero(string _name)
    {
        // Compares against the displayed name text of every hero on both sides. Player heroes
        // created by InToGame carry a trailing space, so they only match a name that also ends in
        // a space.
        for (int i = 0; i < myheromon.childCount; i++)
        {
            if(_name== myheromon.GetChild(i).GetComponent<SetHero>().HeroName.text)
            {
                return true;
            }
        }
        for (int i = 0; i < thatheromon.childCount; i++)
        {
            if (_name == thatheromon.GetChild(i).GetComponent<SetHero>().HeroName.text)
            {
                return true;
            }
        }
        return false;
    }
    //生成一个名将
    public bool GaoYiGe()
    {
        // Creates one own named hero whose value and equipment grow with the years played. For
        // example, in year 200, (200-184)/8 = 2, so armour and weapon levels are each 2 or 3. Both
        // are capped at 9 in addnum, so a level pair of 2 and 3 adds 15 to the base stat.
        int randomName = Random.Range(0, Static.HeroName.Length - 1);
        int randomJia = (yearnum - 184) / 8 + Random.Range(0, 2);
        int randomWuqi = (yearnum - 184) / 8 + Random.Range(0, 2);
        int addnum = 0;
        if (randomJia < 10)
        {
            addnum += randomJia;
        }
        else
        {
            addnum += 9;
        }
        if (randomWuqi < 10)
        {
            addnum += randomWuqi;
        }
        else
        {
            addnum += 9;
        }
        SetHero setHero;
        // Only on difficulty 1 is a name already present on either side replaced by a random one;
        // on other difficulties duplicates can appear.
        if (HasHero(Static.HeroName[randomName])&& nandu==1)
        {
            setHero = MakeElseHero();
        }
        else
        {
            setHero = MakeAHero(Static.HeroName[randomName], WuJiangOrMouShi(randomName), wujiangnum(randomName) + 3 * addnum);
        }
        // A level of 10 or more is stored as 10 and shown as a randomly named top item instead of
        // a numbered one, the same rule UpDateAHero applies at level 10.
        if (randomJia < 10)
        {
            setHero.jia = randomJia;
            if (setHero._type == "WuJiang")
            {
                setHero.HeroEquip.text = "(" + setHero.jia.ToString() + "级盔甲）";
            }
            else
            {
                setHero.HeroEquip.text = "(" + setHero.jia.ToString() + "级布袍）";
            }
        }
        else
        {
            setHero.jia = 10;
            if (setHero._type == "WuJiang")
            {
                setHero.HeroEquip.text = "(" + wujiangjia();
            }
            else
            {
                setHero.HeroEquip.text = "(" + moushijia();
            }
        }

        if (randomWuqi < 10)
        {
            setHero.wuqi = randomWuqi;
            if (setHero._type == "WuJiang")
            {
                setHero.HeroWeapen.text = "(" + setHero.wuqi.ToString() + "级长枪）";
            }
            else
            {
                setHero.HeroWeapen.text = "(" + setHero.wuqi.ToString() + "级羽扇）";
            }
        }
        else
        {
            setHero.wuqi = 10;
            if (setHero._type == "WuJiang")
            {
                setHero.HeroWeapen.text = "(" + wujiangwuqi();
            }
            else
            {
                setHero.HeroWeapen.text = "(" + moushiwuqi();
            }
        }
        // The result is true on every path, so callers that test for false never see it.
        return true;
    }
    //随机增加一个名将
    public void RandomHeroes()
    {
        // rand lies in 0 to 99: 0 to 49 creates one hero, 50 to 89 two, and 90 to 99 three.
        int rand = Random.Range(0, 100);
        if (rand < 50)
        {
            //50%的概率增加一个武将
            if (!GaoYiGe())
            {
                downShowText.text += "\n谁都没招募到";
            }
        }
        else if (rand < 90)
        {
            bool hasOne = GaoYiGe();
            bool hasTwo = GaoYiGe();
            //40%的概率生成两个
            if (!hasOne && hasTwo)
            {
                downShowText.text += "\n谁都没招募到";
            }

        }
        else
        {
            //全部生成
            bool hasOne = GaoYiGe();
            bool hasTwo = GaoYiGe();
            bool hasThree = GaoYiGe();
            if (!hasOne && hasTwo && !hasThree)
            {
                downShowText.text += "\n谁都没招募到";
            }
        }
    }
    //招募政策
    public void ZhaoMuButton()
    {
        // The three policy buttons each play the click sound, slide gouzi to their button over 0.5
        // s and store their policy number; the effect happens only at the next ChangDay.
        audioSource.PlayOneShot(myaudio[0]);
        gouzi.DOMoveX(buttons[0].position.x, 0.5f);
        zhengce = 1;
    }
    //征兵政策
    public void ZhengbingButton()
    {
        audioSource.PlayOneShot(myaudio[0]);
        gouzi.DOMoveX(buttons[1].position.x, 0.5f);
        zhengce = 2;
    }
    //精练政策
    public void JingLianButton()
    {
        audioSource.PlayOneShot(myaudio[0]);
        gouzi.DOMoveX(buttons[2].position.x, 0.5f);
        zhengce = 3;
    }
    //改变一届
    public void ChangDay()
    {
        audioSource.PlayOneShot(myaudio[0]);
        // The year only advances once every enemy hero is gone, so a press while enemies remain
        // just plays the sound.
        if (thatheromon.childCount == 0)
        {
            downShowText.text = "";
            // The log is cleared and reset to a 200-unit height each year, undoing the growth that
            // KillArmy added.
            downShowText.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 200f);
            if (zhengce == 1)
            {
                RandomHeroes();
            }
            else if(zhengce == 2)
            {
                AddArmy();
            }
            else
            {
                AddLevel();
            }
            yearnum++;
            year.text = "公元" + yearnum.ToString() + "年";
            downShowText.text += "\n公元" + yearnum.ToString() + "年：";
            // Enemies are generated after yearnum has been incremented, so they use the new year.
            MakeEnemys();
        }
    }
    #region 开始面板
    //进入游戏
    public void InToGame()
    {
        audioSource.PlayOneShot(myaudio[0]);
        // An empty name stops here, leaving the start panel open.
        if (yournametytext.text.Length<1)
        {
            
            return;
        }
        string _type;
        int _num;
        // A tie between the stats goes to the else branch, where _type is "" and zhili is used as
        // the value. The trailing space added to the name is the one IsYourHero expects.
        if (yourwuli>yourzhili)
        { 
            _type = "WuJiang";
            _num = yourwuli;
        }
        else
        {
            _type = "";
            _num = yourzhili;
        }
        MakeAHero(yournametytext.text + " ",_type,_num);
        startmon.SetActive(false);
        // The name is saved so Start can refill it and IsYourHero can recognise the player's hero.
        // The tutorial flag "ZhiDaoLe" makes the how-to-play image appear only on the first game
        // ever.
        PlayerPrefs.SetString("YourName", inputField.text);
        if (!PlayerPrefs.HasKey("ZhiDaoLe"))
        {
            howtoplayimage.gameObject.SetActive(true);
            PlayerPrefs.SetInt("ZhiDaoLe", 1);
        }
    }
    //增加武力
    public void Addwuli()
    {
        // Spends a spare point while any remain; after that, each press moves one point from zhili
        // to wuli as long as wuli is below 100.
        audioSource.PlayOneShot(myaudio[0]);
        if(shengyu > 0)
        {
            yourwuli++;
            yourwulitext.text = "武力： " + yourwuli.ToString();
            shengyu--;
            shengyutext.text =  "剩余点数： " + shengyu.ToString();

        }
        else
        {
            if (yourwuli < 100)
            {
                yourwuli++;
                yourwulitext.text = "武力： " + yourwuli.ToString();
                yourzhili--;
                yourzhilitext.text = "智力： " + yourzhili.ToString();
            }
        }
    }
    //增加智力
    public void Addzhili()
    {
        // Mirror of Addwuli: spends a spare point, or else moves one point from wuli to zhili
        // while zhili is below 100.
        audioSource.PlayOneShot(myaudio[0]);
        if (shengyu > 0)
        {
            yourzhili++;
            yourzhilitext.text = "智力： " + yourzhili.ToString();
            shengyu--;
            shengyutext.text =  "剩余点数： " + shengyu.ToString();


        }
        else
        {
            if (yourzhili < 100)
            {
                yourwuli--;
                yourwulitext.text = "武力： " + yourwuli.ToString();
                yourzhili++;
                yourzhilitext.text = "智力： " + yourzhili.ToString();
            }
        }
    }
    //加满武力
    public void AllWuLi()
    {
        // Shortcut that puts all 40 spare points into wuli: 60 + 40 = 100 and zhili stays 60.
        audioSource.PlayOneShot(myaudio[0]);
        yourwuli = 100;
        yourwulitext.text = "武力： "  + yourwuli.ToString();
        yourzhili = 60;
        yourzhilitext.text =  "智力： " + yourzhili.ToString();
        shengyu = 0;
        shengyutext.text =  "剩余点数： " + shengyu.ToString();
    }
    //加满智力
    public void AllZhiLi()
    {
        // Shortcut that puts all 40 spare points into zhili.
        audioSource.PlayOneShot(myaudio[0]);
        yourwuli = 60;
        yourwulitext.text = "武力： " + yourwuli.ToString();
        yourzhili = 100;
        yourzhilitext.text =  "智力： " + yourzhili.ToString();
        shengyu = 0;
        shengyutext.text = "剩余点数： " + shengyu.ToString();
    }
    //复位
    public void FuWei()
    {
        // Restores the start-panel defaults of 40 spare points and 60/60.
        audioSource.PlayOneShot(myaudio[0]);
        shengyu = 40;
        shengyutext.text = "剩余点数： " + shengyu.ToString();
        yourwuli = 60;
        yourwulitext.text = "武力： " + yourwuli.ToString();
        yourzhili = 60;
        yourzhilitext.text = "智力： " + yourzhili.ToString();
    }
    #endregion
    //随着年份增加士兵增加值
    public float yearRange()
    {
        // Extra soldiers from conscription that grow with the year. In year 184 this gives
        // (184-150)*150*(184/175) = 5100*1.0514, about 5362.
        return  (yearnum - 150f) * 150 * (yearnum / 175f);
    }
    //增加士兵
    public void AddArmy()
    {
        // Adds 1000 to 1999 random soldiers on top of yearRange, truncated to int; in year 184
        // that is about 6362 to 7361.
        int k = Random.Range(1000, 2000)+(int)yearRange();
        myArmyNum += k;
        myArmyText.text = "我军人数： " + myArmyNum.ToString();
        downShowText.text += "\n军队人数增加+ " + k.ToString() + " 人";
    }
    //死亡士兵
    //顺便扩展面板
    public void KillArmy()
    {
        // Losses per fight grow by 20 each year: in year 184 the loss is 80 plus 0 to 99, so 80 to
        // 179.
        int deadNum = Random.Range(0, 100)+(yearnum-180)*20;
        myArmyNum-= deadNum;
        myArmyText.text = "我军人数： " + myArmyNum.ToString();
        // Below zero ends the game; below 800 the log adds a warning with the remaining count.
        if (myArmyNum < 0)
        {
            ShowEndPanel();
        }
        else if (myArmyNum < 800)
        {
            downShowText.text += "\n军队人数阵亡 " + deadNum.ToString() + " 人" + " 剩余 "+ myArmyNum.ToString()+ 
                " 人  士兵数量不足，请尽快征兵！！！";
        }
        else
        {
            downShowText.text += "\n军队人数阵亡 " + deadNum.ToString() + " 人";
        }
        // Each fight makes the log 82 units taller. Once it is taller than 500, the text also
        // tweens up by 82 over 0.35 s so the newest line stays in view.
        downShowText.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 
            downShowText.rectTransform.sizeDelta.y + 82);
        if (downShowText.rectTransform.sizeDelta.y>500)
        {
            downShowText.transform.DOMoveY(downShowText.transform.position.y + 82, 0.35f);
        }

    }
    //精练政策
    public void AddLevel()
    {
        // Gives every own hero one upgrade roll.
        for (int i = 0; i < myheromon.childCount; i++)
        {
            UpDateAHero(myheromon.GetChild(i).GetComponent<SetHero>());
        }
        downShowText.text += "\n我军将领装备提升了！"; 
    }
    //更新武将信息
    public void UpDateAHero(SetHero setHero)
    {
        // rand lies in 0 to 4. Values 0 and 1 raise armour, 2 and 3 raise the weapon, and 4 raises
        // both. Each level gained adds 3 to _num and refreshes HeroNum. A part already at 10 is
        // not raised, and a single-part roll on a maxed part returns without any change.
        int rand = Random.Range(0, 5);
        if (rand < 2)
        {
            if (setHero.jia > 9)
            {
                return;
            }
            setHero.jia++;
            if (setHero._type == "WuJiang")
            {
                // Reaching level 10 swaps the numbered label for a randomly named item; labels
                // from GaoYiGe and MakeAEnemy open with the same "(".
                if (setHero.jia == 10)
                {
                    setHero.HeroEquip.text = "(" + wujiangjia();
                }
                else
                {
                    setHero.HeroEquip.text = "(" + setHero.jia.ToString() + "级盔甲）";
                }
            }
            else
            {
                if (setHero.jia == 10)
                {
                    setHero.HeroEquip.text = "(" + moushijia();
                }
                else
                {
                    setHero.HeroEquip.text = "(" + setHero.jia.ToString() + "级布袍)";
                }
            }
            setHero._num = setHero._num + 3;
            setHero.HeroNum.text = setHero._num.ToString();

        }
        else if (rand < 4)
        {
            if (setHero.wuqi > 9)
            {
                return;
            }
            setHero.wuqi++;
            if (setHero._type == "WuJiang")
            {
                if (setHero.wuqi == 10)
                {
                    setHero.HeroWeapen.text = "(" + wujiangwuqi();
                }
                else
                {
                    setHero.HeroWeapen.text = "(" + setHero.wuqi.ToString() + "级长枪)";
                }
            }
            else
            {
                if (setHero.wuqi == 10)
                {
                    setHero.HeroWeapen.text = "(" + moushiwuqi();
                }
                else
                {
                    setHero.HeroWeapen.text = "(" + setHero.wuqi.ToString() + "级羽扇)";
                }
            }
            setHero._num = setHero._num + 3;
            setHero.HeroNum.text = setHero._num.ToString();
        }
        else
        {
            // Roll 4 stops only when both parts are maxed; otherwise each part still below 10 is
            // raised on its own.
            if (setHero.jia > 9&&setHero.wuqi>9)
            {
                return;
            }
            if (setHero.jia<=9)
            {
                setHero.jia++;
                if (setHero._type == "WuJiang")
                {
                    if (setHero.jia == 10)
                    {
                        setHero.HeroEquip.text = "(" + wujiangjia();
                    }
                    else
                    {
                        setHero.HeroEquip.text = "(" + setHero.jia.ToString() + "级盔甲)";
                    }
                }
                else
                {
                    if (setHero.jia == 10)
                    {
                        setHero.HeroEquip.text = "(" + moushijia();
                    }
                    else
                    {
                        setHero.HeroEquip.text = "(" + setHero.jia.ToString() + "级布袍)";
                    }
                }
                setHero._num = setHero._num + 3;
                setHero.HeroNum.text = setHero._num.ToString();
            }
            if (setHero.wuqi <= 9)
            {
                setHero.wuqi++;
                if (setHero._type == "WuJiang")
                {
                    if (setHero.wuqi == 10)
                    {
                        setHero.HeroWeapen.text = "(" + wujiangwuqi();
                    }
                    else
                    {
                        setHero.HeroWeapen.text = "(" + setHero.wuqi.ToString() + "级长枪)";
                    }
                }
                else
                {
                    if (setHero.wuqi == 10)
                    {
                        setHero.HeroWeapen.text = "(" + moushiwuqi();
                    }
                    else
                    {
                        setHero.HeroWeapen.text = "(" + setHero.wuqi.ToString() + "级羽扇)";
                    }
                }
                setHero._num = setHero._num + 3;
                setHero.HeroNum.text = setHero._num.ToString();
            }
        }
    }
    //武将铠甲
    public string wujiangjia()
    {
        // Nine named armours for a "WuJiang" at level 10; each string closes the "(" that callers
        // prepend.
        switch (Random.Range(0, 9))
        {
            case 0:
                return "镜铠)";
            case 1:
                return "黄金铠)";
            case 2:
                return "连环铠)";
            case 3:
                return "白银铠)";
            case 4:
                return "龙鳞铠)";
            case 5:
                return "合金铠甲)";
            case 6:
                return "蜻蜓铠)";
            case 7:
                return "藤甲)";
            case 8:
                return "血鳞铠)";
            default: return "";
        }
    }
    //武将武器
    public string wujiangwuqi()
    {
        // Nine named weapons for a "WuJiang" at level 10.
        switch (Random.Range(0, 9))
        {
            case 0:
                return "雌雄双剑)";
            case 1:
                return "倚天剑)";
            case 2:
                return "古锭刀)";
            case 3:
                return "青龙偃月刀)";
            case 4:
                return "丈八蛇矛)";
            case 5:
                return "方天画戟)";
            case 6:
                return "吕布之弓)";
            case 7:
                return "李广之弓)";
            case 8:
                return "流星锤)";
            default: return "";
        }
    }
    //谋士铠甲
    public string moushijia()
    {
        // Five named robes for non-"WuJiang" heroes at level 10.
        switch (Random.Range(0, 5))
        {
            case 0:
                return "飞龙道袍)";
            case 1:
                return "漆黑道袍)";
            case 2:
                return "凤凰羽衣)";
            case 3:
                return "鹤氅)";
            case 4:
                return "虎皮道袍)";
            default: return "";
        }
    }
    //谋士武器
    public string moushiwuqi()
    {
        // Five named weapons for non-"WuJiang" heroes at level 10.
        switch (Random.Range(0, 5))
        {
            case 0:
                return "芭蕉扇)";
            case 1:
                return "五火神焰扇)";
            case 2:
                return "白羽扇)";
            case 3:
                return "七星剑)";
            case 4:
                return "圣者宝剑)";
            default: return "";
        }
    }
    //生成敌人
    public void MakeEnemys()
    {
        // No enemies appear before year 188. After that, the count is (yearnum-184)/8 plus 1 to 3.
        // For example, year 192 gives 1 + (1 to 3), so 2 to 4 heroes.
        if (yearnum < 188)
            return;
        int j= (yearnum - 184) / 8 + Random.Range(1, 4);
        for (int i = 0; i < j; i++)
        {
            // thatArmyNum is reassigned on every pass, not accumulated, so the count left after
            // the loop comes from the final pass.
            thatArmyNum = j*500 + (yearnum - 184)*Random.Range(0,200);
            thstArmyText.text = "敌军人数： " +  thatArmyNum.ToString();
            MakeAEnemy();
            onEnemy.SetActive(false);
        }
    }
    //生成一个敌人数据
    void MakeAEnemy()
    {
        // Enemy version of GaoYiGe. Equipment scales with years/6 instead of years/8, so enemies
        // gear up faster: in year 196, 12/6 = 2 against 12/8 = 1 for own heroes.
        int randomName = Random.Range(0, Static.HeroName.Length - 1);
        int randomJia = (yearnum - 184) / 6 + Random.Range(0, 2);
        int randomWuqi = (yearnum - 184) / 6 + Random.Range(0, 2);
        int addnum = 0;
        if (randomJia < 10)
        {
            addnum += randomJia;
        }
        else
        {
            addnum+=9;
        }
        if (randomWuqi < 10)
        {
            addnum += randomWuqi;
        }
        else
        {
            addnum += 9;
        }
        SetHero setHero;
        if ( HasHero(Static.HeroName[randomName])&& nandu == 1)
        {
            setHero = MakeAThatElseHero();
        }
        else
        {
            setHero = MakeAThatHero(Static.HeroName[randomName], WuJiangOrMouShi(randomName), wujiangnum(randomName) + 3 * addnum);
        }
        if (randomJia < 10)
        {
            setHero.jia = randomJia;
            if (setHero._type == "WuJiang")
            {
                setHero.HeroEquip.text = "(" + setHero.jia.ToString() + "级盔甲）";
            }
            else
            {
                setHero.HeroEquip.text = "(" + setHero.jia.ToString() + "级布袍）";
            }
        }
        else
        {
            setHero.jia = 10;
            if (setHero._type == "WuJiang")
            {
                setHero.HeroEquip.text = "(" + wujiangjia();
            }
            else
            {
                setHero.HeroEquip.text = "(" + moushijia();
            }
        }

        if (randomWuqi < 10)
        {
            setHero.wuqi = randomWuqi;
            if (setHero._type == "WuJiang")
            {
                setHero.HeroWeapen.text = "(" + setHero.wuqi.ToString() + "级长枪）";
            }
            else
            {
                setHero.HeroWeapen.text = "(" + setHero.wuqi.ToString() + "级羽扇）";
            }
        }
        else
        {
            setHero.wuqi = 10;
            if (setHero._type == "WuJiang")
            {
                setHero.HeroWeapen.text = "(" + wujiangwuqi();
            }
            else
            {
                setHero.HeroWeapen.text = "(" + moushiwuqi();
            }
        }

    }
    //重开游戏
    public void Restart()
    {
        // Stops the music and requests a reward video through AndroidAdController with three
        // callbacks that only log. ResetGame runs right after the request rather than from a
        // callback.
        Bgaudio.Stop();
        audioSource.PlayOneShot(myaudio[0]);
        AndroidAdController.GetAdController().ShowRewardVideoAd(() =>
        {
            Debug.Log("1");
        },() => {
            Debug.Log("1");
        },() =>
        {
          Debug.Log("1");
        });    
        ResetGame();
    }
    //重开游戏具体方法
    void ResetGame()
    {
        // InitGame resets armies and stats. yearnum itself is reset inside ReSetPlayers, so the
        // year label here is written from the constant 184.
        InitGame();
        kill = 0;
        year.text = "公元" + 184.ToString() + "年：";
        endpanel.SetActive(false);
        ReSetPlayers();
    }
    //回到主菜单场景
    public void BackToManu()
    {
        // Loads the scene at build index 1.
        UnityEngine.SceneManagement.SceneManager.LoadScene(1);
    }
    //判断玩家是否失败
    public bool IsYourHero(SetHero setHero)
    {
        // The trailing space matches the one InToGame appends when it creates the player's hero.
        if (setHero.HeroName.text == PlayerPrefs.GetString("YourName") +" ")
        {
            return true;
        }
        return false;
    }
    //显示失败界面菜单
    public void ShowEndPanel()
    {
        // count is the number of years played, and the message tiers step every 10 years: under
        // 10, under 20, under 30, under 40, then the top message.
        int count = yearnum - 184;
        endpanel.SetActive(true);
        counttext.text = "存活"+ count.ToString()+"年   击败数： "+ kill.ToString();
        if (count<10)
        {
            chijitext.text = "弱鸡，这才多久你就挂啦";
        }
        else if(count < 20)
        {
            chijitext.text = "加了个油吧，少年";
        }
        else if (count < 30)
        {
            chijitext.text = "已经很厉害了，别气馁";
        }
        else if (count < 40)
        {
            chijitext.text = "能坚持这么久，真是佩服你了";
        }
        else
        {
            chijitext.text = "大吉大利 晚上吃鸡";
        }
        endreason.text = "(结束原因：没有士兵了！)";
    }
    //知道了按钮
    public void ZhiDaoLe()
    {
        audioSource.PlayOneShot(myaudio[0]);
        // Two presses needed: the first shows the second how-to-play page, the second hides the
        // image.
        if (howint==0)
        {
            howtoplayimage.sprite = howtoplay02;
            howint++;
        }
        else
        {
            howtoplayimage.gameObject.SetActive(false);
        }
    }
    //背景音乐开始
    public void PlayBGMusic()
    {
        // Fades the music volume from its current value to 1 over 6 s linearly; the starting level
        // is whatever the AudioSource has when Start runs.
        DOTween.To(() => Bgaudio.volume, x => Bgaudio.volume = x, 1f, 6f).SetEase(Ease.Linear);
    }

    //音效按钮
    public void StopSound()
    {
        // Toggles all sound: stops or restarts the music and mutes or unmutes the effect source,
        // with isaudio holding the current state.
        if (isaudio)
        {
            Bgaudio.Stop();
            audioSource.volume = 0;
            isaudio = false;
        }
        else
        {
            Bgaudio.Play();
            audioSource.volume = 1;
            isaudio = true;
        }
    }
    //重置玩家
    public void ReSetPlayers()
    {
        // Removes every hero from both containers, restores the start-panel stats and the year,
        // and reopens the start panel. Looping from the last child down visits each child once.
        HideJiantou();
        yearnum = 184;
        if (myheromon.childCount > 0)
        {
            for (int i = myheromon.childCount - 1; i >= 0; i--)
            {
                Destroy(myheromon.GetChild(i).gameObject);
            }
        }
        if (thatheromon.childCount > 0)
        {
            for (int i = thatheromon.childCount - 1; i >= 0; i--)
            {
                Destroy(thatheromon.GetChild(i).gameObject);
            }
        }
        audioSource.PlayOneShot(myaudio[0]);
        yourwuli = 60;
        yourwulitext.text = "武力： " + yourwuli.ToString();
        yourzhili = 60;
        yourzhilitext.text = "智力： " + yourzhili.ToString();
        shengyu = 40;
        shengyutext.text = "剩余点数： " + shengyu.ToString();
        startmon.SetActive(true);
        whichSelected = null;
        thatSelected = null;
        // The start panel and InToGame then begin the next run.
        canSelected = true;

    }
}
