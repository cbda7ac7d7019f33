using UnityEngine;

public class Unit : MonoBehaviour
{
    public Floor currentFloor;
    public static Vector2 MovementBounds;
    public float speed = 100.0f;

    protected virtual void Update()
    {
        var behavior = GetComponent<UnitBehavior>();
        if (behavior == null) { return; }

        var position = transform.position;
        if (behavior.currentState == UnitState.MovingRight) { transform.rotation = new Quaternion(0, 1, 0, 0); position.x += speed * Time.deltaTime; }
        if (behavior.currentState == UnitState.MovingLeft) { transform.rotation = Quaternion.identity; position.x -= speed * Time.deltaTime; }
        transform.position = position;

        var animator = GetComponent<CustomAnimator>();
        if (animator != null) { animator.Play(behavior.currentState.ToString()); }
    }

    protected virtual void LateUpdate()
    {
        UpdatePosition();
    }

    public void UpdatePosition()
    {
        var position = transform.position;
        position.x = Mathf.Clamp(position.x, MovementBounds.x, MovementBounds.y);
        transform.position = position;
    }

    public virtual void Die()
    {
        Destroy(gameObject);
    }
}
