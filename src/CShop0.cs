using UnityEngine;
using UnityEngine.UI;

public class CShop0 : MonoBehaviour
{
    // 구입 버튼
    public Button _starterBuyButton;
    public Button _weeklyItemBuyButton;
    public Button _weeklyGoldBuyButton;

    // 주간 패키지 텍스트
    public Text _weeklyItemText;
    public Text _weeklyGoldText;

    void Start()
    {
    }

    // 광고제거 버튼 클릭
    public void OnBuyAdsButtonClick()
    {
       

    }

    // 광고제거 패널 복원버튼
    public void OnRestoreButtonClick()
    {
        

    }

    // 스타터팩 버튼 클릭
    public void OnStarterButtonClick()
    {
      

    }

    // 주간 1일 아이템 버튼 클릭
    public void OnWeeklyItemButtonClick()
    {
      

    }

    // 주간 1일 골드 버튼 클릭
    public void OnWeeklyGoldButtonClick()
    {
        
    }

}
