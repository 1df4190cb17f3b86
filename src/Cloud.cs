/*
 * Moves the cloud along its own forward axis each frame. With Hide off it jumps 800 units back
 * once it passes world x 325. With Hide on it stops there.
 */
using UnityEngine;

public class Cloud : MonoBehaviour
{
    public float speed = 1;
    public bool Hide;

    void Update()
    {
        if(transform.position.x <= 325 || !Hide) // 구름 관련
        {
            transform.Translate(Vector3.forward * speed * Time.deltaTime);
        }
        if(transform.position.x >= 325 && !Hide)
        {
            transform.Translate(Vector3.back * 800);
        }
    }
}
