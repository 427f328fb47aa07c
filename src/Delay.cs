/*
 * Removes its own GameObject about 0.3 seconds after Start, counting down by frame time.
 */
using UnityEngine;

public class Delay : MonoBehaviour
{
    private float timer;

    private void Start()
    {
        this.timer = 0.3f;
    }

    private void Update()
    {
        // Using <= means a frame that overshoots zero still destroys the object.
        this.timer -= Time.deltaTime;
        if (this.timer <= 0f)
        {
            Destroy(this.gameObject);
        }
    }
}
