/*
 * Scrolls a sky texture sideways and dims the map light as the level rises. Update pushes offset
 * and LightColor to the sky material and the light every frame, and sets Cloud.Hide while offset
 * is in (0.1, 0.75]. GameManager calls SkyOffsetUp on each level-up; it lowers offset by mValue
 * and darkens each colour channel by twice that.
 */
using UnityEngine;

public class EnviromentManager : MonoBehaviour
{
    public Renderer Sky;
    public Cloud Cloud;
    public Light MapLight;
    public Color LightColor;

    public float offset;
    public float mValue;

    private void Start()
    {
        // 밝음
        LightColor.r = 0.59f;
        LightColor.g = 0.59f;
        LightColor.b = 0.59f;
    }

    private void Update()
    {
        Sky.material.SetTextureOffset("_MainTex", new Vector2(offset, 0f));
        MapLight.color = LightColor;

        if (offset <= 0.75 && offset > 0.1)
        {
            Cloud.Hide = true;
        }
        else
        {
            Cloud.Hide = false;
        }

    }

    public void SkyOffsetUp()
    {
        // Offset only moves while strictly between 0 and 1. For example, with offset 0.05 and
        // mValue 0.1, offset goes to -0.05, and the next call snaps it to 0, after which the light
        // stops dimming.
        if (offset > 0 && offset < 1)
        {
            offset -= mValue;
            LightColor.r -= (mValue * 2);       // MapLight Color 감소
            LightColor.g -= (mValue * 2);
            LightColor.b -= (mValue * 2);
        }
        else
        {
            offset = 0.0f;
        }
    }
}
