/*
 * Shows an animated loading text until four initialisation steps report completion through
 * WordDone, UserDone, PetDone and LoginDone, in any order. It then waits for a Fire1 press before
 * loading the Menu scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

// 초기화 상태를 기다리며 로딩을 표시하고, 완료되면 다음씬으로 넘어가는 매니저.
public class CStartManager : MonoBehaviour
{
    public Text _loadingText;

    // 초기화 완료 됐나?
    private bool isWordDone;
    private bool isUserDone;
    private bool isPetDone;
    private bool isLoginDone;

    private void Awake()
    {
        isWordDone = false;
        isUserDone = false;
        isPetDone = false;
        isLoginDone = false;
        StartCoroutine("Loading");
    }

    void Start()
    {
        
    }

    // 초기화 상태에 따라서 다음씬으로 넘어가는 함수. 
    void Update()
    {
        // 모든 초기화 작업이 끝났다면
        if (Input.GetButtonDown("Fire1") && isWordDone && isUserDone && isPetDone && isLoginDone)
        {
            SceneManager.LoadScene("Menu");
        }
    }

    // 로딩 상태표시 함수
    IEnumerator Loading()
    {
        _loadingText.text = "LOADING";
        int count = 0;

        while (true)
        {
            // A dot is added once per second; after the fourth dot the text resets in the same
            // step, so it shows LOADING., LOADING.., LOADING... and then LOADING again.
            yield return new WaitForSeconds(1.0f);

            _loadingText.text += ".";
            count++;

            if (count >= 4)
            {
                count = 0;
                _loadingText.text = "LOADING";
            }

            // 4가지 초기화가 완료 되었다면
            if (isWordDone && isUserDone && isPetDone && isLoginDone)
            {
                // The flags are checked only after each one-second wait, so the continue prompt
                // can appear up to a second after the last step finishes.
                break;
            }
        }

        _loadingText.text = "TOUCH SCREEN TO CONTINUE";
    }

    public void WordDone()
    {
        isWordDone = true;
    }

    public void UserDone()
    {
        isUserDone = true;
    }

    public void PetDone()
    {
        isPetDone = true;
    }

    public void LoginDone()
    {
        isLoginDone = true;
    }
}
