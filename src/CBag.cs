/*
 * Drives one bag slot in the UI. SetBagImages shows the bag's sprite and starts a once-per-second
 * countdown to its open time, while DeleteBagImages and SetBagEmptyImages show the empty sprite
 * and disable the button. Clicking the slot hands its sprite and the slot itself to the shared
 * open panel. While isBagOenPanelOpen is set, the countdown also writes the remaining time and
 * minutes into that panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CBag : MonoBehaviour
{
    public Image _bagImage;
    public Sprite[] _bagSprites;

    public Button _button;
    public Text _countDownText;

    public GameObject _bagOpenPanel;
    public CBagOpenPanel _bagOpenPanelScript;
    public bool isBagOenPanelOpen;
    public bool isBagTimeDone;

    public int bagIndex;
    public int bagType;

    private TimeSpan diff;

    public CEffectSounds _effectSounds;

    void Awake()
    {
        isBagTimeDone = false;
        _countDownText.gameObject.SetActive(false);

    }

    void Start()
    {
        isBagOenPanelOpen = false;
        if (_bagOpenPanel.activeSelf)
        {
            _bagOpenPanel.SetActive(false);
        }
    }


    public void SetBagImages(Bag bag)
    {
        bagType = bag.type;
        _bagImage.sprite = _bagSprites[bag.type];
        _countDownText.gameObject.SetActive(true);
        _button.interactable = true;
        // The coroutine is started by name so that DeleteBagImages can stop it with StopCoroutine
        // using the same string.
        StartCoroutine("BagCountDown", Convert.ToDateTime(bag.openTime));
    }

    public void SetBagEmptyImages()
    {
        // Sprite index 6 is the image used for an empty slot, while bag types index the sprites
        // directly.
        _bagImage.sprite = _bagSprites[6];
        _button.interactable = false;
    }

    public void DeleteBagImages()
    {
        _bagImage.sprite = _bagSprites[6];
        _button.interactable = false;
        _countDownText.gameObject.SetActive(false);
        StopCoroutine("BagCountDown");
    }

    IEnumerator BagCountDown(DateTime tempTime)
    {
        while (true)
        {
            diff = tempTime.Subtract(DateTime.Now);

            // Once the open time has passed, the flag lets the click handler show OPEN and the
            // loop ends.
            if(diff.TotalSeconds < 0)
            {
                isBagTimeDone = true;
                break;
            }
            if (isBagOenPanelOpen)
            {
                // Only the hours, minutes and seconds components are shown, so whole days are
                // dropped; 1 h 5 min 9 s reads 01:05:09.
                _countDownText.text = string.Format("{0:D2}:{1:D2}:{2:D2}", diff.Hours, diff.Minutes, diff.Seconds);
                _bagOpenPanelScript._remainTimeText.text = _countDownText.text;
                // The panel receives whole remaining minutes, truncated, so 90.7 minutes passes
                // 90.
                _bagOpenPanelScript.SetButtonText((int)diff.TotalMinutes);
            }
            else
            {
                _countDownText.text = string.Format("{0:D2}:{1:D2}:{2:D2}", diff.Hours, diff.Minutes, diff.Seconds);
            }

            yield return new WaitForSeconds(1f);
        }

        if (isBagOenPanelOpen)
        {
            _countDownText.text = "OPEN";
            _bagOpenPanelScript._remainTimeText.text = _countDownText.text;
        }
        else
        {
            _countDownText.text = "OPEN";
        }
    }

    public void OnBagButtonClick()
    {
        _effectSounds.EffectPlay(Sounds.Button);

        _bagOpenPanelScript._bagImage.sprite = this._bagImage.sprite;
        _bagOpenPanelScript._bag = this;

        // diff holds the value from the last countdown tick, so it can be up to a second old.
        _bagOpenPanelScript.SetButtonText((int)diff.TotalMinutes);

        isBagOenPanelOpen = true;

        if(isBagTimeDone)
        {
            _bagOpenPanelScript._remainTimeText.text = "OPEN";
        }
        else
        {
            _bagOpenPanelScript._remainTimeText.text = _countDownText.text;
        }
        
        
        _bagOpenPanel.SetActive(true);
        
    }

    public void OnCloseBagPanel()
    {
        isBagOenPanelOpen = false;
        _bagOpenPanel.SetActive(false);
    }


}
