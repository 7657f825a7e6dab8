/*
 * Shows one pet slot in the pet panel: _index picks the pet within a group and currBttnIdx picks
 * the group. SetPet reads ownership and the equipped name from CUser.user and the pet data from
 * CPetInfo. It then sets the sprite, name and skill text, and records isHave, isEnable and petName
 * for CPetPanel to read on click. The slot refreshes whenever it is enabled or its group changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class CPetImage : MonoBehaviour
{
    [SerializeField]
    public Image _petImage;

    [SerializeField]
    public Sprite[] _disAblePetSprite;

    [SerializeField]
    public Sprite[] _ablePetSprite;

    [SerializeField]
    public Sprite _questionSprite;

    [SerializeField]
    public Text _nameText;

    [SerializeField]
    public Text _skillText;

    public int _index;

    /// <summary>
    /// Group index 0 to 2, set by CPetPanel through ButtonChanged; it also indexes both sprite
    /// arrays.
    /// </summary>
    public int currBttnIdx;
    public bool isHave;
    /// <summary>
    /// True when this slot's pet name equals the equipped name. It is left unchanged when the pet
    /// is not owned, and CPetPanel checks isHave before reading it.
    /// </summary>
    public bool isEnable;

    public string petName;

    void OnEnable()
    {
        SetPet();
    }

    public void ButtonChanged(int idx)
    {
        currBttnIdx = idx;
        SetPet();
    }

    public void SetPet()
    {
        string myPet = CUser.user.GetEquipPetName();

        //펫 일반, 펫 활성(장착된 펫), 펫 비활성
        bool haved = CUser.user.isPetKeep(currBttnIdx, _index);

        isHave = haved;

        if (haved)//가지고 있는 펫인가?
        {

            PetContent content = CPetInfo.petInfo.GetPetInfo(currBttnIdx, _index);
            petName = content.name;

            // Equipped status is decided by matching names, not by group and index.
            if (content.name == myPet)
            {
                isEnable = true;
                // The sprite is picked by group alone, so every owned slot in a group shares one
                // equipped frame and one unequipped frame.
                _petImage.sprite = _ablePetSprite[currBttnIdx];
            }
            else
            {
                isEnable = false;
                _petImage.sprite = _disAblePetSprite[currBttnIdx];
            }

            _nameText.text = content.name;
            _skillText.text = PetFunction(content.kind) + " " + Frequency(currBttnIdx, _index) + " " + content.percent + "%";
        }
        else//가지고 있지 않다.
        {
            _petImage.sprite = _questionSprite;
            _nameText.text = "?";
            _skillText.text = "?";
        }

    }

    /// <summary>
    /// PetFunction and Frequency repeat CMenuManager's versions so the panel and the menu show the
    /// same text; a change to one needs the same change in the other.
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

    private string Frequency(int currIdx, int index)
    {
        string result = "ONCE";

        if (currIdx == 2)
        {
            if (index == 6 || index == 7 || index == 8)
            {
                result = "TWICE";
            }
        }

        return result;
    }
}
