/*
 * Level 11 mixes two colors. Each click1 or click2 toggles the clicked switch image between its
 * off and on sprites and picks a new random index into color1 or color2, never the same as the
 * previous one. setColor paints image1 and image2 with their picks and this object's Image with
 * their sum. The level finishes when both indexes are 2.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// level11
/// </summary>
public class Level11 : MonoBehaviour {

    public Color[] color1;
    public Color[] color2;

    int clickCount1 = 0;
    int clickCount2 = 0;


    Image mix;

    public Image image1;
    public Image image2;

    int index1 = -1;
    int index2 = -1;

    bool finished = false;

    public Sprite on;
    public Sprite off;


    void Awake()
    {
        mix = GetComponent<Image>();
    }

    public void click1(Image image)
    {
        if (Dialog.showed)
            return;

        if (finished)
            return;

        clickCount1++;

        // The first click makes the count odd, so the switch first shows the off sprite.
        if (clickCount1 % 2 == 0)
        {
            image.overrideSprite = on;
        }
        else
        {
            image.overrideSprite = off;
        }

        // Random.Range with int arguments excludes the upper bound; redrawing until the index
        // differs makes every click change the color.
        while (true)
        {
            int i = Random.Range(0, color1.Length);

            if (i != index1)
            {
                index1 = i;
                break;
            }
        }

        setColor();

    }

    public void click2(Image image)
    {
        if (Dialog.showed)
            return;

        if (finished)
            return;

        clickCount2++;
        if (clickCount2 % 2 == 0)
        {
            image.overrideSprite = on;
        }
        else
        {
            image.overrideSprite = off;
        }
        while (true)
        {
            int i = Random.Range(0, color2.Length);

            if (i != index2)
            {
                index2 = i;
                break;
            }
        }
        setColor();
    }


    void setColor()
    {
        // A side not yet picked adds transparent black, so the mix shows the other color alone.
        Color color1 = new Color(0, 0, 0, 0);
        Color color2 = new Color(0, 0, 0, 0);


        if (index1 != -1)
        {
            color1 = this.color1[index1];
            this.image1.color = this.color1[index1];
        }
        if (index2 != -1)
        {
            color2 = this.color2[index2];
            this.image2.color = this.color2[index2];
        }

        // Color addition is per channel, including alpha.
        mix.color = color1 + color2;

        // Element 2 of both inspector-set arrays is the winning pair.
        if (index1 == 2 && index2 == 2)
        {
            finish();
        }
    }


    void finish()
    {
        finished = true;

        

        LevelLoadManager.nextLevel();
    }

   
}
