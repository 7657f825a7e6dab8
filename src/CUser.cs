/*
 * Keeps one player record for the whole session. The first instance loads the JSON save from
 * PlayerPrefs in Start, writing a default record first if none exists. Every setter changes the
 * in-memory CSave and then rewrites the whole record under the same key. Difficulty comes either
 * as an index (0 easy, 1 normal, 2 hard) or from the active scene name, and item and bag slots are
 * also picked by small integer indices. Loading ends by notifying the tagged start manager, and
 * the itemOn flags live only in memory.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CUser : MonoBehaviour
{
    /// <summary>
    /// Global access point, set by the first instance to reach Awake and kept across scene loads.
    /// </summary>
    public static CUser user = null;

    /// <summary>
    /// Flags for the four items during the current session, indexed like GetItem (0 goldItem, 1
    /// policeItem, 2 fallItem, 3 colorItem). UseItem sets them and RefreshItems clears them. The
    /// array is only allocated in Start, so using it earlier throws.
    /// </summary>
    [HideInInspector]
    public bool[] itemOn;

    #region Singleton

    /// <summary>
    /// In-memory copy of the save that every getter reads and every setter writes back in full. It
    /// is null until Start runs.
    /// </summary>
    private CSave loadedData;

    /// <summary>
    /// Start runs after every Awake in the scene, so the 300 frame cap that CWordManager sets in
    /// Start replaces the 60 set here.
    /// </summary>
    private void Awake()
    {
        // 프레임 설정
        Application.targetFrameRate = 60;

        // A second copy that arrives with a later scene destroys itself at once and returns. The
        // original instance, its loaded data and the static reference stay unchanged.
        if (user)
        {
            DestroyImmediate(this.gameObject);
            return;
        }

        user = this;
        // Kept alive across scene loads so the loaded record and the itemOn flags survive scene
        // changes.
        DontDestroyOnLoad(this.gameObject);
    }

    private void Start()
    {
        // All four flags start false, and RefreshItems clears them again before any data is
        // loaded.
        itemOn = new bool[4];
        RefreshItems();

        // An empty CSave is the target for FromJsonOverwrite, so any field missing from the stored
        // JSON keeps the default CSave gives it.
        loadedData = new CSave();
        // 세이브 데이터 없으면 새로 생성
        if (!PlayerPrefs.HasKey("PLAYER_DATA"))
        {
            // On the first run a default record is written here and then read back by LoadData,
            // the same as on any later launch.
            SaveNewData();
        }

        LoadData();
    }
    #endregion

    // 새로운 데이터 생성
    private void SaveNewData()
    {
        // Builds the starting record. Best times start at 9999999 so the first finished game
        // always beats them in SetScoreAndTime. The equipped pet starts with an empty name and
        // indices of -1.
        CSave temp = new CSave();
        // 초기화
        temp.gold = 0;

        temp.policeItem = 0;
        temp.colorItem = 0;
        temp.fallItem = 0;
        temp.goldItem = 0;

        temp.easybestTime = 9999999;
        temp.easybestScore = 0;

        temp.normalbestTime = 9999999;
        temp.normalbestScore = 0;

        temp.hardbestTime = 9999999;
        temp.hardbestScore = 0;

        temp.isTutorialDone = false;
        temp.isNewbieDone = false;
        temp.isAmateurDone = false;
        temp.isProfessionalDone = false;

        temp.isAllPetColletDone = false;
        temp.isNewbieMasterDone = false;
        temp.isAmateurMasterDone = false;
        temp.isProfessionalMasterDone = false;

        temp.isNewbieJumperDone = false;
        temp.isAmateurMasterDone = false;
        temp.isProfessionalJumperDone = false;

        temp.tutorialLevel = 0;

        // Four cartoon flags, all false. SetCartoon and GetCartoon index straight into this array.
        temp.cartoon = new bool[4];

        temp.equipPet = string.Empty;
        temp.petGroupIdx = -1;
        temp.petDetailIdx = -1;

        // Each difficulty gets nine unowned pets with indices 0 to 8, and isAllPetCollect relies
        // on these 27 entries. A separate Pet is built for each list, so owning a pet in one
        // difficulty never changes the others.
        for (int i = 0; i < 9; ++i)
        {
            Pet pet = new Pet();
            pet.isHave = false;
            pet.index = i;

            temp.easyPet.Add(pet);

            pet = new Pet();
            pet.isHave = false;
            pet.index = i;

            temp.normalPet.Add(pet);

            pet = new Pet();
            pet.isHave = false;
            pet.index = i;

            temp.hardPet.Add(pet);
        }

        temp.bagCount = 0;

        // Both weekly timestamps start at the current local time, stored as culture-formatted
        // DateTime text. SetBuyWeeklyItem and SetBuyWeeklyGold later move them seven days ahead.
        temp.weeklyItem = System.DateTime.Now.ToString();

        temp.weeklyGold = System.DateTime.Now.ToString();

        temp.didBuyRemoveAd = false;

        temp.didBuyStarter = false;

        // Written and flushed at once, so the LoadData call later in the same Start finds the key.
        string strSaveData = JsonUtility.ToJson(temp);
        PlayerPrefs.SetString("PLAYER_DATA", strSaveData);
        PlayerPrefs.Save();
    }

    // 데이터 로드
    private void LoadData()
    {
        // Start makes sure the key exists before this call.
        string loadedStrData = PlayerPrefs.GetString("PLAYER_DATA");
        JsonUtility.FromJsonOverwrite(loadedStrData, loadedData);

        // Tells the start manager that player data is ready. FindGameObjectWithTag returns null
        // when no object has the tag, and this line then throws.
        GameObject.FindGameObjectWithTag("START_MANAGER").GetComponent<CStartManager>().UserDone();
    }

    // 현재 골드
    public int GetGold()
    {
        return loadedData.gold;
    }

    // 현재 아이템
    public int GetItem(int index)
    {
        // Indices 0 to 3 map to the gold, police, fall and color items, matching itemOn. Any other
        // index returns 0.
        int result = 0;
        switch (index)
        {
            case 0:
                result = loadedData.goldItem;
                break;
            case 1:
                result = loadedData.policeItem;
                break;
            case 2:
                result = loadedData.fallItem;
                break;
            case 3:
                result = loadedData.colorItem;
                break;
        }

        return result;
    }

    // 골드 증가
    public void UpGold(int value)
    {
        loadedData.gold += value;

        SaveData();
    }

    public void DownGold(int value)
    {
        // No floor is applied here, so callers must confirm that the balance covers value.
        loadedData.gold -= value;

        SaveData();
    }

    // 아이템 증가
    public void UpItem(int index, int value)
    {
        // Buys one unit: the chosen item count rises by one and value is taken from gold as the
        // price. For example, gold 500 with value 120 on index 1 leaves 380 gold and one more
        // police item. An unknown index changes nothing but still saves.
        switch (index)
        {
            case 0:
                loadedData.goldItem++;
                loadedData.gold -= value;
                break;
            case 1:
                loadedData.policeItem++;
                loadedData.gold -= value;
                break;
            case 2:
                loadedData.fallItem++;
                loadedData.gold -= value;
                break;
            case 3:
                loadedData.colorItem++;
                loadedData.gold -= value;
                break;
        }

        SaveData();
    }

    public void UpItems(int quantity, int index, int value)
    {
        // Like UpItem, but adds quantity units for one total price. For example, quantity 5 and
        // value 400 on index 3 add five color items and take 400 gold.
        switch (index)
        {
            case 0:
                loadedData.goldItem += quantity;
                loadedData.gold -= value;
                break;
            case 1:
                loadedData.policeItem += quantity;
                loadedData.gold -= value;
                break;
            case 2:
                loadedData.fallItem += quantity;
                loadedData.gold -= value;
                break;
            case 3:
                loadedData.colorItem += quantity;
                loadedData.gold -= value;
                break;
        }

        SaveData();
    }

    // 아이템 사용
    public void UseItem(int[] index)
    {
        // Each listed index spends one unit and marks that item active for this session. A
        // repeated index spends once per occurrence. The record is saved after every index rather
        // than once at the end.
        foreach (int i in index)
        {
            switch (i)
            {
                case 0:
                    loadedData.goldItem--;
                    itemOn[0] = true;
                    break;
                case 1:
                    loadedData.policeItem--;
                    itemOn[1] = true;
                    break;
                case 2:
                    loadedData.fallItem--;
                    itemOn[2] = true;
                    break;
                case 3:
                    loadedData.colorItem--;
                    itemOn[3] = true;
                    break;
            }

            SaveData();
        }
    }

    // 아이템 
    public void RefreshItems()
    {
        // Resets the session flags only; the saved item counts are left unchanged.
        for (int i = 0; i < 4; i++)
        {
            itemOn[i] = false;
        }
    }


    public void UpBag(int index)
    {
        // Fills the first empty slot, checked in order from bag0 to bag5, with a bag of type
        // index. When all six slots are full, no slot changes.
        if (loadedData.bag0.isHave == false)
        {
            SetBag(loadedData.bag0, index);
        }
        else if (loadedData.bag1.isHave == false)
        {
            SetBag(loadedData.bag1, index);
        }
        else if (loadedData.bag2.isHave == false)
        {
            SetBag(loadedData.bag2, index);
        }
        else if (loadedData.bag3.isHave == false)
        {
            SetBag(loadedData.bag3, index);
        }
        else if (loadedData.bag4.isHave == false)
        {
            SetBag(loadedData.bag4, index);
        }
        else if (loadedData.bag5.isHave == false)
        {
            SetBag(loadedData.bag5, index);
        }

        // bagCount rises by one on every call, whichever branch ran.
        loadedData.bagCount += 1;

        SaveData();
    }

    public void DownBag(int index, int value)
    {
        // Empties slot index and charges value gold. The emptied slot gets type -1 and a null
        // openTime, and UpBag sees it as free again through isHave.
        switch (index)
        {
            case 0:
                loadedData.bag0.isHave = false;
                loadedData.bag0.type = -1;
                loadedData.bag0.openTime = null;
                loadedData.gold -= value;
                break;
            case 1:
                loadedData.bag1.isHave = false;
                loadedData.bag1.type = -1;
                loadedData.bag1.openTime = null;
                loadedData.gold -= value;
                break;
            case 2:
                loadedData.bag2.isHave = false;
                loadedData.bag2.type = -1;
                loadedData.bag2.openTime = null;
                loadedData.gold -= value;
                break;
            case 3:
                loadedData.bag3.isHave = false;
                loadedData.bag3.type = -1;
                loadedData.bag3.openTime = null;
                loadedData.gold -= value;
                break;
            case 4:
                loadedData.bag4.isHave = false;
                loadedData.bag4.type = -1;
                loadedData.bag4.openTime = null;
                loadedData.gold -= value;
                break;
            case 5:
                loadedData.bag5.isHave = false;
                loadedData.bag5.type = -1;
                loadedData.bag5.openTime = null;
                loadedData.gold -= value;
                break;
        }

        // bagCount falls by one on every call, including calls with an index outside 0 to 5.
        loadedData.bagCount -= 1;

        SaveData();
    }

    /// <summary>
    /// Marks the slot owned and stores its unlock moment as local time text. Type 1 opens in 20
    /// minutes, types 0 and 3 in one hour, type 2 in three hours, type 5 in eight hours and type 4
    /// in one day. For example, a type 2 bag set at 10:00 unlocks at 13:00. Any other type leaves
    /// openTime as it was.
    /// </summary>
    private void SetBag(Bag bag, int index)
    {
        bag.isHave = true;
        bag.type = index;

        switch (index)
        {
            case 0:
                bag.openTime = System.DateTime.Now.AddHours(1).ToString();
                break;
            case 1:
                bag.openTime = System.DateTime.Now.AddMinutes(20).ToString();
                break;
            case 2:
                bag.openTime = System.DateTime.Now.AddHours(3).ToString();
                break;
            case 3:
                bag.openTime = System.DateTime.Now.AddHours(1).ToString();
                break;
            case 4:
                bag.openTime = System.DateTime.Now.AddDays(1).ToString();
                break;
            case 5:
                bag.openTime = System.DateTime.Now.AddHours(8).ToString();
                break;
        }

    }

    public Bag GetBag(int index)
    {
        // Indices 0 to 5 return the stored slot; any other index returns this newly built Bag.
        Bag temp = new Bag();

        switch (index)
        {
            case 0:
                temp = loadedData.bag0;
                break;
            case 1:
                temp = loadedData.bag1;
                break;
            case 2:
                temp = loadedData.bag2;
                break;
            case 3:
                temp = loadedData.bag3;
                break;
            case 4:
                temp = loadedData.bag4;
                break;
            case 5:
                temp = loadedData.bag5;
                break;
        }

        return temp;
    }

    public int GetBagCount()
    {
        return loadedData.bagCount;
    }

    public int GetBestScore(int index)
    {
        // A result of -1 marks an index outside 0 to 2.
        int result = -1;
        switch (index)
        {
            case 0:
                result = loadedData.easybestScore;
                break;
            case 1:
                result = loadedData.normalbestScore;
                break;
            case 2:
                result = loadedData.hardbestScore;
                break;
        }

        return result;
    }

    public int GetBestScore()
    {
        // Same lookup, but keyed by the active scene name. Any scene other than EasyGame,
        // NormalGame or HardGame gives -1.
        Scene scene = SceneManager.GetActiveScene();

        int result = -1;
        if (scene.name == "EasyGame")
        {
            result = loadedData.easybestScore;
        }
        else if (scene.name == "NormalGame")
        {
            result = loadedData.normalbestScore;
        }
        else if (scene.name == "HardGame")
        {
            result = loadedData.hardbestScore;
        }

        return result;
    }

    public float GetBestTime(int index)
    {
        // A result of -1 marks an index outside 0 to 2.
        float result = -1;
        switch (index)
        {
            case 0:
                result = loadedData.easybestTime;
                break;
            case 1:
                result = loadedData.normalbestTime;
                break;
            case 2:
                result = loadedData.hardbestTime;
                break;
        }

        return result;
    }

    public float GetBestTime()
    {
        // Any scene other than the three game scenes gives -1.
        Scene scene = SceneManager.GetActiveScene();

        float result = -1;
        if (scene.name == "EasyGame")
        {
            result = loadedData.easybestTime;
        }
        else if (scene.name == "NormalGame")
        {
            result = loadedData.normalbestTime;
        }
        else if (scene.name == "HardGame")
        {
            result = loadedData.hardbestTime;
        }

        return result;
    }

    // 점수/시간 셋
    public void SetScore(int score)
    {
        // Keeps only a higher score for the current scene's difficulty. A lower or equal score is
        // ignored but the record is still saved.
        Scene scene = SceneManager.GetActiveScene();
        // 이지 모드
        if (scene.name == "EasyGame")
        {
            if (loadedData.easybestScore < score)
            {
                loadedData.easybestScore = score;
            }
        }
        // 노멀 모드
        else if (scene.name == "NormalGame")
        {
            if (loadedData.normalbestScore < score)
            {
                loadedData.normalbestScore = score;
            }
        }
        // 하드 모드
        else if (scene.name == "HardGame")
        {
            if (loadedData.hardbestScore < score)
            {
                loadedData.hardbestScore = score;
            }
        }

        SaveData();
    }

    public void SetScoreAndTime(int score, float time)
    {
        // Score and time are judged separately, so one run can set one best without the other. For
        // example, with a best of 900 points and 95.0 seconds, a run of 800 points in 90.0 seconds
        // keeps 900 but records 90.0.
        Scene scene = SceneManager.GetActiveScene();
        // 이지 모드
        if (scene.name == "EasyGame")
        {
            if (loadedData.easybestScore < score)
            {
                loadedData.easybestScore = score;
            }
            // A lower time is better, and the 9999999 starting value is always replaced by the
            // first result.
            if (loadedData.easybestTime > time)
            {
                loadedData.easybestTime = time;
            }
        }
        // 노멀 모드
        else if (scene.name == "NormalGame")
        {
            if (loadedData.normalbestScore < score)
            {
                loadedData.normalbestScore = score;
            }
            if (loadedData.normalbestTime > time)
            {
                loadedData.normalbestTime = time;
            }
        }
        // 하드 모드
        else if (scene.name == "HardGame")
        {
            if (loadedData.hardbestScore < score)
            {
                loadedData.hardbestScore = score;
            }
            if (loadedData.hardbestTime > time)
            {
                loadedData.hardbestTime = time;
            }
        }

        SaveData();
    }

    // 펫 보유여부
    public bool isPetKeep(int kind, int index)
    {
        bool result = false;

        // kind picks the list (0 easy, 1 normal, 2 hard) and index picks the pet. An index past
        // the list's end throws ArgumentOutOfRangeException, and an unknown kind returns false.
        switch (kind)
        {
            case 0:
                result = loadedData.easyPet[index].isHave;
                break;
            case 1:
                result = loadedData.normalPet[index].isHave;
                break;
            case 2:
                result = loadedData.hardPet[index].isHave;
                break;
        }

        return result;
    }

    // 펫 설정
    public void SetPetUp(int kind, int index)
    {
        // Only grants ownership; nothing in this class sets a pet's isHave back to false.
        switch (kind)
        {
            case 0:
                loadedData.easyPet[index].isHave = true;
                break;
            case 1:
                loadedData.normalPet[index].isHave = true;
                break;
            case 2:
                loadedData.hardPet[index].isHave = true;
                break;
        }

        SaveData();
    }

    // 펫 다모으기
    public bool isAllPetCollect()
    {
        // Counts owned pets across the three lists of nine, and returns true only when all 27 are
        // owned. Each list needs at least nine entries or the loop throws.
        int count = 0;

        for (int i = 0; i < 9; ++i)
        {
            if (loadedData.easyPet[i].isHave)
            {
                ++count;
            }
        }
        for (int i = 0; i < 9; ++i)
        {
            if (loadedData.normalPet[i].isHave)
            {
                ++count;
            }
        }
        for (int i = 0; i < 9; ++i)
        {
            if (loadedData.hardPet[i].isHave)
            {
                ++count;
            }
        }

        if (count >= 27)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    // 칭호 설정
    public void SetTutorialDone()
    {
        // Each title setter only raises its own flag to true and saves; none of them can clear a
        // title.
        loadedData.isTutorialDone = true;

        SaveData();
    }

    public void SetNewbieDone()
    {
        loadedData.isNewbieDone = true;

        SaveData();
    }

    public void SetAmateurDone()
    {
        loadedData.isAmateurDone = true;

        SaveData();
    }

    public void SetProfessionalDone()
    {
        loadedData.isProfessionalDone = true;

        SaveData();
    }

    public void SetAllPetColletDone()
    {
        loadedData.isAllPetColletDone = true;

        SaveData();
    }

    public void SetNewbieMasterDone()
    {
        loadedData.isNewbieMasterDone = true;

        SaveData();
    }

    public void SetAmateurMasterDone()
    {
        loadedData.isAmateurMasterDone = true;

        SaveData();
    }

    public void SetProfessionalMasterDone()
    {
        loadedData.isProfessionalMasterDone = true;

        SaveData();
    }

    public void SetNewbieJumperDone()
    {
        loadedData.isNewbieJumperDone = true;

        SaveData();
    }

    public void SetAmateurJumperDone()
    {
        loadedData.isAmateurJumperDone = true;

        SaveData();
    }

    public void SetProfessionalJumperDone()
    {
        loadedData.isProfessionalJumperDone = true;

        SaveData();
    }



    // 칭호 가져오기
    public int GetTutorialLevel()
    {
        // The getters read straight from the loaded record and never save.
        return loadedData.tutorialLevel;
    }

    public bool GetTutorialDone()
    {
        return loadedData.isTutorialDone;
    }

    public bool GetNewbieDone()
    {
        return loadedData.isNewbieDone;
    }

    public bool GetAmateurDone()
    {
        return loadedData.isAmateurDone;
    }

    public bool GetProfessionalDone()
    {
        return loadedData.isProfessionalDone;
    }

    public bool GetAllPetColletDone()
    {
        return loadedData.isAllPetColletDone;
    }

    public bool GetNewbieMasterDone()
    {
        return loadedData.isNewbieMasterDone;
    }

    public bool GetAmateurMasterDone()
    {
        return loadedData.isAmateurMasterDone;
    }

    public bool GetProfessionalMasterDone()
    {
        return loadedData.isProfessionalMasterDone;
    }

    public bool GetNewbieJumperDone()
    {
        return loadedData.isNewbieJumperDone;
    }

    public bool GetAmateurJumperDone()
    {
        return loadedData.isAmateurJumperDone;
    }

    public bool GetProfessionalJumperDone()
    {
        return loadedData.isProfessionalJumperDone;
    }

    // 튜토리얼
    public void SetTutorialLevel(int value)
    {
        // The tutorial level only moves forward. For example, a stored 3 with value 2 stays 3 and
        // nothing is saved.
        if (loadedData.tutorialLevel < value)
        {
            loadedData.tutorialLevel = value;
            SaveData();
        }
    }

    public void SetCartoon(int value)
    {
        // value must be a valid index into the saved cartoon array, which has four entries in a
        // new save.
        loadedData.cartoon[value] = true;
        SaveData();
    }

    public bool GetCartoon(int value)
    {
        return loadedData.cartoon[value];
    }

    // 현재 펫 이름 가져오기
    public string GetEquipPetName()
    {
        return loadedData.equipPet;
    }

    // 현재 펫 그룹 가져오기
    public int GetEquipPetGroup()
    {
        return loadedData.petGroupIdx;
    }

    // 현재 펫 디테일 가져오기
    public int GetEquipPetDetail()
    {
        return loadedData.petDetailIdx;
    }

    // 펫 정보 저장
    public void SetEquipPetName(string name, int groupIdx, int detailIdx)
    {

        // The name and both indices are stored together in a single save. A new save uses an empty
        // name with -1 indices.
        loadedData.equipPet = name;
        loadedData.petGroupIdx = groupIdx;
        loadedData.petDetailIdx = detailIdx;
        SaveData();
    }

    public void SetMusicOnOff(bool temp)
    {
        // Stores the flag as given and saves even when it has not changed.
        if (temp == true)
        {
            loadedData.isMusicOn = true;
        }
        else
        {
            loadedData.isMusicOn = false;
        }
        SaveData();
    }

    public void SetEffectOnOff(bool temp)
    {
        if (temp == true)
        {
            loadedData.isEffectOn = true;
        }
        else
        {
            loadedData.isEffectOn = false;
        }
        SaveData();
    }

    public bool GetMusicOnOff()
    {
        return loadedData.isMusicOn;
    }

    public bool GetEffectOnOff()
    {
        return loadedData.isEffectOn;
    }

    public bool GetDidBuyStarter()
    {
        return loadedData.didBuyStarter;
    }

    public bool GetDidBuyRemoveAd()
    {
        return loadedData.didBuyRemoveAd;
    }

    public void SetBuyWeeklyItem()
    {
        // Moves the weekly purchase time seven days past now. For example, a purchase at Monday
        // 09:00 stores the following Monday 09:00, in the same culture-formatted text.
        loadedData.weeklyItem = System.DateTime.Now.AddDays(7).ToString();

        SaveData();
    }

    public void SetBuyWeeklyGold()
    {
        loadedData.weeklyGold = System.DateTime.Now.AddDays(7).ToString();

        SaveData();
    }

    public void SetDidBuyStarter()
    {
        // One-way purchase flags: they are set to true and never cleared in this class.
        loadedData.didBuyStarter = true;
        SaveData();
    }

    public void SetDidBuyRemoveAd()
    {
        loadedData.didBuyRemoveAd = true;
        SaveData();
    }

    public string GetBuyWeeklyItem()
    {
        return loadedData.weeklyItem;
    }

    public string GetBuyWeeklyGold()
    {
        return loadedData.weeklyGold;
    }

    // 데이터 저장
    private void SaveData()
    {
        // Serializes the whole record each time, so every setter costs a full JSON write plus a
        // PlayerPrefs.Save flush.
        string temp = JsonUtility.ToJson(loadedData);
        PlayerPrefs.SetString("PLAYER_DATA", temp);
        PlayerPrefs.Save();
    }
}
