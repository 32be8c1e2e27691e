/*
 * Prints a table of gun levels: Start compounds cost, damage, clip size and ammo by their
 * multipliers once per level and logs each level as a line of tGun.AddGunLevel code.
 */
using UnityEngine;

public class GunLevelSimulator : MonoBehaviour {
    public float startCost = 10;
    public float costMultipler = 0.07f;
    public float startDamage = 25;
    public float damageMultiplier = 0.05f;
    public float bulletInClip = 1;
    public float bulletInClipMultiplier = 0.1f;
    public float maxBullet = 1;
    public float maxBulletMultiplier = 0.2f;
    public bool exp;
    public bool onlyOne;
    bool add;
    float currCost, currDamage;
    public int maxLevel;
    string output;
    int level;

	// Use this for initialization
	void Start () {
        for (int i = 1; i <= maxLevel; i++)
        {
            // Labels run from 2 to maxLevel + 1.
            level = i+1;
            if (exp)
            {
                startCost = startCost * (1 + costMultipler);
                startDamage = startDamage * (1 + damageMultiplier);

                // In exp mode the running values stay unrounded and only the output is rounded:
                // cost 10 × 1.07 = 10.7 prints 11, and damage 25 × 1.05 = 26.25 prints 26.
                currCost = Mathf.Round(startCost);
                currDamage = Mathf.Round(startDamage);
            }
            else if(add)
            {
                startCost = Mathf.Round(startCost * (1 + costMultipler));
                startDamage = Mathf.Round(startDamage * (1 + damageMultiplier));
            }

            // Rounding at each step keeps small counts fixed: 1 × 1.1 = 1.1 rounds back to 1, so a
            // clip of 1 never grows.
            if (!onlyOne)
                bulletInClip = Mathf.Round(bulletInClip * (1 + bulletInClipMultiplier));

            if (!onlyOne)
                maxBullet = Mathf.Round(maxBullet * (1 + maxBulletMultiplier));
         

            output += "\t tGun.AddGunLevel(" + level + ", " + currCost + ", " + currDamage + ", " + bulletInClip + "," + maxBullet + ");\n";
        }

        Debug.Log(output);
    
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
