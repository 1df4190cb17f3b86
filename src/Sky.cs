/*
 * Turns this object about its local up axis, in the negative direction, by speed degrees per
 * second.
 */
using UnityEngine;

public class Sky : MonoBehaviour
{
    public float speed = 1;
    void Update()
    {
        transform.Rotate(-Vector3.up * speed * Time.deltaTime);
    }
}
