/*
 * Shows cartoon panels behind lock images. Start hides every cartoon and every lock, then unlocks
 * slots 0 to 4 from the tutorial, newbie, amateur, professional and all-pet progress flags. One
 * cartoon is opened at a time and remembered in activeIdx until its OK button closes it.
 */
using UnityEngine;

public class CMenuCartoonPanel : MonoBehaviour
{
    public GameObject[] _lockImages;
    public GameObject[] _cartoonPanel;
    public CEffectSounds _effectSounds;

    private int activeIdx;

	void Start () {
        // -1 means no cartoon is open.
        activeIdx = -1;
        foreach (GameObject cartoon in _cartoonPanel)
        {
            cartoon.SetActive(false);
        }

        foreach (GameObject tempLock in _lockImages)
        {
            tempLock.SetActive(true);
        }

        // Each progress flag unlocks the matching slot, so _lockImages needs at least five
        // entries.
        if (CUser.user.GetTutorialDone()) {   _lockImages[0].SetActive(false);  }
        if (CUser.user.GetNewbieDone()) {       _lockImages[1].SetActive(false);    }
        if (CUser.user.GetAmateurDone()) {      _lockImages[2].SetActive(false);    }
        if (CUser.user.GetProfessionalDone()) {     _lockImages[3].SetActive(false);    }
        if (CUser.user.GetAllPetColletDone()) {     _lockImages[4].SetActive(false);    }
    }

    public void OnCartoonButtonClick(int idx)
    {
        _effectSounds.EffectPlay(Sounds.Button);

        _cartoonPanel[idx].SetActive(true);
        activeIdx = idx;
    }

    public void OnCartoonOkButtonClick()
    {
        _effectSounds.EffectPlay(Sounds.Button);

        // Valid only after OnCartoonButtonClick has set activeIdx to an opened cartoon.
        _cartoonPanel[activeIdx].SetActive(false);
        activeIdx = -1;
    }
}
