/*
 * Moves the object in its local X and Y from the input axes, up to 20 units per second.
 */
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
        transform.Translate(new Vector3(20 * h * Time.deltaTime, 20 * v * Time.deltaTime, 0));//对我们当前位置进行平移操作
    }
}
