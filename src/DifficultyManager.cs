using UnityEngine;

public class DifficultyManager : MonoBehaviour
{
    public static DifficultyManager Instance;
    public int currentDifficulty;

    private void Awake()
    {
        Instance = this;
    }
}
