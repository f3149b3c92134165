/*
 * Pulses this object's scale between its start size and 0.2 larger while the static needShrinking
 * flag, shared by all instances, is set. The start size is restored when the object is disabled.
 */
using UnityEngine;

public class LevelNotification : MonoBehaviour {
    Vector2 startSize;
    Vector2 endSize;
    Vector2 velocity;
    Vector2 velocity2;

    public static bool needShrinking;

    bool growing = true;

    void Start()
    {
        startSize = transform.localScale;
        endSize = startSize + new Vector2(0.2f, 0.2f);
    }

    void Update()
    {
        if (needShrinking)
        {
            // While growing is true, the scale grows toward endSize. E.g. a start of 1 gives an
            // end of 1.2: growth stops above 1.1, then the scale shrinks until it is below 1.01.
            if (growing)
            {
                transform.localScale = Vector2.SmoothDamp(transform.localScale, endSize, ref velocity, 0.3f);
                if (transform.localScale.x > endSize.x - 0.1f)
                    growing = false;
            }
            else
            {
                transform.localScale = Vector2.SmoothDamp(transform.localScale, startSize, ref velocity2, 0.3f);
                if (transform.localScale.x < startSize.x + 0.01f)
                    growing = true;
            }
        }
    }
    void OnDisable()
    {
        transform.localScale = startSize;
    }
}
