/*
 * Keeps a 6 by 6 grid of 7.5-unit background tiles around this object and rebuilds it whenever the
 * object crosses into a new grid cell.
 */
using UnityEngine;
using System.Collections.Generic;

public class CPlayerFollowPos : MonoBehaviour {
    private int tempx = 0;
    private int tempy = 0;
    private int xIdx;
    private int yIdx;
    public GameObject _backgroundPrefab;
    List<GameObject> backgroundPrefabs;

    // Use this for initialization
    void Awake() {
        backgroundPrefabs = new List<GameObject>();
        xIdx = 0;
        yIdx = 0;
        MakeBackground();
    }
    void Update() {
        // Cell index by floor division: x = 8 gives 1, and x = -0.5 gives -1. An x change is
        // handled first, and a y change in the same frame is picked up on the next frame.
        tempx = Mathf.FloorToInt(transform.position.x / 7.5f);
        tempy = Mathf.FloorToInt(transform.position.y / 7.5f);
        if (tempx != xIdx) {
            xIdx = tempx;
            MakeBackground();
            DeleteBackground();
        } else if (tempy != yIdx) {
            yIdx = tempy;
            MakeBackground();
            DeleteBackground();
        }
    }
    void MakeBackground() {
        for (int i = xIdx; i < xIdx + 6; ++i) {
            for (int j = yIdx; j < yIdx + 6; ++j) {
                // Tiles span cells xIdx-2 to xIdx+3 and yIdx-3 to yIdx+2.
                GameObject temp = Instantiate(_backgroundPrefab, new Vector3((i - 2) * 7.5f, (j - 3) * 7.5f, 0), Quaternion.identity);
                backgroundPrefabs.Add(temp);
            }
        }
    }
    void DeleteBackground() {
        // New tiles are added after the old ones, so removing the first 36 destroys exactly the
        // previous grid.
        for (int i = 0; i < 36; ++i) {
            GameObject temp = backgroundPrefabs[0];
            backgroundPrefabs.RemoveAt(0);
            Destroy(temp);
        }
    }
}
