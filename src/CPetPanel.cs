/*
 * Runs the pet selection panel. Group tabs switch the background, title, requirement text and
 * every CPetImage slot to another group, and slot clicks equip or unequip a pet. Equipping writes
 * the name, group and slot to CUser.user and mirrors the change on CMenuManager's preview.
 */
using UnityEngine;
using UnityEngine.UI;

public class CPetPanel : MonoBehaviour
{
    [SerializeField]
    public CMenuManager _menuManager;

    [SerializeField]
    public CPetImage[] _petImages;

    /// <summary>
    /// Current group 0 to 2; it indexes the three display arrays and should match the currBttnIdx
    /// given to each slot.
    /// </summary>
    public int currIdx;

    [SerializeField]
    public CEffectSounds _effectSounds;

    [SerializeField]
    public Image _backImage;

    [SerializeField]
    public Sprite[] _backgroundSprites;

    [SerializeField]
    public Text _topText;

    [SerializeField]
    public Image _topTextImage;

    [SerializeField]
    public Sprite[] _topTextSprites;

    [SerializeField]
    public Text _requirementsText;

    private string[] _topStrings;

    private string[] _uniqueStrings;

    /// <summary>
    /// Opens on group 0. The slots take their group from their own currBttnIdx, which stays 0 until
    /// a tab is clicked unless set in the inspector.
    /// </summary>
    void Start()
    {
        _topStrings = new string[3];
        _topStrings[0] = "BIRDS THAT CANNOT FLY";
        _topStrings[1] = "ODD LOOKING ANIMALS";
        _topStrings[2] = "ENDANGERED ANIMALS";

        _uniqueStrings = new string[3];
        _uniqueStrings[0] = ";UNIQUE REQUIREMENTS : NOTHING";
        _uniqueStrings[1] = ";UNIQUE REQUIREMENTS : POSSESS TWO OR MORE NEWBIE UNIQUE PETS";
        _uniqueStrings[2] = ";UNIQUE REQUIREMENTS : POSSESS TWO OR MORE AMATEUR UNIQUE PETS";

        _backImage.sprite = _backgroundSprites[0];
        _topText.text = _topStrings[0];
        _topTextImage.sprite = _topTextSprites[0];
        _requirementsText.text = _uniqueStrings[0];
    }

    //--------------Change-----------------

    public void OnChangeButtonClick(int idx)
    {
        // effect sound
        _effectSounds.EffectPlay(Sounds.Button);

        currIdx = idx;

        _backImage.sprite = _backgroundSprites[currIdx];
        _topText.text = _topStrings[currIdx];
        _topTextImage.sprite = _topTextSprites[currIdx];
        _requirementsText.text = _uniqueStrings[currIdx];

        // Each slot reloads its data for the new group.
        foreach (CPetImage it in _petImages)
        {
            it.ButtonChanged(idx);
        }
    }

    //--------------Button-----------------
    public void OnPetButtonClick(int idx)
    {
        // effect sound
        _effectSounds.EffectPlay(Sounds.Button);

        //가지고 있지 않는 펫은 종료.
        if (_petImages[idx].isHave == false)
        {
            return;
        }

        //누른 버튼의 펫이 이미 활성화 된 펫이라면 비활성화만 시키고 종료.
        if (_petImages[idx].isEnable == true)
        {
            // Clicking the equipped pet clears the stored pet with -1 for group and detail. Only
            // this slot is repainted, because no other slot was equipped.
            CUser.user.SetEquipPetName(string.Empty, -1, -1);
            _petImages[idx].SetPet();
            _menuManager.SetPetImageAndIconEmpty();
            return;
        }

        // idx serves as both the slot in _petImages and the detail index, so slot order must match
        // each group's list order in CPetInfo.
        CUser.user.SetEquipPetName(_petImages[idx].petName, _petImages[idx].currBttnIdx, idx);
        _menuManager.SetPetImageAndIcon(currIdx, idx);

        //모든 버튼을 비활성화.
        foreach (CPetImage it in _petImages)
        {
            // Every slot repaints so the previously equipped one loses its equipped sprite.
            it.SetPet();
        }
    }
}
