/*
 * Rolls and grants the rewards of an opened bag: a random gold amount, one random item and one
 * pet, each written into the panel's image and text slots and credited to CUser.user. Bag type
 * maps to a grade of 1 to 3, with types 0–1, 2–3 and 4–5 per grade. The pet roll has a 10% rare
 * chance, which for grades 2 and 3 holds only if the player already keeps at least two of the
 * three rare pets of the grade below. A pet already owned triggers one reroll in
 * SetPetItemOnSecondChance, which grants its result without checking ownership.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CBagOpenNormalPanel : MonoBehaviour
{
    // 여기서 보여줌
    public CBagOpenPanel _bagOpenPanel;

    /// <summary>
    /// Gold per grade before the ±30% spread applied in SetMoneyOn.
    /// </summary>
    private const int MONEY_VALUE = 100;
    private const int FIRST_ITEM = 1;
    private const int SECOND_ITEM = 1;
    private const int SPECIAL_PET = 30;

    public Image[] _itemImages;
    public Text[] _itemTexts;
    public Sprite[] _itemSprites;

    public CEffectSounds _effectSounds;

    public void OnOKButtonClick()
    {
        _effectSounds.EffectPlay(Sounds.Button);
        _bagOpenPanel.IsDoneGetItem();
    }

    /// <summary>
    /// Each call rolls and grants a new set of rewards.
    /// </summary>
    public void SetItemsOnPanel(int type)
    {
        // Set Money
        SetMoneyOn(type);
        // Set First Item
        SetFirstItemOn(type);
        // Set Pet Item
        SetPetItemOn(type);
    }
    public void SetMoneyOn(int type)
    {
        int bagGrade = (type / 2) + 1;

        // A float range followed by truncation: grade 2 gives 140 to 260, and 259.9 becomes 259.
        int money = (int)UnityEngine.Random.Range(bagGrade * MONEY_VALUE * 0.7f, bagGrade * MONEY_VALUE * 1.3f);
        _itemTexts[0].text = money + " G";

        CUser.user.UpGold(money);
    }

    public void SetFirstItemOn(int type)
    {
        int itemAmount = FIRST_ITEM;
        // Integer Range excludes the max, so itemRandom is 0 to 3 and picks both the sprite shown
        // and the item credited.
        int itemRandom = UnityEngine.Random.Range(0, 4);
        _itemImages[1].sprite = _itemSprites[itemRandom];
        _itemTexts[1].text = "x " + itemAmount;

        // Credits one of item index itemRandom, with the third argument passed as 0.
        CUser.user.UpItems(itemAmount, itemRandom, 0);
    }
    public void SetPetItemOn(int type)
    {
        // Pet Grade : 1 = Easy, 2 = Normal, 3 = Hard
        int petGrade = (type / 2) + 1;
        // The value -1 remains only when the switch reaches default.
        int petIndex = -1;
        bool petRareChance = false;
        // Reseeding changes every later UnityEngine.Random call in the game. It runs after the
        // gold and item rolls in SetItemsOnPanel, so those rolls are not affected.
        UnityEngine.Random.InitState(DateTime.Now.Millisecond + type);
        int rand = UnityEngine.Random.Range(0, 10000);

        // Values 0 to 999 out of 10000 give a 10% rare chance.
        if (rand < 1000)
        {
            petRareChance = true;
        }
        else
        {
            petRareChance = false;
        }

        // 이지에서 민트 달팽이를 얻었을 때
        if(petGrade == 2 && petRareChance)
        {
            // Grade 2 rare pets need at least two of the three rare pets (indices 6 to 8) of list
            // 0 already kept; otherwise the roll falls back to a common pet.
            int rareMargineAndButterCount = 0;
            for (int i = 6; i < 9; i++)
            {
                if (CUser.user.isPetKeep(0, i))
                {
                    rareMargineAndButterCount++;
                }
            }

            if (rareMargineAndButterCount < 2)
            {
                petRareChance = false;
            }
        }

        // 노말에서 트리 달팽이를 얻었을 때
        else if (petGrade == 3 && petRareChance)
        {
            // Grade 3 applies the same rule against list 1.
            int rareMargineAndButterCount = 0;
            for (int i = 6; i < 9; i++)
            {
                if (CUser.user.isPetKeep(1, i))
                {
                    rareMargineAndButterCount++;
                }
            }

            if (rareMargineAndButterCount < 2)
            {
                petRareChance = false;
            }
        }

        // 이지
        switch (petGrade)
        {
            case 1:
                if (petRareChance)
                {
                    // A rare roll is below 1000, so rand % 3 + 6 is 6, 7 or 8; rand 437 gives 437
                    // % 3 = 2, which is index 8.
                    petIndex = rand % 3 + 6;
                    _itemImages[2].sprite = _bagOpenPanel._easyPets[petIndex];
                    // Sprites and names are looked up with the same index up to 8, so each grade's
                    // lists hold at least 9 entries.
                    _itemTexts[2].text = CPetInfo.petInfo.easyPetContent[petIndex].name;

                    // An owned pet is not granted again; the break leaves the switch after
                    // SetPetItemOnSecondChance has rerolled and granted.
                    if (CUser.user.isPetKeep(0, petIndex))
                    {
                        SetPetItemOnSecondChance(type);
                        break;
                    }
                    else
                    {
                        CUser.user.SetPetUp(0, petIndex);
                    }
                }
                else
                {
                    // Common pets use indices 0 to 5, so rand 5000 gives 5000 % 6 = 2.
                    petIndex = rand % 6;

                    _itemImages[2].sprite = _bagOpenPanel._easyPets[petIndex];
                    _itemTexts[2].text = CPetInfo.petInfo.easyPetContent[petIndex].name;

                    if (CUser.user.isPetKeep(0, petIndex))
                    {
                        SetPetItemOnSecondChance(type);
                        break;
                    }
                    else
                    {
                        CUser.user.SetPetUp(0, petIndex);
                    }
                }

                break;
            // Grade 2 repeats the grade 1 logic with list 1 and the normal pet sprites and names.
            case 2:
                if (petRareChance)
                {
                    petIndex = rand % 3 + 6;
                    _itemImages[2].sprite = _bagOpenPanel._normalPets[petIndex];
                    _itemTexts[2].text = CPetInfo.petInfo.normalPetContent[petIndex].name;

                    if (CUser.user.isPetKeep(1, petIndex))
                    {
                        SetPetItemOnSecondChance(type);
                        break;
                    }
                    else
                    {
                        CUser.user.SetPetUp(1, petIndex);
                    }
                }
                else
                {
                    petIndex = rand % 6;

                    _itemImages[2].sprite = _bagOpenPanel._normalPets[petIndex];
                    _itemTexts[2].text = CPetInfo.petInfo.normalPetContent[petIndex].name;

                    if (CUser.user.isPetKeep(1, petIndex))
                    {
                        SetPetItemOnSecondChance(type);
                        break;
                    }
                    else
                    {
                        CUser.user.SetPetUp(1, petIndex);
                    }
                }

                break;
            // Grade 3 uses list 2 and the hard pet sprites and names.
            case 3:
                if (petRareChance)
                {
                    petIndex = rand % 3 + 6;

                    _itemImages[2].sprite = _bagOpenPanel._hardPets[petIndex];
                    _itemTexts[2].text = CPetInfo.petInfo.hardPetContent[petIndex].name;

                    

                    if (CUser.user.isPetKeep(2, petIndex))
                    {
                        SetPetItemOnSecondChance(type);
                        break;
                    }
                    else
                    {
                        CUser.user.SetPetUp(2, petIndex);
                    }
                }
                else
                {
                    petIndex = rand % 6;

                    _itemImages[2].sprite = _bagOpenPanel._hardPets[petIndex];
                    _itemTexts[2].text = CPetInfo.petInfo.hardPetContent[petIndex].name;

                    
                    if (CUser.user.isPetKeep(2, petIndex))
                    {
                        SetPetItemOnSecondChance(type);
                        break;
                    }
                    else
                    {
                        CUser.user.SetPetUp(2, petIndex);
                    }
                }

                break;
            // A type outside 0 to 5 gives a grade outside 1 to 3, so no pet is shown or granted.
            default:
                break;
        }
    }

    /// <summary>
    /// The reroll used when the first pet was already owned. It applies the same grade mapping, the
    /// 10% rare chance and the lower-grade rare requirement. It then grants its result through
    /// SetPetUp whether or not that pet is already kept, and its image and text overwrite those of
    /// the first roll.
    /// </summary>
    public void SetPetItemOnSecondChance(int type)
    {
        Debug.Log("second chance !!");

        int petGrade = (type / 2) + 1;
        int petIndex = -1;
        bool petRareChance = false;
        // Adding type twice offsets the seed from the first roll's Millisecond + type.
        UnityEngine.Random.InitState(DateTime.Now.Millisecond + type + type);
        int rand = UnityEngine.Random.Range(0, 10000);

        if (rand < 1000)
        {
            petRareChance = true;
        }
        else
        {
            petRareChance = false;
        }


        if (petGrade == 2 && petRareChance)
        {
            int rareMargineAndButterCount = 0;
            for (int i = 6; i < 9; i++)
            {
                if (CUser.user.isPetKeep(0, i))
                {
                    rareMargineAndButterCount++;
                }
            }

            if (rareMargineAndButterCount < 2)
            {
                petRareChance = false;
            }
        }
        else if (petGrade == 3 && petRareChance)
        {
            int rareMargineAndButterCount = 0;
            for (int i = 6; i < 9; i++)
            {
                if (CUser.user.isPetKeep(1, i))
                {
                    rareMargineAndButterCount++;
                }
            }

            if (rareMargineAndButterCount < 2)
            {
                petRareChance = false;
            }
        }

        switch (petGrade)
        {
            case 1:
                if (petRareChance)
                {
                    petIndex = rand % 3 + 6;
                    _itemImages[2].sprite = _bagOpenPanel._easyPets[petIndex];
                    _itemTexts[2].text = CPetInfo.petInfo.easyPetContent[petIndex].name;
                    CUser.user.SetPetUp(0, petIndex);
                }
                else
                {
                    petIndex = rand % 6;

                    _itemImages[2].sprite = _bagOpenPanel._easyPets[petIndex];
                    _itemTexts[2].text = CPetInfo.petInfo.easyPetContent[petIndex].name;
                    CUser.user.SetPetUp(0, petIndex);
                }

                break;
            case 2:
                if (petRareChance)
                {
                    petIndex = rand % 3 + 6;
                    _itemImages[2].sprite = _bagOpenPanel._normalPets[petIndex];
                    _itemTexts[2].text = CPetInfo.petInfo.normalPetContent[petIndex].name;
                    CUser.user.SetPetUp(1, petIndex);
                }
                else
                {
                    petIndex = rand % 6;

                    _itemImages[2].sprite = _bagOpenPanel._normalPets[petIndex];
                    _itemTexts[2].text = CPetInfo.petInfo.normalPetContent[petIndex].name;
                    CUser.user.SetPetUp(1, petIndex);
                }

                break;
            case 3:
                if (petRareChance)
                {
                    petIndex = rand % 3 + 6;

                    _itemImages[2].sprite = _bagOpenPanel._hardPets[petIndex];
                    _itemTexts[2].text = CPetInfo.petInfo.hardPetContent[petIndex].name;
                    CUser.user.SetPetUp(2, petIndex);


                }
                else
                {
                    petIndex = rand % 6;

                    _itemImages[2].sprite = _bagOpenPanel._hardPets[petIndex];
                    _itemTexts[2].text = CPetInfo.petInfo.hardPetContent[petIndex].name;
                    CUser.user.SetPetUp(2, petIndex);
                }

                break;
            default:
                break;
        }
    }
}
