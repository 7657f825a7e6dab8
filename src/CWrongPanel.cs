/*
 * Switches the assigned Animator to its Idle state whenever the panel is enabled.
 */
using UnityEngine;

public class CWrongPanel : MonoBehaviour
{
    public Animator _anim;
    private void OnEnable()
    {
        _anim.Play("Idle");
    }


    private void OnDisable()
    {
    }
}
