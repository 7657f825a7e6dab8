/*
 * Holds the player's whole save state as one serializable object: currency and item counts, best
 * time and score per difficulty, owned pets per difficulty, six bag slots, sound options, tutorial
 * and achievement flags, the equipped pet and purchase flags. Pet and Bag below are also marked
 * serializable, so their fields are serialized along with it. Print dumps part of this state to
 * the Unity console for debugging.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CSave
{
    // 재화정보
    public int gold;
    public int policeItem;
    public int colorItem;
    public int fallItem;
    public int goldItem;
    public float easybestTime;
    public int easybestScore;
    public float normalbestTime;
    public int normalbestScore;
    public float hardbestTime;
    public int hardbestScore;
    /// <summary>
    /// One pet list per difficulty, matching the easy, normal and hard best time and score fields
    /// above; each list starts empty rather than null.
    /// </summary>
    public List<Pet> easyPet = new List<Pet>();
    public List<Pet> normalPet = new List<Pet>();
    public List<Pet> hardPet = new List<Pet>();

    // 가방정보
    public int bagCount = 0;
    /// <summary>
    /// Bag slots are six fixed fields rather than a collection, so there are exactly bag0 to bag5
    /// to fill.
    /// </summary>
    public Bag bag0 = new Bag();
    public Bag bag1 = new Bag();
    public Bag bag2 = new Bag();
    public Bag bag3 = new Bag();
    public Bag bag4 = new Bag();
    public Bag bag5 = new Bag();

    // 옵션정보
    public bool isMusicOn = true;
    public bool isEffectOn = true;

    // 튜토리얼정보
    public bool isTutorialDone;

    // 게임모드정보
    public bool isNewbieDone;
    public bool isAmateurDone;
    public bool isProfessionalDone;

    // 펫도감정보
    public bool isAllPetColletDone;

    // 장인정신정보
    public bool isNewbieMasterDone;
    public bool isAmateurMasterDone;
    public bool isProfessionalMasterDone;

    // 질주왕정보
    public bool isNewbieJumperDone;
    public bool isAmateurJumperDone;
    public bool isProfessionalJumperDone;

    // 튜토리얼 단계
    public int tutorialLevel;

    // 장착 펫
    public string equipPet;
    public int petGroupIdx;
    public int petDetailIdx;

    // 컷씬 도감 보상 수령했는지
    public bool[] cartoon;

    // 광고인앱
    public string weeklyItem; // 1 , 0
    public string weeklyGold; // 1 , 0
    public bool didBuyRemoveAd;

    // 스타터팩
    public bool didBuyStarter;

    /// <summary>
     /// save debug
     /// </summary>
    public void Print()
    {
        Debug.Log("gold : " + gold);
        Debug.Log("policeItem : " + policeItem);
        Debug.Log("colorItem : " + colorItem);
        Debug.Log("fallItem : " + fallItem);
        Debug.Log("goldItem : " + goldItem);
        Debug.Log("easybestTime : " + easybestTime);
        Debug.Log("easybestScore : " + easybestScore);
        Debug.Log("normalbestTime : " + normalbestTime);
        Debug.Log("normalbestScore : " + normalbestScore);
        Debug.Log("hardbestTime : " + hardbestTime);
        Debug.Log("hardbestScore : " + hardbestScore);

        // Only the easy pet list is logged entry by entry; the normal and hard lists are not
        // printed.
        Debug.Log("easyPet.Count : " + easyPet.Count);

        foreach (var pet in easyPet)
        {
            // Logs Pet.index under the label "name".
            Debug.Log("name : " + pet.index);
            Debug.Log("isHave : " + pet.isHave);
        }

        Debug.Log("bagcount : " + bagCount);
        Debug.Log("bag0 : " + bag0);
        Debug.Log("bag1 : " + bag1);
        Debug.Log("bag2 : " + bag2);
        Debug.Log("bag3 : " + bag3);
        Debug.Log("bag4 : " + bag4);
        Debug.Log("bag5 : " + bag5);

    }
}

[System.Serializable]
public class Pet
{
    public int index;
    public bool isHave = false;
}

[System.Serializable]
public class Bag
{
    public string openTime;
    public bool isHave = false;
    /// <summary>
    /// -1 is the starting type of a bag that has not been given one.
    /// </summary>
    public int type = -1;
}
