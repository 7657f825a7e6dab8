/*
 * Tutorial checkpoint trigger: when the player enters, it saves its _index as the tutorial level
 * and, for indices below 5, opens the help panel at that page once.
 */
using UnityEngine;

// 튜토리얼에서 체크포인트
public class CTutorialCol : MonoBehaviour
{
    // 몇단계 튜토리얼?
    public int _index;

    // 튜토리얼 on / off
    private bool didOn;

    // 도움말
    public GameObject _howToPanel;
    private void Awake()
    {
        didOn = false;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "PLAYER" && didOn == false)
        {
            // 세이브
            CUser.user.SetTutorialLevel(_index);

            if (_index >= 5)
            {
                // Returns before didOn is set, so checkpoints 5 and above save the level on every
                // player entry and show no help.
                return;
            }

            // 도움말 켜기
            didOn = true;
            _howToPanel.SetActive(true);
            _howToPanel.GetComponent<CHowToPanel>().isTutorialScene = true;
            _howToPanel.GetComponent<CHowToPanel>().SetPanelPage(_index);
        }
    }

}
