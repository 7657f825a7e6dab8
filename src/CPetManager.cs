/*
 * Spawns the equipped pet in a game scene and decides whether it saves the player from a death.
 * Start clears the flags and calls MakePet, which instantiates the prefab chosen by CUser's
 * equipped group and detail and keeps its CPet. didSaveLife then rolls against that pet's percent
 * for the cause of death. A save uses up the pet or its extra life.
 */
using UnityEngine;

public class CPetManager : MonoBehaviour
{

    [SerializeField]
    public GameObject[] _easyPetPrefs;
    [SerializeField]
    public GameObject[] _normalPetPrefs;
    [SerializeField]
    public GameObject[] _hardPetPrefs;

    /// <summary>
    /// True while a spawned pet is present; it stays false when nothing is equipped and turns false
    /// once the pet is used up.
    /// </summary>
    public bool isPetOn;

    public CPet _currentPet;

    /// <summary>
    /// Extra save given only to group 2 pets at detail 6, 7 or 8, the same pets the menus label
    /// TWICE.
    /// </summary>
    public bool isliveTwice;

    void Start()
    {
        isliveTwice = false;
        isPetOn = false;
        MakePet();
    }

    private void MakePet()
    {
        // With no equipped pet, isPetOn stays false and _currentPet is not set, and didSaveLife
        // reads _currentPet.
        if (CUser.user.GetEquipPetName() == string.Empty)
        {
            return;
        }

        isPetOn = true;

        //펫 종류
        int currIdx = CUser.user.GetEquipPetGroup();
        //펫 종류의 세부
        int detailIdx = CUser.user.GetEquipPetDetail();

        // The prefab arrays must follow the same group and detail order as CPetInfo's lists.
        switch (currIdx)
        {
            case 0:
                GameObject pet = Instantiate(_easyPetPrefs[detailIdx]);
                _currentPet = pet.GetComponent<CPet>();
                break;

            case 1:
                GameObject pet2 = Instantiate(_normalPetPrefs[detailIdx]);
                _currentPet = pet2.GetComponent<CPet>();
                break;

            case 2:
                GameObject pet3 = Instantiate(_hardPetPrefs[detailIdx]);
                _currentPet = pet3.GetComponent<CPet>();
                if(detailIdx == 6 || detailIdx == 7 || detailIdx == 8)
                {
                    isliveTwice = true;
                }
                break;
        }
    }

    /// <summary>
    /// deadType 1 uses the police chance, 2 the fall chance and 3 the colour chance; any other
    /// value returns false. A chance of 0 returns false without rolling. On a save the extra life
    /// is spent first, and only a later save destroys the pet and clears isPetOn.
    /// </summary>
    public bool didSaveLife(int deadType)
    {
        bool result = false;

        switch (deadType)
        {
            case 1:
                if (_currentPet._policeMistakeLivePercent == 0)
                {
                    return result;
                }
                if (GetRandNum() <= _currentPet._policeMistakeLivePercent)
                {
                    if(isliveTwice == true)
                    {
                        isliveTwice = false;
                    }
                    else
                    {
                        isPetOn = false;
                        Destroy(_currentPet.gameObject);
                    }

                    result = true;
                }
                break;

            case 2:
                if (_currentPet._fallMistakeLivePercent == 0)
                {
                    return result;
                }

                if (GetRandNum() <= _currentPet._fallMistakeLivePercent)
                {
                    if (isliveTwice == true)
                    {
                        isliveTwice = false;
                    }
                    else
                    {
                        isPetOn = false;
                        Destroy(_currentPet.gameObject);
                    }

                    result = true;
                }
                break;

            case 3:
                if (_currentPet._colorMistakeLivePercent == 0)
                {
                    return result;
                }

                if (GetRandNum() <= _currentPet._colorMistakeLivePercent)
                {
                    if (isliveTwice == true)
                    {
                        isliveTwice = false;
                    }
                    else
                    {
                        isPetOn = false;
                        Destroy(_currentPet.gameObject);
                    }

                    result = true;
                }
                break;
        }

        return result;
    }

    /// <summary>
    /// Gives 1 to 100 with equal weight, because the 10000 values split evenly into 100 remainders.
    /// With a chance of 30, rolls 1 to 30 save, which is 30 percent.
    /// </summary>
    private int GetRandNum()
    {
        int result = Random.Range(0, 10000);
        result = (result % 100) + 1;
        return result;
    }

}
