/*
 * Draws a sprite bar that can show the player's life, the sanity percent of "orange", a wolf's
 * belly count or a given amount. It picks one of healthSprites by scaling a 0 to 100 percent to an
 * index from 0 to 18. Demage applies a hit to the linked Death and redraws the bar. UpIt also
 * starts a 100-frame colour blink that Update fades out.
 */
using UnityEngine;
using System.Collections.Generic;

public class HealthBar : MonoBehaviour {
    GameObject player;
    GameObject orange;
    public List<Sprite> healthSprites;
    public Death live;
    public Color fullColor;
    public Color emptyColor;
    public Color blinkColor;
    float blinkColorCounter;
    float amount;

    public void UpIt(int amount)
    {
        // This uses integer maths: 50 gives 50*18/100 = 9, and 100 gives 18, so the list needs 19
        // sprites.
        GetComponent<SpriteRenderer>().sprite = healthSprites[amount * 18 / 100];
        GetComponent<SpriteRenderer>().color = blinkColor;
        this.amount = amount;
        blinkColorCounter = 100;
    }
    public void UpSenity()
    {
        GetComponent<SpriteRenderer>().sprite =healthSprites[(int)(orange.GetComponent<Senity>().GetPercent()* 18 / 100)];
    }
    public void UpHealthBar()
    {
        GetComponent<SpriteRenderer>().sprite = healthSprites[(int)(player.GetComponent<Death>().GetPercentOfLive() * 18/ 100)];
    }
    public void UpHealthBarWolf()
    {
        // Ten sheep count as full: 5 sheep gives 500/10 = 50, then 50*18/100 = 9.
        GetComponent<SpriteRenderer>().sprite = healthSprites[transform.parent.parent.GetComponent<ThrowUp>().sheepsInBelly.Count*100/10*18/100];
        Color c = GetComponent<SpriteRenderer>().color;
        GetComponent<SpriteRenderer>().color = new Color(c.r, c.g, c.b,1);
    }
    public void Demage()
    {
        if (live)
        {
            if (live.GetComponent<AudioSourcer>())
                                live.GetComponent<AudioSourcer>().PlayDamage();
            live.ClasicDeath(new Vector2(0,0));

            if (live.healthPoitsText)
            {
                live.UpLivePointsText();
            }
        }
        
        try
        {
            // The sprite and alpha are refreshed after the hit, and any failure, such as no linked
            // Death, is caught and ignored.
            GetComponent<SpriteRenderer>().sprite = healthSprites[(int)(live.GetPercentOfLive() * 18 / 100)];
            Color c = GetComponent<SpriteRenderer>().color;
            GetComponent<SpriteRenderer>().color = new Color(c.r, c.g, c.b, 1);
        }
        catch
        {
        }
    }
	// Use this for initialization
	void Start () {
        player = GameObject.Find("player");
        orange = GameObject.Find("orange");
        if (!live)
        {
            live = transform.parent.parent.GetComponent<Death>();
        }
    }
	
	// Update is called once per frame
	void Update () {
        if (blinkColorCounter-- > 0)
        {
            
            // This blends from blinkColor to a colour between emptyColor and fullColor weighted by
            // amount. At counter 100 it is all blink, and at 0 it is all target. For example,
            // amount 50 targets the halfway point between emptyColor and fullColor.
            GetComponent<SpriteRenderer>().color = blinkColorCounter / 100 * blinkColor + (100 - blinkColorCounter) / 100 * (amount/100*fullColor + ((1 - amount/100))*emptyColor);
        }
        
    }
}
