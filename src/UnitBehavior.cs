using UnityEngine;

public enum UnitState { Standing, MovingLeft, MovingRight, Shooting }

public abstract class UnitBehavior : MonoBehaviour
{
    public UnitState currentState;

    private void Update()
    {
        UpdateState();
    }

    protected abstract void UpdateState();
}
