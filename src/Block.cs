/*
 * A two-color block that renders its current color, flips between its two colors when swapped, and
 * asks the grid to handle collisions when a falling block touches a resting one. The swapped flag
 * limits a block to one flip until that flag is reset.
 */
using System;
using UnityEngine;

public class Block : MonoBehaviour
{
    public bool swapped = false;
    public Color currentColor;
    public Color color1 = Color.red;
    public Color color2 = Color.blue;
    public bool falling = true;
    public float touchOffset = .11f;
    // Use this for initialization
    void Awake()
    {
        SetBasicColor();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void PickRandomColor()
    {
        // The integer overload of Range excludes its upper bound, so it returns 0 or 1 and each
        // color has even odds.
        currentColor = UnityEngine.Random.Range(0, 2) == 1 ? color1 : color2;
        SetColor();
    }

    public void Swap(bool alwaysSwap = false)
    {
        // Passing alwaysSwap bypasses the one-flip limit and leaves swapped false, so such a flip
        // never blocks later ones.
        if (alwaysSwap || !swapped)
        {
            //wait an offset since the first block must fall (and collide) at least a second to avoid false matches
            if (Grid.GetInstance().playing && Time.time >= Grid.GetInstance().GetLevelStartedTime() + touchOffset)
            {
                currentColor = currentColor == color1 ? color2 : color1;
                SetColor();
                swapped = !alwaysSwap;
            }
        }
    }

    public void SetBasicColor()
    {
        SetColor(color1);
    }

    public void SetNonBasicColor()
    {
        SetColor(color2);
    }

    public void SetColor(Color color)
    {
        currentColor = color;
        SetColor();
    }

    public void SetColor()
    {
        GetComponent<Renderer>().material.color = currentColor;
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        try
        {
            Block b = coll.gameObject.GetComponent<Block>();
            if (b != null)
            {
                // Only contact between one falling and one resting block triggers collision
                // handling; two falling blocks or two resting ones do nothing.
                if ((falling && !b.falling) || (b.falling && !falling))
                {
                    Grid.GetInstance().HandleCollisions();
                }
            }
        }
        catch (NullReferenceException) { }
    }

    public bool IsBasicColor()
    {
        return currentColor == color1;
    }
}
