/*
 * Loads the pet table once and serves it to the menu and the pet panel. A single instance survives
 * scene loads. On Start it reads the "pets" CSV, splits the rows by level into three lists, then
 * tells CStartManager through PetDone that the data is ready. GetPetInfo looks pets up by group
 * and list position.
 */
using UnityEngine;
using System.Collections.Generic;

public class PetContent
{
    public int index, kind, percent;
    public string name = string.Empty;
}

public class CPetInfo : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to awake; any later copy destroys itself in Awake.
    /// </summary>
    public static CPetInfo petInfo = null;

    public List<PetContent> easyPetContent;
    public List<PetContent> normalPetContent;
    public List<PetContent> hardPetContent;

    void Awake()
    {
        if (petInfo)
        {
            DestroyImmediate(gameObject);
            return;
        }

        petInfo = this;
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        InitPets();
    }

    void InitPets()
    {
        easyPetContent = new List<PetContent>();
        normalPetContent = new List<PetContent>();
        hardPetContent = new List<PetContent>();

        // Rows keep their CSV order inside each list, so list position, not the index column, is
        // what callers pass as the detail index. Each (int) cast unboxes and throws unless the
        // reader stored that column as a boxed int.
        List<Dictionary<string, object>> data = CSVReader.Read("pets");
        for (var i = 0; i < data.Count; i++)
        {
            PetContent content = new PetContent();
            content.index = (int)data[i]["index"];
            content.kind = (int)data[i]["kind"];
            content.name = data[i]["name"].ToString();
            content.percent = (int)data[i]["percent"];

            // Rows with a level other than 0, 1 or 2 are dropped.
            if ((int)data[i]["level"] == 0)
            {
                easyPetContent.Add(content);
            }
            else if ((int)data[i]["level"] == 1)
            {
                normalPetContent.Add(content);
            }
            else if ((int)data[i]["level"] == 2)
            {
                hardPetContent.Add(content);
            }
        }

        // Runs only after all three lists are filled.
        GameObject.FindGameObjectWithTag("START_MANAGER").GetComponent<CStartManager>().PetDone();
    }

    /// <summary>
    /// The kind parameter is the group 0 to 2. An index past the end of the list throws, and any
    /// other group returns a fresh PetContent with an empty name and zero numbers.
    /// </summary>
    public PetContent GetPetInfo(int kind, int index)
    {
        PetContent content = new PetContent();

        switch (kind)
        {
            case 0:
                content = easyPetContent[index];
                break;

            case 1:
                content = normalPetContent[index];
                break;

            case 2:
                content = hardPetContent[index];
                break;
        }

        return content;
    }
}
