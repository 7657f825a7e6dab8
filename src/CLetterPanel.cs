using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CLetterPanel : MonoBehaviour
{
    private List<char> CODE_CHARACTER;

    public Image[] _curImages;

    // 문자 팻말 이미지
    public Sprite[] _letters;
    // LetterPanel 팻말 이미지
    public Image[] _letterImages;

    // 아이템을 획득할 시 나타내는 QuestClearCongratulationsPanel의 자식 게임 오브젝트
    public GameObject _getItemPanel;

    // 클릭할 때 이미지가 열릴 순서 번호(index)값
    public static int currOpenImageIdx;
    // LetterPanel에 있는 팻말 Image 갯수
    public static int letterLength;

    public CEffectSounds _effectSounds;

    public NativeShareNoImage _nativeShare;

    void Start()
    {
        // 아이템 얻었을 때 나타나는 패널을 비활성화 정지 시킨다.
        _getItemPanel.SetActive(false);
        currOpenImageIdx = 0;
    }

    // GameScene에서 정답이 난 힌트의 문자에 해당하는 이미지 갯수 문자로 넘어 오면은 실행 됨.
    public void SetLetter(List<char> CodeCharacter)
    {
        // LetterPanel의 글자 문자 팻말 갯수에 따라 나타내는 숫자를 다르게 수치 넘어옴. 
        CODE_CHARACTER = CodeCharacter;

        letterLength = CodeCharacter.Count;
        for (int i = 0; i < _letterImages.Length; i++)
        {
            if (i >= letterLength)
            {
                // 글자 수를 넘는 팻말들은 전부 비활성화 시켜서 보여주지 않는다.
                _letterImages[i].gameObject.SetActive(false);
            }
        }
    }

    public void LetterItemCountUp()
    {
        if (currOpenImageIdx == letterLength)
        {
            // 실행 하지 않음.
            return;
        }

        _curImages[currOpenImageIdx].fillAmount += 0.2f;
        if (_curImages[currOpenImageIdx].fillAmount >= 1.0f)
        {
            _effectSounds.EffectPlay(Sounds.GetLetter);

            _getItemPanel.SetActive(true);
            _getItemPanel.GetComponent<CGetItemPanel>().
                PlayCardEffect(CODE_CHARACTER[currOpenImageIdx]);

            // OpenLetter() 메소드는 현재 팻말 이미지를 해당 알파벳 이미지로 바꾸는 기능을 하는 메소드 이다.
            OpenLetter(CODE_CHARACTER[currOpenImageIdx]);

            // 열린 이미지 인덱스++
            currOpenImageIdx++;
        }
    }

    public void OpenLetter(char temp)
    {
        int index = 0;

        switch (temp)
        {
            case 'A':
                index = (int)Alphabet.Alphabet_A;
                break;
            case 'B':
                index = (int)Alphabet.Alphabet_B;
                break;
            case 'C':
                index = (int)Alphabet.Alphabet_C;
                break;
            case 'D':
                index = (int)Alphabet.Alphabet_D;
                break;
            case 'E':
                index = (int)Alphabet.Alphabet_E;
                break;
            case 'F':
                index = (int)Alphabet.Alphabet_F;
                break;
            case 'G':
                index = (int)Alphabet.Alphabet_G;
                break;
            case 'H':
                index = (int)Alphabet.Alphabet_H;
                break;
            case 'I':
                index = (int)Alphabet.Alphabet_I;
                break;
            case 'J':
                index = (int)Alphabet.Alphabet_J;
                break;
            case 'K':
                index = (int)Alphabet.Alphabet_K;
                break;
            case 'L':
                index = (int)Alphabet.Alphabet_L;
                break;
            case 'M':
                index = (int)Alphabet.Alphabet_M;
                break;
            case 'N':
                index = (int)Alphabet.Alphabet_N;
                break;
            case 'O':
                index = (int)Alphabet.Alphabet_O;
                break;
            case 'P':
                index = (int)Alphabet.Alphabet_P;
                break;
            case 'Q':
                index = (int)Alphabet.Alphabet_Q;
                break;
            case 'R':
                index = (int)Alphabet.Alphabet_R;
                break;
            case 'S':
                index = (int)Alphabet.Alphabet_S;
                break;
            case 'T':
                index = (int)Alphabet.Alphabet_T;
                break;
            case 'U':
                index = (int)Alphabet.Alphabet_U;
                break;
            case 'V':
                index = (int)Alphabet.Alphabet_V;
                break;
            case 'W':
                index = (int)Alphabet.Alphabet_W;
                break;
            case 'X':
                index = (int)Alphabet.Alphabet_X;
                break;
            case 'Y':
                index = (int)Alphabet.Alphabet_Y;
                break;
            case 'Z':
                index = (int)Alphabet.Alphabet_Z;
                break;
            default:
                break;
        }

        _curImages[currOpenImageIdx].sprite = _letters[index];
    }

    public void CloseLetterPanel()
    {
        _getItemPanel.SetActive(false);
    }

    public void OnHelpButtonClick()
    {
        string tempLetters = string.Empty;

        // 문자열을 문자 센다.
        for (int i = 0; i < letterLength; i++)
        {
            // 찾아낸 문자는 그대로, 아직 못 찾은 문자는 ?로 출력해준다.
            if (currOpenImageIdx - 1 >= i)
            {
                tempLetters += CODE_CHARACTER[i];
                tempLetters += " ";
            }
            else
            {
                tempLetters += "?";
                tempLetters += " ";
            }
        }
        Debug.Log("LETTERS : " + tempLetters);

        // NativeShareNoImage를 이용해서 도움 요청 문구와 문자, 게임 주소를 공유한다.
        _nativeShare.subject = "HELP !";
        _nativeShare.ShareMessage = "I need your awesome brain.. what's this word?\n\nLETTERS : " + tempLetters + "\n";
        _nativeShare.url = "https://play.google.com/store/apps/details?id=com.WeltaNia.SpyBunny";
        _nativeShare.Share();
    }

}
