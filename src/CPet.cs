/*
 * Makes a pet trail the object tagged PET_POINT by easing toward its x and y each physics step. It
 * also holds the per-cause save chances that CPetManager rolls against.
 */
using UnityEngine;

//펫이 맵에서 돌아다니는 것처럼보이게 움직이는 스크립트

public class CPet : MonoBehaviour
{
    GameObject targetObj;

    [SerializeField]
    public float _smoothValue;

    /// <summary>
    /// Percent chances compared with a roll of 1 to 100 in CPetManager.didSaveLife; a value of 0
    /// turns that cause off without rolling.
    /// </summary>
    [SerializeField]
    public float _policeMistakeLivePercent;

    [SerializeField]
    public float _colorMistakeLivePercent;

    [SerializeField]
    public float _fallMistakeLivePercent;

    void Start()
    {
        targetObj = GameObject.FindGameObjectWithTag("PET_POINT");
    }

    /// <summary>
    /// Moves a fixed fraction of the remaining gap each step and keeps its own z. With _smoothValue
    /// 0.1 and a gap of 10 units it moves 1 unit, then 0.9, so it slows as it nears the point.
    /// </summary>
    void FixedUpdate()
    {
        Vector3 targetVet = new Vector3(targetObj.transform.position.x, targetObj.transform.position.y, transform.position.z);
        transform.position = Vector3.Lerp(transform.position, targetVet, _smoothValue);
    }
}
