/*
 * Drives the title menu. On Start it closes every sub-panel, shows the player's gold and item
 * counts from CUser.user, and shows the equipped pet using data from CPetInfo. Button handlers
 * open panels and toggle which of four items go into the next game. OnGameStartButtonClick hands
 * the equipped set to CUser.user.UseItem. Item slots 0 to 3 line up across _isEquip, messages,
 * _itemImages, _buttonItemImages and the CUser item indexes, so those arrays must keep the same
 * order. CPetPanel calls SetPetImageAndIcon and SetPetImageAndIconEmpty to keep this menu's pet
 * preview in step with its own choices.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

//ゲーム開始時に必要なコードを集めたクラスです。プレイヤーの情報（UserData）は 
//ここで扱いません。タイトル画面（Menu）で必要な情報を集約します。 

public class CMenuManager : MonoBehaviour
{
    /// <summary>
    /// Found by tag in Start; the rank and achievement buttons use it, so they depend on Start
    /// having run.
    /// </summary>
    private CGooglePlayManager _googlePlayManager;

    [SerializeField]
    public GameObject _settingsPanel;

    [SerializeField]
    public GameObject _gameSelectPanel;

    [SerializeField]
    public GameObject _petPanel;

    [SerializeField]
    public GameObject _shopPanel;

    [SerializeField]
    public GameObject _cartoonPanel;

    //Items--------------------------------
    [SerializeField]
    public Text _goldText;

    [SerializeField]
    public Text _goldItemText;

    [SerializeField]
    public Text _policeItemText;

    [SerializeField]
    public Text _fallItemText;

    [SerializeField]
    public Text _colorItemText;

    /// <summary>
    /// Per-slot markers shown while the matching item is equipped; Start hides them all because
    /// every run begins with nothing equipped.
    /// </summary>
    [SerializeField]
    public Image[] _itemImages;

    /// <summary>
    /// Equip flag per item slot 0 to 3; Start replaces it with a fresh all-false array, so values
    /// set in the inspector are discarded.
    /// </summary>
    [SerializeField]
    public bool[] _isEquip;

    /// <summary>
    /// Each of the four item sprite arrays uses element 0 for the unequipped button look and
    /// element 1 for the equipped look.
    /// </summary>
    [SerializeField]
    public Sprite[] _goldSprite;

    [SerializeField]
    public Sprite[] _policeSprite;

    [SerializeField]
    public Sprite[] _fallSprite;

    [SerializeField]
    public Sprite[] _colorSprite;

    [SerializeField]
    public Image[] _buttonItemImages;

    private const int GOLD_ITEM_COST = 50;

    private const int POLICE_ITEM_COST = 50;
    private const int FALL_ITEM_COST = 50;
    private const int COLOR_ITEM_COST = 50;

    [SerializeField]
    public Text _infoText;

    /// <summary>
    /// Info line per item slot, in the same order as _isEquip; SetInfoTextStrings joins the lines
    /// of the equipped slots.
    /// </summary>
    private string[] messages;
    //Items--------------------------------

    //Pet-------------------------------

    [SerializeField]
    public Sprite[] _easyPet;
    [SerializeField]
    public Sprite[] _normalPet;
    [SerializeField]
    public Sprite[] _hardPet;

    [SerializeField]
    public Sprite _nothing;

    [SerializeField]
    public Image _petImage;

    [SerializeField]
    public Sprite[] _easyPetIcon;
    [SerializeField]
    public Sprite[] _normalPetIcon;
    [SerializeField]
    public Sprite[] _hardPetIcon;

    [SerializeField]
    public Sprite _nothingIcon;

    [SerializeField]
    public Image _petIcon;

    [SerializeField]
    public Text _petNameText;

    [SerializeField]
    public Text _petContentText;
    //Pet-------------------------------

    [SerializeField]
    public CEffectSounds _effectSounds;

    /// <summary>
    /// Order matters here: the item images are hidden and _isEquip is reset before SetGold,
    /// SetItems and OnLoadPet read CUser.user, so the menu opens with all panels closed and nothing
    /// equipped.
    /// </summary>
    void Start()
    {
        //Google
        _googlePlayManager = GameObject.FindGameObjectWithTag("GOOGLEPLAY_MANAGER").GetComponent<CGooglePlayManager>();

        //Ads
        GameObject.FindGameObjectWithTag("GOOGLE_ADS").GetComponent<CGoogleAdsManager>().MakeAds();

        //Panels
        _settingsPanel.SetActive(false);
        _gameSelectPanel.SetActive(false);
        _petPanel.SetActive(false);
        _shopPanel.SetActive(false);
        _cartoonPanel.SetActive(false);

        //Item Info
        _infoText.text = string.Empty;
        messages = new string[4];
        // Index 0 is gold, 1 enemy, 2 fall and 3 wrong disguise, matching the item counts SetItems
        // shows for the same slots.
        messages[0] = ";GAIN DOUBLE GOLD";
        messages[1] = ";SAVE LIFE FROM ENEMY ONCE";
        messages[2] = ";SAVE LIFE FROM FALL ONCE";
        messages[3] = ";SAVE LIFE FROM WRONG\n DISGUISE ONCE";

        //Item Images
        foreach (Image it in _itemImages)
        {
            it.gameObject.SetActive(false);
        }

        //Item Equip State
        _isEquip = new bool[4];

        //Gold
        SetGold();
        //Items 
        SetItems();

        // When a pet is equipped this reads CPetInfo.petInfo's lists, so those must already be
        // filled.
        OnLoadPet();
    }

    //--------------------------Main Button--------------------------------

    public void OnSettingsButtonClick()
    {
        _settingsPanel.SetActive(true);
        _effectSounds.EffectPlay(Sounds.Button);
    }

    public void OnGameSelectButtonClick()
    {
        _gameSelectPanel.SetActive(true);
        _effectSounds.EffectPlay(Sounds.Button);
    }

    //---------------------Items-------------------------------------

    public void SetGold()
    {
        //골드 UI
        _goldText.text = CUser.user.GetGold().ToString();
    }

    /// <summary>
    /// Shows the stored count for each item slot; these slot numbers are the same ones
    /// OnEquipItemButtonClick checks and OnGameStartButtonClick passes to UseItem.
    /// </summary>
    public void SetItems()
    {
        _goldItemText.text = CUser.user.GetItem(0).ToString();
        _policeItemText.text = CUser.user.GetItem(1).ToString();
        _fallItemText.text = CUser.user.GetItem(2).ToString();
        _colorItemText.text = CUser.user.GetItem(3).ToString();
    }

    /// <summary>
    /// Toggles one item slot. An equipped slot is unequipped. An unequipped slot with a count of
    /// zero or less opens the shop through OnItemEmpty and returns before the info text is rebuilt.
    /// Otherwise the slot is equipped. Equipping only sets the flag; the count is not reduced here.
    /// An idx outside 0 to 3 changes nothing but still rebuilds the info text.
    /// </summary>
    public void OnEquipItemButtonClick(int idx)
    {
        _effectSounds.EffectPlay(Sounds.Button);
        //true일때는 켜져있을때, flase일때는 꺼져 있을 때
        switch (idx)
        {
            //Gold
            case 0:
                if (_isEquip[0] == true)//장착중
                {
                    _itemImages[0].gameObject.SetActive(false);
                    _isEquip[0] = false;
                    _buttonItemImages[0].sprite = _goldSprite[0];
                }
                else if (CUser.user.GetItem(0) <= 0)
                {
                    _shopPanel.SetActive(true);
                    _shopPanel.GetComponent<CShopPanel>().OnItemEmpty();
                    return;
                }
                else
                {
                    _itemImages[0].gameObject.SetActive(true);
                    _isEquip[0] = true;
                    _buttonItemImages[0].sprite = _goldSprite[1];
                }
                break;

            //Police
            case 1:
                if (_isEquip[1] == true)//장착중
                {
                    _itemImages[1].gameObject.SetActive(false);
                    _isEquip[1] = false;
                    _buttonItemImages[1].sprite = _policeSprite[0];
                }
                else if (CUser.user.GetItem(1) <= 0)
                {
                    _shopPanel.SetActive(true);
                    _shopPanel.GetComponent<CShopPanel>().OnItemEmpty();
                    return;
                }
                else
                {
                    _itemImages[1].gameObject.SetActive(true);
                    _isEquip[1] = true;
                    _buttonItemImages[1].sprite = _policeSprite[1];
                }
                break;

            case 2:
                if (_isEquip[2] == true)//장착중
                {
                    _itemImages[2].gameObject.SetActive(false);
                    _isEquip[2] = false;
                    _buttonItemImages[2].sprite = _fallSprite[0];
                }
                else if (CUser.user.GetItem(2) <= 0)
                {
                    _shopPanel.SetActive(true);
                    _shopPanel.GetComponent<CShopPanel>().OnItemEmpty();
                    return;
                }
                else
                {
                    _itemImages[2].gameObject.SetActive(true);
                    _isEquip[2] = true;
                    _buttonItemImages[2].sprite = _fallSprite[1];
                }
                break;

            case 3:
                if (_isEquip[3] == true)//장착중
                {
                    _itemImages[3].gameObject.SetActive(false);
                    _isEquip[3] = false;
                    _buttonItemImages[3].sprite = _colorSprite[0];
                }
                else if (CUser.user.GetItem(3) <= 0)
                {
                    _shopPanel.SetActive(true);
                    _shopPanel.GetComponent<CShopPanel>().OnItemEmpty();
                    return;
                }
                else
                {
                    _itemImages[3].gameObject.SetActive(true);
                    _isEquip[3] = true;
                    _buttonItemImages[3].sprite = _colorSprite[1];
                }
                break;
        }

        SetInfoTextStrings();
    }

    public void OnGoldPlusButtonClick()
    {
        _effectSounds.EffectPlay(Sounds.Button);
        //상점창 온
        _shopPanel.SetActive(true);
        _shopPanel.GetComponent<CShopPanel>().OnGoldPlus();
    }

    /// <summary>
    /// Rebuilds the text from scratch by appending each equipped slot's message plus a newline, in
    /// slot order. For example, slots 0 and 2 equipped gives the gold line, the fall line and a
    /// trailing newline. Nothing equipped gives an empty string.
    /// </summary>
    private void SetInfoTextStrings()
    {
        string message = string.Empty;

        for (int i = 0; i < 4; ++i)
        {
            if (_isEquip[i] == true)
            {
                message += messages[i];
                message += "\n";
            }
        }

        _infoText.text = message;
    }

    //Game Start Button
    public void OnGameStartButtonClick()
    {
        _effectSounds.EffectPlay(Sounds.Button);

        // Collects equipped slot numbers in ascending order. For example, slots 1 and 3 equipped
        // passes {1, 3}, and nothing equipped passes an empty array.
        List<int> idx = new List<int>();

        for (int i = 0; i < 4; ++i)
        {
            if (_isEquip[i] == true)
            {
                idx.Add(i);
            }
        }

        CUser.user.UseItem(idx.ToArray());
    }

    //---------------------Pets-----------------------------------

    //Pet Button
    public void OnPetButtonClick()
    {
        _effectSounds.EffectPlay(Sounds.Button);
        _petPanel.SetActive(true);
    }

    //Shop Button
    public void OnShopButtonClick()
    {
        _effectSounds.EffectPlay(Sounds.Button);
        _shopPanel.SetActive(true);
    }

    //Cartoon Button
    public void OnCartoonButtonClick()
    {
        _effectSounds.EffectPlay(Sounds.Button);
        _cartoonPanel.SetActive(true);
    }

    //Rank Button
    public void OnRankButtonClick()
    {
        // Both Google Play buttons go through the manager found in Start.
        _googlePlayManager.OpenLeaderBoardUI();
    }

    //Achievement
    public void OnAchievementButtonClick()
    {
        _googlePlayManager.OpenAchievementUI();
    }

    public void RefreshItems()
    {
        SetGold();
        SetItems();
    }

    /// <summary>
    /// currIdx picks the pet group (0, 1 or 2) and detailIdx the pet within it. The same pair
    /// indexes the sprite arrays here and CPetInfo's lists, so both must keep the same order. The
    /// description reads function, frequency, then percent. For example, kind 1 in group 2 at
    /// detail 7 with percent 50 gives "SAVE LIFE FROM FALL TWICE 50%". A group outside 0 to 2
    /// leaves the sprites and texts unchanged.
    /// </summary>
    public void SetPetImageAndIcon(int currIdx, int detailIdx)
    {
        PetContent content = CPetInfo.petInfo.GetPetInfo(currIdx, detailIdx);

        switch (currIdx)
        {
            case 0:
                _petImage.sprite = _easyPet[detailIdx];
                _petIcon.sprite = _easyPetIcon[detailIdx];
                _petNameText.text = content.name;
                _petContentText.text = PetFunction(content.kind) + " " + Frequency(currIdx,detailIdx) + " " + content.percent + "%";
                break;

            case 1:
                _petImage.sprite = _normalPet[detailIdx];
                _petIcon.sprite = _normalPetIcon[detailIdx];
                _petNameText.text = content.name;
                _petContentText.text = PetFunction(content.kind) + " " + Frequency(currIdx, detailIdx) + " " + content.percent + "%";
                break;

            case 2:
                _petImage.sprite = _hardPet[detailIdx];
                _petIcon.sprite = _hardPetIcon[detailIdx];
                _petNameText.text = content.name;
                _petContentText.text = PetFunction(content.kind) + " " + Frequency(currIdx,detailIdx) + " " + content.percent + "%";
                break;
        }
        // Resizes the Image to the current sprite's native pixel size; this also runs when no case
        // matched.
        _petImage.SetNativeSize();
    }

    /// <summary>
    /// Placeholder state for having no pet, used at load and by CPetPanel when the equipped pet is
    /// clicked off.
    /// </summary>
    public void SetPetImageAndIconEmpty()
    {
        _petImage.sprite = _nothing;
        _petIcon.sprite = _nothingIcon;
        _petNameText.text = "?";
        _petContentText.text = "?";
    }

    private void OnLoadPet()
    {
        // An empty equipped name means no pet, and group and detail are not read in that case.
        if (CUser.user.GetEquipPetName() == string.Empty)
        {
            SetPetImageAndIconEmpty();
            return;
        }

        int currIdx = CUser.user.GetEquipPetGroup();
        int detailIdx = CUser.user.GetEquipPetDetail();

        SetPetImageAndIcon(currIdx, detailIdx);
    }

    /// <summary>
    /// Maps a pet kind number to its text. Kinds 3 to 5 pair up the single kinds 0 to 2, and any
    /// other kind gives an empty string.
    /// </summary>
    private string PetFunction(int kind)
    {
        string result = string.Empty;

        switch (kind)
        {
            //오장착
            case 0:
                result = "SAVE LIFE FROM WRONG DISGUISE";
                break;
            //낙하
            case 1:
                result = "SAVE LIFE FROM FALL";
                break;
            //적
            case 2:
                result = "SAVE LIFE FROM ENEMY";
                break;
            //오장착 + 낙
            case 3:
                result = "SAVE LIFE FROM WRONG DISGUISE & FALL";
                break;
            //낙 + 적
            case 4:
                result = "SAVE LIFE FROM FALL & ENEMY";
                break;
            //적 + 오장착
            case 5:
                result = "SAVE LIFE FROM ENEMY & WRONG DISGUISE";
                break;
        }

        return result;
    }

    /// <summary>
    /// Only group 2 details 6, 7 and 8 read "TWICE", the same pets CPetManager gives an extra save
    /// through isliveTwice. Those detail numbers in groups 0 and 1 still read "ONCE".
    /// </summary>
    private string Frequency(int currIdx, int index)
    {
        string result = "ONCE";

        if(currIdx == 2)
        {
            if(index == 6 || index == 7 || index == 8)
            {
                result = "TWICE";
            }
        }

        return result;
    }
}
