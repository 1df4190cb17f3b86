/*
 * LevelUpEnd deactivates this component's own GameObject.
 */
using UnityEngine;

public class LevelUpUI : MonoBehaviour
{
    public void LevelUpEnd()
    {
        gameObject.SetActive(false);
    }
}
