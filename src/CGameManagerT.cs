/*
 * Runs one play session's HUD and flow. Awake copies the user's four owned items into isHaveItem
 * and shows their icons and item objects. Start resets the static clock and indices, applies the
 * saved sensitivity, hides the panels, starts the clock and deals a shuffled word to the letter
 * panel. The item, pet and fail coroutines freeze the player's Rigidbody2D, wait, then open a
 * panel. Continuing, or confirming a used item, respawns the player three units above the ground
 * whose groundIdx equals the static pastIdx.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CGameManagerT : MonoBehaviour
{
    //type : 0 - money, 1 - police, 2 - fall, 3 - color
    public Image[] _itemImages;
    /// <summary>
    /// Ownership flags by item index, copied from CUser.user.itemOn in Awake and cleared when
    /// UseItemCoroutine or UsePetCoroutine spends an item; index 0 also doubles gold pickups.
    /// </summary>
    private bool[] isHaveItem;

    /// <summary>
    /// The word in its original order, as set by MakeCODE; the letter panel only receives a
    /// shuffled copy.
    /// </summary>
    public static string CODE;
    public CHintPanel _hintPanel;
    public CLetterPanel _letterPanel;

    //panels
    public GameObject _inputPanel;
    public GameObject _pausePanel;
    public GameObject _gameoverPanel;
    public GameObject _useItemPanel;
    public GameObject _usePetPanel;
    public GameObject _howToPanel;
    public GameObject _quitPanel;

    public GameObject _cartoonPanel;

    public CPlayerT _player;

    //Text side
    public Text _timeText;
    public Text _sensitivityText;
    public Slider _slider;
    public Text _itemText;

    //Get Items
    public Image _itemImage; //key item

    public Text _itemKeyboardText; //item
    public Text _itemGoldText; //item

    /// <summary>
    /// Static, so it keeps its value across scene loads until Start zeroes it; TimeCoroutine
    /// advances it in 0.1 steps.
    /// </summary>
    public static float time;
    public static int currIdx;
    /// <summary>
    /// Ground index used as the respawn point by OnContinueButtonClick and OnUseItemOKButtonClick.
    /// </summary>
    public static int pastIdx;
    public int itemCount;
    public int itemKeyboardCount;
    /// <summary>
    /// Seeded from CUser.user.GetGold in Start; every pickup is also written through to CUser.
    /// </summary>
    public int itemGold;

    public CPlayerItem _moneyItem;
    public CPlayerItem _policeItem;
    public CPlayerItem _fallItem;
    public CPlayerItem _colorItem;

    public Button _continueButton;

    //make coin
    public GameObject[] _coins;

    public CEffectSounds _effectSounds;
    public CBgmSounds _bgmSounds;

    void Awake()
    {
        isHaveItem = new bool[4];
        //ItemStart
        for (int i = 0; i < 4; i++)
        {
            if (CUser.user.itemOn[i])
            {
                isHaveItem[i] = true;
                _itemImages[i].gameObject.SetActive(true);
            }
            else
            {
                isHaveItem[i] = false;
                _itemImages[i].gameObject.SetActive(false);
            }
        }
        //make item
        if (isHaveItem[0])
        {
            _moneyItem.gameObject.SetActive(true);
        }
        if (isHaveItem[1])
        {
            _policeItem.gameObject.SetActive(true);
        }
        if (isHaveItem[2])
        {
            _fallItem.gameObject.SetActive(true);
        }
        if (isHaveItem[3])
        {
            _colorItem.gameObject.SetActive(true);
        }
        CUser.user.RefreshItems();
    }

    // Use this for initialization
    void Start()
    {
        //SENSITIVITY
        if (PlayerPrefs.HasKey("SENSITIVITY") == false)
        {
            PlayerPrefs.SetInt("SENSITIVITY", 5);
        }
        PlayerPrefs.Save();
        int currSens = PlayerPrefs.GetInt("SENSITIVITY");
        _slider.value = currSens;
        _sensitivityText.text = currSens.ToString();
        // Maps the slider step to rotation sensitivity: the default 5 gives 0.5 + 0.25 = 0.75, and
        // 10 gives 1.0. ValueChangeCheck uses the same formula.
        _player._sensitivityRot = 0.5f + 0.05f * currSens;

        time = 0;
        currIdx = 0;
        pastIdx = 0;
        itemCount = 0;
        itemKeyboardCount = 0;
        itemGold = CUser.user.GetGold();
        _itemKeyboardText.text = itemKeyboardCount.ToString();
        _itemGoldText.text = itemGold.ToString();

        _inputPanel.SetActive(false);
        _pausePanel.SetActive(false);
        _gameoverPanel.SetActive(false);
        _useItemPanel.SetActive(false);
        _quitPanel.SetActive(false);

        // A seen cartoon (flag 0) keeps the panel hidden. Otherwise the panel opens with toggleOn
        // true, whereas the cartoon button opens it with toggleOn false.
        if (CUser.user.GetCartoon(0))
        {
            _cartoonPanel.SetActive(false);
        }
        else
        {
            _cartoonPanel.SetActive(true);
            _cartoonPanel.GetComponent<CCartoonPanel>().toggleOn = true;
        }

        // Started by name; UsePetCoroutine starts it again the same way.
        StartCoroutine("TimeCoroutine");


        // The listener is added after the slider value was set above, so that first assignment
        // does not call ValueChangeCheck or save again.
        _slider.onValueChanged.AddListener(delegate
        {
            ValueChangeCheck();
        });

        MakeCODE("HI");
        SetCoins();
    }

    /// <summary>
    /// Enables the coins from the tutorial level's index up to index 3. Level 1 turns on coins 1, 2
    /// and 3, level 0 turns on all four, and level 4 or higher turns on none.
    /// </summary>
    void SetCoins()
    {
        int gameLevel = CUser.user.GetTutorialLevel();
        for (int i = gameLevel; i < 4; i++)
        {
            _coins[i].SetActive(true);
        }
    }

    /// <summary>
    /// Stores the word in CODE, then shuffles a separate list of its characters with a Fisher–Yates
    /// pass. Each pass picks an index below count, decrements count and swaps that index with the
    /// slot at count. For "HI" the single pass picks 0 or 1 and swaps it with index 1, giving "IH"
    /// or "HI". An empty or one-letter word skips the loop.
    /// </summary>
    void MakeCODE(string characters)
    {
        Debug.Log("W O R D : " + characters);
        CODE = characters;
        List<char> letters = new List<char>();
        foreach (var c in CODE)
        {
            letters.Add(c);
        }
        var count = letters.Count;
        System.Random random = new System.Random();
        while (count > 1)
        {
            int randomValue = random.Next(0, count) % count;
            count--;
            var letter = letters[randomValue];
            letters[randomValue] = letters[count];
            letters[count] = letter;
        }
        _letterPanel.SetLetter(letters);
        _hintPanel.SetImageOn();
    }


    public void OnPauseButtonClick()
    {
        _effectSounds.EffectPlay(Sounds.Button);
        _pausePanel.SetActive(true);
    }

    public void OnResumeButtonClick()
    {
        _effectSounds.EffectPlay(Sounds.Button);
        _pausePanel.SetActive(false);
    }

    /// <summary>
    /// Restores the music volume that DamnitCoroutine muted and scans the generator's grounds for
    /// groundIdx == pastIdx. It then re-enables physics and places the player three units above
    /// that ground. If nothing matches, targetPos stays zero and the player lands at (0, 3, 0).
    /// </summary>
    public void OnContinueButtonClick()
    {
        _bgmSounds._audioSource.volume = 1;
        //1. find idx
        CGroundGeneratorT _groundGenerator = GameObject.FindGameObjectWithTag("GROUND_GENERATOR").GetComponent<CGroundGeneratorT>();
        int type = -1;
        Vector3 targetPos = Vector3.zero;

        Debug.Log("idx : " + pastIdx);

        foreach (var item in _groundGenerator.GroundPrefabsList)
        {
            if (item == null) continue;
            if (item.tag == "GROUND")
            {
                if (item.gameObject.GetComponent<CGround>().groundIdx == pastIdx)
                {
                    targetPos = item.gameObject.transform.position;
                    type = -1;
                    break;
                }
            }
            else if (item.tag == "SPECIAL_GROUND")
            {
                if (item.gameObject.GetComponent<CGroundSpecial>().groundIdx == pastIdx)
                {
                    targetPos = item.gameObject.transform.position;
                    type = item.gameObject.GetComponent<CGroundSpecial>().type;
                    break;
                }
            }
        }

        //2. to player
        _player.gameObject.GetComponent<Rigidbody2D>().isKinematic = false;
        _player.gameObject.GetComponent<Transform>().position = new Vector3(targetPos.x, targetPos.y + 3, targetPos.z);

        CPlayerT.isDead = false;
        _player.ShowNotUhoh();
        _player._arrowImage.enabled = false;

        // -1 marks plain ground; any other value is the special ground's type, which is passed to
        // ChangeRabbit.
        if(type != -1)
        {
            //change
            _player.ChangeRabbit(type);
        }

        _gameoverPanel.SetActive(false);
    }

    public void OnHomeButtonClick()
    {
        _effectSounds.EffectPlay(Sounds.Button);
        _quitPanel.SetActive(true);
    }

    public void OnQuitButtonClick()
    {
        _effectSounds.EffectPlay(Sounds.Button);
        SceneManager.LoadScene("Menu");
    }

    public void OnCancelButtonClick()
    {
        _effectSounds.EffectPlay(Sounds.Button);
        _quitPanel.SetActive(false);
    }

    public void OnCartoonButtonClick()
    {
        _effectSounds.EffectPlay(Sounds.Button);
        _cartoonPanel.SetActive(true);
        _cartoonPanel.GetComponent<CCartoonPanel>().toggleOn = false;
    }

    public void OnCartoonOkButtonClick()
    {
        _effectSounds.EffectPlay(Sounds.Button);
        _cartoonPanel.SetActive(false);
    }


    /// <summary>
    /// Each opening spends one keyboard item. At zero the click returns before playing any sound.
    /// </summary>
    public void OnInputButtonClick()
    {
        if (itemKeyboardCount <= 0)
        {
            return;
        }
        _effectSounds.EffectPlay(Sounds.Button);
        itemKeyboardCount--;
        _itemKeyboardText.text = itemKeyboardCount.ToString();
        _inputPanel.SetActive(true);
    }

    public void OnInputBackButtonClick()
    {
        _effectSounds.EffectPlay(Sounds.Button);
        _inputPanel.SetActive(false);
    }

    public void CloseInputPanel()
    {
        _inputPanel.SetActive(false);
    }

    /// <summary>
    /// Shows the uh-oh state and respawns at once through OnContinueButtonClick, which also hides
    /// the game-over panel.
    /// </summary>
    public void ShowGameover(int deadType)
    {
        _player.ShowUhoh();

        OnContinueButtonClick();
    }

    /// <summary>
    /// Repeats the pastIdx lookup and respawn of OnContinueButtonClick, with the generator fetched
    /// as CGroundGenerator. It leaves the music volume unchanged and closes both use panels instead
    /// of the game-over panel.
    /// </summary>
    public void OnUseItemOKButtonClick()
    {
        _effectSounds.EffectPlay(Sounds.Button);

        //1. find idx
        CGroundGenerator _groundGenerator = GameObject.FindGameObjectWithTag("GROUND_GENERATOR").GetComponent<CGroundGenerator>();
        int type = -1;
        Vector3 targetPos = Vector3.zero;

        Debug.Log("idx : " + pastIdx);

        foreach (var item in _groundGenerator.GroundPrefabsList)
        {
            if (item == null) continue;
            if (item.tag == "GROUND")
            {
                if (item.gameObject.GetComponent<CGround>().groundIdx == pastIdx)
                {
                    targetPos = item.gameObject.transform.position;
                    type = -1;
                    break;
                }
            }
            else if (item.tag == "SPECIAL_GROUND")
            {
                if (item.gameObject.GetComponent<CGroundSpecial>().groundIdx == pastIdx)
                {
                    targetPos = item.gameObject.transform.position;
                    type = item.gameObject.GetComponent<CGroundSpecial>().type;
                    break;
                }
            }
        }

        //2. to player
        _player.gameObject.GetComponent<Rigidbody2D>().isKinematic = false;
        _player.gameObject.GetComponent<Transform>().position = new Vector3(targetPos.x, targetPos.y + 3, targetPos.z);

        CPlayerT.isDead = false;
        _player.ShowNotUhoh();
        _player._arrowImage.enabled = false;

        if(type != -1)
        {
            //change
            _player.ChangeRabbit(type);
        }

        _usePetPanel.SetActive(false);
        _useItemPanel.SetActive(false);
    }

    public void OnHowToButtonClick()
    {
        _effectSounds.EffectPlay(Sounds.Button);
        _howToPanel.GetComponent<CHowToPanel>().isTutorialScene = false;
        _howToPanel.SetActive(true);
    }

    public void OnHowToOKButtonClick()
    {
        _effectSounds.EffectPlay(Sounds.Button);
        _howToPanel.SetActive(false);
    }

    /// <summary>
    /// Holds the player still for two seconds, then spends the money item if one is owned. It then
    /// opens the pet panel and starts the clock coroutine by name.
    /// </summary>
    IEnumerator UsePetCoroutine()
    {
        if(_inputPanel.activeSelf) _inputPanel.SetActive(false);
        // Kinematic with zero velocity keeps the player frozen until a respawn sets isKinematic
        // back to false.
        _player.gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
        _player.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        yield return new WaitForSeconds(2.0f);
        if (isHaveItem[0])
        {
            isHaveItem[0] = false;
            _itemImages[0].gameObject.SetActive(false);
            _moneyItem.gameObject.SetActive(false);
        }
        _usePetPanel.SetActive(true);
        _usePetPanel.GetComponent<CUsePetPanel>().SetImagePet();
        StartCoroutine("TimeCoroutine");
    }

    /// <summary>
    /// deadType selects the item to spend: 0 money, 1 police, 2 fall, 3 color. After a three-second
    /// freeze, the flag, icon and item object at that index are cleared and the use-item panel
    /// shows that item. A value outside 0 to 3 throws at isHaveItem before the switch.
    /// </summary>
    IEnumerator UseItemCoroutine(int deadType)
    {
        if (_inputPanel.activeSelf) _inputPanel.SetActive(false);
        _player.gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
        _player.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        yield return new WaitForSeconds(3.0f);

        isHaveItem[deadType] = false;

        _itemImages[deadType].gameObject.SetActive(false);
        switch (deadType)
        {
            case 0:
                _moneyItem.gameObject.SetActive(false);
                break;
            case 1:
                _policeItem.gameObject.SetActive(false);
                break;
            case 2:
                _fallItem.gameObject.SetActive(false);
                break;
            case 3:
                _colorItem.gameObject.SetActive(false);
                break;
        }
        _useItemPanel.SetActive(true); //option
        _useItemPanel.GetComponent<CUseItemPanel>().SetImageItem(deadType);
    }

    /// <summary>
    /// Mutes the music and freezes the player. After two seconds it shows the fail view, where
    /// ShowDamnit records the score, and plays the fail sound. After 2.5 more seconds it respawns
    /// through OnContinueButtonClick, which sets the volume back to 1.
    /// </summary>
    IEnumerator DamnitCoroutine()
    {
        _bgmSounds._audioSource.volume = 0;
        if (_inputPanel.activeSelf) _inputPanel.SetActive(false);
        _player.gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
        _player.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        yield return new WaitForSeconds(2.0f);
        _gameoverPanel.SetActive(true);
        _gameoverPanel.GetComponent<CGameoverPanel>().ShowDamnit();
        _effectSounds.EffectPlay(Sounds.Fail);
        yield return new WaitForSeconds(2.5f);
        OnContinueButtonClick();
    }

    /// <summary>
    /// Truncates the slider value to an int, applies it and saves it; a value of 7 gives 0.85 and
    /// is stored under SENSITIVITY.
    /// </summary>
    public void ValueChangeCheck()
    {
        int value = (int)_slider.value;
        Debug.Log("sensitivity value : " + value);
        _player._sensitivityRot = 0.5f + 0.05f * value;
        PlayerPrefs.SetInt("SENSITIVITY", value);
        PlayerPrefs.Save();
        _sensitivityText.text = value.ToString();
    }

    /// <summary>
    /// Counts 0.1 per wait rather than measuring real elapsed time, and the waits use scaled time.
    /// "N1" shows one decimal, for example "12.3 SEC".
    /// </summary>
    IEnumerator TimeCoroutine()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            time += 0.1f;
            _timeText.text = time.ToString("N1") + " SEC";
        }
    }

    public void ItemCountUp()
    {
        _letterPanel.LetterItemCountUp();
    }

    //item
    public void ItemKeyboardCountUp()
    {
        itemKeyboardCount += 1;
        _itemKeyboardText.text = itemKeyboardCount.ToString();
    }

    /// <summary>
    /// Owning the money item doubles each pickup: a value of 5 adds 10 to the HUD total and to the
    /// user's stored gold through UpGold.
    /// </summary>
    public void ItemGoldCountUp(int value)
    {
        if (isHaveItem[0])
        {
            value *= 2;
        }
        itemGold += value;
        _itemGoldText.text = itemGold.ToString();
        CUser.user.UpGold(value);
    }
}
