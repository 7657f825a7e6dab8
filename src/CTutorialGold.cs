/*
 * Empty component: Start and Update do nothing.
 */
using UnityEngine;

public class CTutorialGold : MonoBehaviour
{   
    void Start()
    {
        
    }

    void Update()
    {

    }
}
