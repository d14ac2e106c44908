using UnityEngine;

public class PlayerTest : MonoBehaviour
{
    void Start()
    {

    }
    void Update()
    {
        float h = Input.GetAxis("Horizontal");
        float v = Input.GetAxis("Vertical");
        // Scales by fixedDeltaTime although this runs in Update, so the step per frame stays the
        // same at any frame rate; speed is 20 units per second only at the fixed-step rate.
        transform.Translate(new Vector3(20 * h * Time.fixedDeltaTime, 20 * v * Time.fixedDeltaTime, 0));//对我们当前位置进行平移操作
    }
}
