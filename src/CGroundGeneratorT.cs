/*
 * Keeps an inspector-assigned list of pieces and, on PlayerChanged, sends ChangeState to each one
 * that still exists.
 */
using System.Collections.Generic;

using UnityEngine;

public class CGroundGeneratorT : MonoBehaviour {

    public List<GameObject> GroundPrefabsList;

    private void Awake() {
    }

    public void PlayerChanged() {
        foreach (GameObject temp in this.GroundPrefabsList) {
            if (temp == null) {
                continue;
            }

            temp.SendMessage("ChangeState", SendMessageOptions.DontRequireReceiver);
        }
    }
}
