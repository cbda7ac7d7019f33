using UnityEngine;

public class LevelManager : MonoBehaviour
{
    public static LevelManager Instance;
    public bool ghostmode;
    public GameObject alienPrefab;

    private void Awake()
    {
        Instance = this;
    }
}
