/*
 * Sells the letters of the current answer one at a time for gold, showing each bought letter as an
 * alphabet sprite in a row of masked slots. SetImageOn must run first: it resets the hint count
 * and copies the answer from the tutorial or normal game manager into code. OnEnable,
 * OnHintButtonClick and SetHintAlpha all read code at position hintLevel. Each purchase reveals
 * one slot, charges the price GetHintCost picks for that level, and hides the button until
 * _didType is set true again and the panel is re-enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class CHintPanel : MonoBehaviour
{
    public Mask[] _masks;
    public Image[] _images;
    public Sprite[] _alphabets;
    public Text _hintText;
    public Text _itemGoldText;
    public Button _hintButton;
    public CEffectSounds _effectSounds;

    /// <summary>
    /// When true, re-enabling the panel shows the hint button again. A purchase sets it false, and
    /// the input panel sets it true after a wrong typed answer, so at most one letter is bought per
    /// wrong attempt.
    /// </summary>
    public bool _didType = true;

    /// <summary>
    /// Count of letters already bought; it is also the index of the next letter to reveal and the
    /// step in the price table.
    /// </summary>
    int hintLevel;
    private string code;

	void Start ()
    {
        // Masks start disabled; SetHintAlpha enables the mask of each slot as its letter is
        // bought.
        foreach (Mask temp in _masks)
        {
            temp.enabled = false;
        }
	}

    private void OnEnable()
    {
        // The button is offered only while letters remain and the player has typed since the last
        // purchase. For example, with a 4-letter code and hintLevel 4 it stays hidden.
        if (hintLevel < code.Length && _didType == true)
        {
            _hintText.text = "GET HINT" + "\n" + GetHintCost() + " G";
            _hintButton.gameObject.SetActive(true);
        }
    }

    private void OnDisable()
    {
        
    }

    public void SetImageOn()
    {
        // Resetting here restarts pricing at 100 G for each new code.
        hintLevel = 0;

        /*
         * 현재 씬이 튜토리얼 씬이면 CGameManagerT의 Code를 가져다가,
         * 그렇지 않으면 CGameManager의 Code를 가져다가 CODE(힌트List)에
         * 변수를 지정을 해줬다.
        */
        if (CSceneData.sceneName == "TutorialGame")
        {
            code = CGameManagerT.CODE;
        }
        else
        {
            code = CGameManager.CODE;
        }

        /*
         * CODE(힌트List)의 글자 수만큼 _masks[]를 활성화하고,
         * 남는 인덱스의 _masks[]는 GameObject.SetActive(false)로 비활성화한다.
        */
        for (int i = 0; i < code.Length; i++)
        {
            // Shows one slot per letter, so code must not be longer than _masks.
            _masks[i].gameObject.SetActive(true);
        }

        for (int i = code.Length; i < _images.Length; i++)
        {
            // Slots past the end of the code are hidden, so a short code leaves no empty slots on
            // screen.
            _masks[i].gameObject.SetActive(false);
        }
    }

    /*
     * hintLevel 변수는 힌트의 라운드를 정하는 변수 이다.
    */
    public void OnHintButtonClick()
    {
        _effectSounds.EffectPlay(Sounds.Button);

        int cost = GetHintCost();

        // With too little gold nothing changes: no letter is revealed, nothing is charged, and the
        // button stays.
        if (cost > CUser.user.GetGold())
        {
            return;
        }

        // The letter is revealed before hintLevel is incremented because SetHintAlpha reads the
        // current level. On the first click it reveals code[0] and charges 100, then hintLevel
        // becomes 1, so the next price is 200.
        SetHintAlpha();

        CUser.user.DownGold(cost);
        _itemGoldText.text = CUser.user.GetGold().ToString();
        hintLevel++;
        // Hiding the button and clearing _didType keeps OnEnable from offering another hint until
        // a new answer is typed.
        _hintButton.gameObject.SetActive(false);
        _didType = false;
    }

    /*
     * 힌트 타입시 골드 감소양 정하는 메소드
    */
    private int GetHintCost()
    {
        int cost = 0;
        // Prices rise 100, 200, 500, 1000, 5000 and 10000 for levels 0 to 5; any higher level
        // falls to default and costs 0.
        switch (hintLevel)
        {
            case 0:
                cost = 100;
                break;
            case 1:
                cost = 200;
                break;
            case 2:
                cost = 500;
                break;
            case 3:
                cost = 1000;
                break;
            case 4:
                cost = 5000;
                break;
            case 5:
                cost = 10000;
                break;
            default:
                break;
        }

        return cost;
    }

    /*
     * 정답 알파벳 사진이 켜지는 기능을 하는 메소드
     */
    private void SetHintAlpha()
    {
        // The letter to reveal is the character at hintLevel, which must be below code.Length.
        char temp = code[hintLevel];
        int charIndex = 0;
        // Maps an uppercase letter to its Alphabet value, which is used as the index into
        // _alphabets. Any other character leaves charIndex at 0.
        switch (temp)
        {
            case 'A':
                charIndex = (int)Alphabet.Alphabet_A;
                break;
            case 'B':
                charIndex = (int)Alphabet.Alphabet_B;
                break;
            case 'C':
                charIndex = (int)Alphabet.Alphabet_C;
                break;
            case 'D':
                charIndex = (int)Alphabet.Alphabet_D;
                break;
            case 'E':
                charIndex = (int)Alphabet.Alphabet_E;
                break;
            case 'F':
                charIndex = (int)Alphabet.Alphabet_F;
                break;
            case 'G':
                charIndex = (int)Alphabet.Alphabet_G;
                break;
            case 'H':
                charIndex = (int)Alphabet.Alphabet_H;
                break;
            case 'I':
                charIndex = (int)Alphabet.Alphabet_I;
                break;
            case 'J':
                charIndex = (int)Alphabet.Alphabet_J;
                break;
            case 'K':
                charIndex = (int)Alphabet.Alphabet_K;
                break;
            case 'L':
                charIndex = (int)Alphabet.Alphabet_L;
                break;
            case 'M':
                charIndex = (int)Alphabet.Alphabet_M;
                break;
            case 'N':
                charIndex = (int)Alphabet.Alphabet_N;
                break;
            case 'O':
                charIndex = (int)Alphabet.Alphabet_O;
                break;
            case 'P':
                charIndex = (int)Alphabet.Alphabet_P;
                break;
            case 'Q':
                charIndex = (int)Alphabet.Alphabet_Q;
                break;
            case 'R':
                charIndex = (int)Alphabet.Alphabet_R;
                break;
            case 'S':
                charIndex = (int)Alphabet.Alphabet_S;
                break;
            case 'T':
                charIndex = (int)Alphabet.Alphabet_T;
                break;
            case 'U':
                charIndex = (int)Alphabet.Alphabet_U;
                break;
            case 'V':
                charIndex = (int)Alphabet.Alphabet_V;
                break;
            case 'W':
                charIndex = (int)Alphabet.Alphabet_W;
                break;
            case 'X':
                charIndex = (int)Alphabet.Alphabet_X;
                break;
            case 'Y':
                charIndex = (int)Alphabet.Alphabet_Y;
                break;
            case 'Z':
                charIndex = (int)Alphabet.Alphabet_Z;
                break;
            default:
                break;
        }
        // Slot hintLevel matches the letter's position in the code, so letters appear left to
        // right.
        _masks[hintLevel].enabled = true;
        _images[hintLevel].sprite = _alphabets[charIndex];
    }
}
