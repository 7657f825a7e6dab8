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

    void SetImage(char temp)
    { 
        int tempValue = 0;
        switch (temp)
        {
            case 'A':
                tempValue = 0;
                break;
            case 'B':
                tempValue = 1;
                break;
            case 'C':
                tempValue = 2;
                break;
            case 'D':
                tempValue = 3;
                break;
            case 'E':
                tempValue = 4;
                break;
            case 'F':
                tempValue = 5;
                break;
            case 'G':
                tempValue = 6;
                break;
            case 'H':
                tempValue = 7;
                break;
            case 'I':
                tempValue = 8;
                break;
            case 'J':
                tempValue = 9;
                break;
            case 'K':
                tempValue = 10;
                break;
            case 'L':
                tempValue = 11;
                break;
            case 'M':
                tempValue = 12;
                break;
            case 'N':
                tempValue = 13;
                break;
            case 'O':
                tempValue = 14;
                break;
            case 'P':
                tempValue = 15;
                break;
            case 'Q':
                tempValue = 16;
                break;
            case 'R':
                tempValue = 17;
                break;
            case 'S':
                tempValue = 18;
                break;
            case 'T':
                tempValue = 19;
                break;
            case 'U':
                tempValue = 20;
                break;
            case 'V':
                tempValue = 21;
                break;
            case 'W':
                tempValue = 22;
                break;
            case 'X':
                tempValue = 23;
                break;
            case 'Y':
                tempValue = 24;
                break;
            case 'Z':
                tempValue = 25;
                break;
        }

        _letterImage.sprite = _letters[tempValue];
    }

    IEnumerator CloseCoroutine(char temp)
    {
        yield return new WaitForSeconds(2.0f);
        _letterPanel.CloseLetterPanel();
    }

}
