/*
 * Plays the card effect for a collected letter. PlayCardEffect shows the rabbit card, sets the
 * letter sprite and plays the Show animation, then closes the letter panel two seconds later.
 * OnChangeImage hides the rabbit card so only the letter remains visible.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CGetItemPanel : MonoBehaviour
{
    public Sprite _rabbitCard;
    public Sprite[] _letters;

    public Image _letterImage;
    public Image _rabbitImage;
    public Animator _anim;

    public CLetterPanel _letterPanel;


    /// <summary>
    /// Each call schedules its own close. Two pickups within two seconds therefore close the letter
    /// panel twice, first two seconds after the earlier pickup.
    /// </summary>
    public void PlayCardEffect(char temp)
    {
        _rabbitImage.gameObject.SetActive(true);
        SetImage(temp);
        _anim.Play("Show");
        StartCoroutine(CloseCoroutine(temp));
    }

    public void OnChangeImage()
    {
        _rabbitImage.gameObject.SetActive(false);
    }

    /// <summary>
    /// Maps an uppercase A to Z to its Alphabet value and uses that value as the index into
    /// _letters, so _letters must be ordered to match the enum. Any other character, including
    /// lowercase letters, leaves tempValue at 0 and shows _letters[0].
    /// </summary>
    void SetImage(char temp)
    { 
        int tempValue = 0;
        switch (temp)
        {
            case 'A':
                tempValue = (int)Alphabet.Alphabet_A;
                break;
            case 'B':
                tempValue = (int)Alphabet.Alphabet_B;
                break;
            case 'C':
                tempValue = (int)Alphabet.Alphabet_C;
                break;
            case 'D':
                tempValue = (int)Alphabet.Alphabet_D;
                break;
            case 'E':
                tempValue = (int)Alphabet.Alphabet_E;
                break;
            case 'F':
                tempValue = (int)Alphabet.Alphabet_F;
                break;
            case 'G':
                tempValue = (int)Alphabet.Alphabet_G;
                break;
            case 'H':
                tempValue = (int)Alphabet.Alphabet_H;
                break;
            case 'I':
                tempValue = (int)Alphabet.Alphabet_I;
                break;
            case 'J':
                tempValue = (int)Alphabet.Alphabet_J;
                break;
            case 'K':
                tempValue = (int)Alphabet.Alphabet_K;
                break;
            case 'L':
                tempValue = (int)Alphabet.Alphabet_L;
                break;
            case 'M':
                tempValue = (int)Alphabet.Alphabet_M;
                break;
            case 'N':
                tempValue = (int)Alphabet.Alphabet_N;
                break;
            case 'O':
                tempValue = (int)Alphabet.Alphabet_O;
                break;
            case 'P':
                tempValue = (int)Alphabet.Alphabet_P;
                break;
            case 'Q':
                tempValue = (int)Alphabet.Alphabet_Q;
                break;
            case 'R':
                tempValue = (int)Alphabet.Alphabet_R;
                break;
            case 'S':
                tempValue = (int)Alphabet.Alphabet_S;
                break;
            case 'T':
                tempValue = (int)Alphabet.Alphabet_T;
                break;
            case 'U':
                tempValue = (int)Alphabet.Alphabet_U;
                break;
            case 'V':
                tempValue = (int)Alphabet.Alphabet_V;
                break;
            case 'W':
                tempValue = (int)Alphabet.Alphabet_W;
                break;
            case 'X':
                tempValue = (int)Alphabet.Alphabet_X;
                break;
            case 'Y':
                tempValue = (int)Alphabet.Alphabet_Y;
                break;
            case 'Z':
                tempValue = (int)Alphabet.Alphabet_Z;
                break;
        }

        _letterImage.sprite = _letters[tempValue];
    }

    /// <summary>
    /// WaitForSeconds runs on scaled time, so a timeScale of zero delays the close.
    /// </summary>
    IEnumerator CloseCoroutine(char temp)
    {
        yield return new WaitForSeconds(2.0f);
        _letterPanel.CloseLetterPanel();
    }

}
