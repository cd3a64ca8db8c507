/*
 * Runs a highlight along a row of arrow sprites, using unscaled time so it keeps moving when
 * Time.timeScale is 0.
 */
using UnityEngine;

public class MenuAnimatedArrows : MonoBehaviour
{
    public UISprite[] sprites;
    private float alpha;
    public float max = 2f;
    public float min = -1f;
    public float speed = 1f;
    public float alphaMul = 0.5f;
    public float add = 0.3f;

    void Update()
    {
        alpha += Time.unscaledDeltaTime * speed;
        if (alpha >= max)
        {
            alpha = min;
        }
        ResetAlpha();
    }

    void ResetAlpha()
    {
        for (int i = 0; i < sprites.Length; i++)
        {
            // Sprite i peaks when the phase reaches i*add; with add 0.3 and alpha 0.9, sprite 3
            // gets the full alphaMul and sprite 1 gets (1-0.6)*0.5 = 0.2.
            float distance = Mathf.Abs((i * add - alpha));
            if (distance <= 1f)
            {
                sprites[i].alpha = (1 - distance) * alphaMul;
            }
            else
            {
                sprites[i].alpha = 0;
            }
        }
    }
}
