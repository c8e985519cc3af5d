using UnityEngine;

public class ExitsSign : MonoBehaviour
{
    SpriteRenderer spriteRenderer;
    int alphaPercent;
    bool isAdd = true;

    // Start is called before the first frame update
    void Start()
    {
        if(spriteRenderer == null)
        {
            spriteRenderer = GetComponent<SpriteRenderer>();
        }
        alphaPercent = 0;
        isAdd = true;
        InvokeRepeating("GradualChange", 0, 0.005f);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void GradualChange()
    {
        if (isAdd)
        {
            alphaPercent++;
        }
        else
        {
            alphaPercent--;
        }
        Color col = spriteRenderer.color;
        // alphaPercent stays within 0..100, so alpha spans 0 to 1; alphaPercent = 50 gives 0.5.
        col.a = 0.01f * alphaPercent;
        spriteRenderer.color = col;

        // Flip after drawing, so both extremes are shown once per cycle.
        if (alphaPercent == 100)
        {
            isAdd = false;
        }
        if (alphaPercent == 0)
        {
            isAdd = true;
        }
    }
}
