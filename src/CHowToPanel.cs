/*
 * Pages through a set of help panels, showing only the panel at currIdx along with a page counter
 * and left, right and OK buttons. Outside the tutorial, OnEnable starts at page 0 and the arrows
 * step between the first and last panel, clamped at both ends. In the tutorial scene, SetPanelPage
 * chooses the starting page and the arrows move within a two-page pair, swapping which of left,
 * right and OK is visible.
 */
using UnityEngine;
using UnityEngine.UI;

public class CHowToPanel : MonoBehaviour
{
    public Button _okButton;
    public Button _leftButton;
    public Button _rightButton;
    public Text _currText;

    /// <summary>
    /// Index into panels of the page on screen; SetPanelsOnOff activates only this one.
    /// </summary>
    public int currIdx;
    public GameObject[] panels;

    public CEffectSounds _effectSounds;

    public bool isTutorialScene;

	void Start ()
    {

    }

    public void OnLeftButtonClick()
    {
        _effectSounds.EffectPlay(Sounds.Button);

        // In the tutorial the arrows move within the two-page pair that SetPanelPage case 1 sets
        // up. Going left always lands on the first page, so only right is offered and OK waits for
        // page two.
        if (isTutorialScene)
        {
            currIdx--;

            _currText.text = "1/2";

            SetPanelsOnOff();

            _leftButton.gameObject.SetActive(false);
            _rightButton.gameObject.SetActive(true);
            _okButton.gameObject.SetActive(false);
        }
        else
        {
            currIdx--;

            // Clamping keeps repeated presses on page 0.
            if (currIdx < 0)
            {
                currIdx = 0;
            }

            // The counter shows currIdx + 1 over a fixed total of 5; for example, currIdx 2 shows
            // 3/5.
            _currText.text = (currIdx + 1) + "/5";

            SetPanelsOnOff();

            SetLeftRightButtons();
        }
    }

    public void OnRightButtonClick()
    {
        _effectSounds.EffectPlay(Sounds.Button);

        if (isTutorialScene)
        {
            currIdx++;

            _currText.text = "2/2";

            SetPanelsOnOff();
            _leftButton.gameObject.SetActive(true);
            _rightButton.gameObject.SetActive(false);
            _okButton.gameObject.SetActive(true);
        }
        else
        {
            currIdx++;

            // Clamping at the last panel: with 5 panels, currIdx stays at 4.
            if (currIdx >= panels.Length)
            {
                currIdx = panels.Length - 1;
            }

            _currText.text = (currIdx + 1) + "/5";

            SetPanelsOnOff();

            SetLeftRightButtons();
        }
    }

    /// <summary>
    /// Left is hidden on the first page, right is hidden on the last, and both are shown in
    /// between.
    /// </summary>
    private void SetLeftRightButtons()
    {
        if (currIdx == 0)
        {
            _leftButton.gameObject.SetActive(false);
            _rightButton.gameObject.SetActive(true);
        }
        else if (currIdx == (panels.Length - 1))
        {
            _leftButton.gameObject.SetActive(true);
            _rightButton.gameObject.SetActive(false);
        }
        else
        {
            _leftButton.gameObject.SetActive(true);
            _rightButton.gameObject.SetActive(true);
        }
    }

    private void SetPanelsOnOff()
    {
        for (int i=0; i<panels.Length; i++)
        {
            if (i == currIdx)
            {
                panels[i].SetActive(true);
            }
            else
            {
                panels[i].SetActive(false);
            }
        }
    }

    public void SetPanelPage(int index)
    {
        currIdx = index;

        // Indices 0, 3 and 4 are single pages with both arrows hidden. Index 1 is the first of a
        // pair, so right is shown and OK is hidden. Any other index only sets currIdx.
        switch (index)
        {
            case 0:
                _currText.text = "1/1";
                _leftButton.gameObject.SetActive(false);
                _rightButton.gameObject.SetActive(false);
                break;
            case 1:
                _currText.text = "1/2";
                _leftButton.gameObject.SetActive(false);
                _rightButton.gameObject.SetActive(true);
                _okButton.gameObject.SetActive(false);
                break;
            case 3:
                _currText.text = "1/1";
                _leftButton.gameObject.SetActive(false);
                _rightButton.gameObject.SetActive(false);
                break;
            case 4:
                _currText.text = "1/1";
                _leftButton.gameObject.SetActive(false);
                _rightButton.gameObject.SetActive(false);
                break;
            default:
                break;


        }

        SetPanelsOnOff();
    }

    private void OnEnable()
    {
        // The tutorial keeps whatever page SetPanelPage chose; elsewhere each opening restarts at
        // page 1.
        if (isTutorialScene)
        {
            
        }
        else
        {
            currIdx = 0;
            _currText.text = (currIdx + 1) + "/5";
            SetLeftRightButtons();
            SetPanelsOnOff();
        }
    }
}
