/*
 * Shows one unit card's name, type, count and level-0 gear, and on click updates GameManager's two
 * selection slots. Cards with isMyHero set use whichSelected; the rest use thatSelected. Choosing
 * a card while the other slot is filled starts GameManager.CompareHero on this card. Clicking the
 * card already in its slot clears the slot and hides the arrow. Clicks do nothing while
 * GameManager.canSelected is false.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetHero : MonoBehaviour
{
    public Text HeroName;
    public Text HeroType;
    public string _type;

    public Text HeroNum;
    public int _num;
    public Text HeroEquip;
    public Text HeroWeapen;

    public int jia;
    public int wuqi;

    public Text typeNum;

    public bool isMyHero;

    public void InitHero(string name, string type, int num)
    {
        HeroName.text = name;
        HeroType.text = type;
        _type = type;
        _num = num;
        HeroNum.text = _num.ToString();

        // Only the exact string WuJiang picks the first gear set and red; any other value,
        // including null or empty, gets the second set and blue.
        if (_type == "WuJiang")
        {

            HeroEquip.text = "0级盔甲";

            HeroWeapen.text = "0级长枪";
        }
        else
        {
            HeroEquip.text = "0级布袍";

            HeroWeapen.text = "0级羽扇";
        }

        jia = 0;
        wuqi = 0;
        if (type == "WuJiang")
        {
            // Overwrites the raw type text set above with a single character, so the original
            // string survives only in _type.
            HeroType.text = "武";
            typeNum.color = Color.red;
        }
        else
        {
            HeroType.text = "文";
            typeNum.color = Color.blue;
                }
    }

    public void HeroButtonDown()
    {
        if (!GameManager.I_gameManager.canSelected)
        {
            return;
        }

        if (isMyHero)
        {
            if (GameManager.I_gameManager.whichSelected == this)
            {
                GameManager.I_gameManager.whichSelected = null;

                GameManager.I_gameManager.HideJiantou();
                GameManager.I_gameManager.audioSource.PlayOneShot(GameManager.I_gameManager.myaudio[0]);
            }
            else
            {
                // The shared arrow object is moved under this card before the slot is filled,
                // whether or not a comparison starts.
                GameManager.I_gameManager.JianTou.transform.SetParent(transform);
                GameManager.I_gameManager.whichSelected = this;
                if (GameManager.I_gameManager.thatSelected != null)
                {
                    // Runs on this card, so Unity stops the coroutine if this card's GameObject is
                    // deactivated or destroyed.
                    StartCoroutine(GameManager.I_gameManager.CompareHero());
                }
                else
                {
                    GameManager.I_gameManager.audioSource.PlayOneShot(GameManager.I_gameManager.myaudio[0]);
                    GameManager.I_gameManager.thatSelected = null;
                    GameManager.I_gameManager.MoveJianTou();
                }
            }
        }
        else
        {
            if (GameManager.I_gameManager.thatSelected == this)
            {
                GameManager.I_gameManager.thatSelected = null;

                GameManager.I_gameManager.HideJiantou();
                GameManager.I_gameManager.audioSource.PlayOneShot(GameManager.I_gameManager.myaudio[0]);
            }
            else
            {
                GameManager.I_gameManager.JianTou.transform.SetParent(transform);
                GameManager.I_gameManager.thatSelected = this;
                if (GameManager.I_gameManager.whichSelected != null)
                {
                    StartCoroutine(GameManager.I_gameManager.CompareHero());
                }
                else
                {
                    GameManager.I_gameManager.audioSource.PlayOneShot(GameManager.I_gameManager.myaudio[0]);
                    GameManager.I_gameManager.whichSelected = null;
                    // Cards without isMyHero use MoveThatJianTou where own cards use MoveJianTou.
                    GameManager.I_gameManager.MoveThatJianTou();
                }
            }
        }

     
    }
}
