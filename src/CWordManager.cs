/*
 * Loads three word lists, one per difficulty, from CSV resources into static lists that any script
 * can read. It then tells the start manager that the words are ready. A duplicate instance
 * destroys itself in Awake before its Start can run, so only the first instance fills the lists.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CWordManager : MonoBehaviour
{
    public static CWordManager wordManager = null;

    /// <summary>
    /// Static, so readers need no instance. They are null until InitWords runs in Start.
    /// </summary>
    public static List<string> wordsEasy;
    public static List<string> wordsNormal;
    public static List<string> wordsHard;

    #region Singleton

    private void Awake()
    {
        // A later copy destroys itself and returns, leaving the existing lists untouched.
        if (wordManager)
        {
            DestroyImmediate(this.gameObject);
            return;
        }

        wordManager = this;
        DontDestroyOnLoad(this.gameObject);
    }
    #endregion
    void Start()
    {
        //  프레임 설정
        Application.targetFrameRate = 300;

        // Start runs after every Awake in the scene, so this 300 frame cap replaces the 60 that
        // CUser sets.
        InitWords();
    }

    // 단어 파싱
    private void InitWords()
    {
        // The lists are recreated, so any repeat call replaces earlier words rather than adding to
        // them.
        wordsEasy = new List<string>();
        wordsNormal = new List<string>();
        wordsHard = new List<string>();

        // Each row comes back as a map from column name to value. A row that lacks the column
        // named below throws KeyNotFoundException.
        List<Dictionary<string, object>> databaseData = CSVReader.Read("words");

        for (int i = 0; i < databaseData.Count; ++i)
            wordsEasy.Add(databaseData[i]["easy"].ToString());

        databaseData.Clear();

        databaseData = CSVReader.Read("wordsNormal");

        for (int i = 0; i < databaseData.Count; ++i)
            wordsNormal.Add(databaseData[i]["normal"].ToString());

        databaseData.Clear();

        databaseData = CSVReader.Read("wordsHard");

        for (int i = 0; i < databaseData.Count; ++i)
            wordsHard.Add(databaseData[i]["hard"].ToString());

        // Throws if no object carries the START_MANAGER tag.
        GameObject.FindGameObjectWithTag("START_MANAGER").GetComponent<CStartManager>().WordDone();
    }

}
