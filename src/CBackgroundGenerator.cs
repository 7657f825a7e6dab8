/*
 * Places four copies of the background prefab in a vertical column on a 7.5-unit grid: one tile
 * above the given cell, the cell itself and two below.
 */
using UnityEngine;

public class CBackgroundGenerator : MonoBehaviour
{
    public GameObject _backgroundPrefab;

    public CPlayer _player;

    void Start()
    {
    }

    private void GenerateBackground(int x, int y)
    {
        // Example: x = 2, y = 1 puts the column at x 15 with tiles at y 15, 7.5, 0 and -7.5.
        Instantiate(_backgroundPrefab, new Vector3(x * 7.5f, y * 7.5f + 7.5f, 0f), Quaternion.identity);
        Instantiate(_backgroundPrefab, new Vector3(x * 7.5f, y * 7.5f + 0f, 0f), Quaternion.identity);
        Instantiate(_backgroundPrefab, new Vector3(x * 7.5f, y * 7.5f - 7.5f, 0f), Quaternion.identity);
        Instantiate(_backgroundPrefab, new Vector3(x * 7.5f, y * 7.5f - 15f, 0f), Quaternion.identity);
    }
}
