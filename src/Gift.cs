/*
 * Shuffles three gifts. After one second all of them slide to x 0, and the holder is then hidden
 * behind an effect for about a second. Each gift then springs out to one of the three starting
 * local x positions. The order comes from r1, r2 and r3, which CheckSecondNumber and
 * CheckThirdNumber make into a permutation of 0, 1 and 2. gifts and pos each need at least three
 * entries.
 */
using System;
using System.Collections;
using UnityEngine;

public class Gift : MonoBehaviour
{
    public GameObject[] gifts;

    public GameObject effect;

    public GameObject holder;

    public int r1;

    public int r2;

    public int r3;

    public Vector3[] pos;

    private IEnumerator Start()
    {
        // Range with int bounds excludes the maximum, so this yields 0, 1 or 2.
        this.r1 = UnityEngine.Random.Range(0, 3);
        CheckSecondNumber();
        yield return new WaitForSeconds(1f);
        for (int i = 0; i < this.gifts.Length; i++)
        {
            // Saved before the move, so the final scatter targets the gifts' original spots.
            this.pos[i] = this.gifts[i].transform.localPosition;
            iTween.MoveTo(this.gifts[i], iTween.Hash(new object[]
            {
                "x",
                0
            }));
        }
        yield return new WaitForSeconds(1f);
        this.effect.gameObject.SetActive(true);
        this.holder.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.9f);
        this.holder.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        this.effect.gameObject.SetActive(false);
        // Gift 0 goes to the x once held by gift r1. Example: r1=2, r2=0, r3=1 sends gift 0 to
        // gift 2's spot, gift 1 to gift 0's spot and gift 2 to gift 1's spot.
        iTween.MoveTo(this.gifts[0], iTween.Hash(new object[]
        {
            "x",
            this.pos[this.r1].x,
            "islocal",
            true,
            "easeType",
            iTween.EaseType.spring
        }));
        iTween.MoveTo(this.gifts[1], iTween.Hash(new object[]
        {
            "x",
            this.pos[this.r2].x,
            "islocal",
            true,
            "easeType",
            iTween.EaseType.spring
        }));
        iTween.MoveTo(this.gifts[2], iTween.Hash(new object[]
        {
            "x",
            this.pos[this.r3].x,
            "islocal",
            true,
            "easeType",
            iTween.EaseType.spring
        }));
        yield break;
    }

    private void Update()
    {
    }

    /// <summary>
    /// Redraws until r3 differs from both r1 and r2. Only one of the three values is left, so each
    /// try succeeds with chance 1/3, and each miss adds one recursive call.
    /// </summary>
    private void CheckThirdNumber()
    {
        this.r3 = UnityEngine.Random.Range(0, 3);
        if (this.r3 == this.r2 || this.r3 == this.r1)
        {
            CheckThirdNumber();
        }
    }

    /// <summary>
    /// Redraws r2 until it differs from r1. Only the call that succeeds draws r3, so
    /// CheckThirdNumber starts once.
    /// </summary>
    private void CheckSecondNumber()
    {
        this.r2 = UnityEngine.Random.Range(0, 3);
        if (this.r1 == this.r2)
        {
            CheckSecondNumber();
        }
        else
        {
            CheckThirdNumber();
        }
    }
}
