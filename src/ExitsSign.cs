using UnityEngine;

public class ExitsSign : MonoBehaviour
{
    SpriteRenderer spre;
    int c;
    bool isAdd = true;

    // Start is called before the first frame update
    void Start()
    {
        if(spre == null)
        {
            spre = GetComponent<SpriteRenderer>();
        }
        c = 0;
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
            c++;
        }
        else
        {
            c--;
        }
        Color col = spre.color;
        // c stays within 0..100, so alpha spans 0 to 1; c = 50 gives 0.5.
        col.a = 0.01f * c;
        spre.color = col;

        // Flip after drawing, so both extremes are shown once per cycle.
        if (c == 100)
        {
            isAdd = false;
        }
        if (c == 0)
        {
            isAdd = true;
        }
    }
}
