/*
 * Holds a reward's type and amount for a single payout.
 */
using UnityEngine;

public class RewData
{
    public RewType type;
    public float num;

    public RewData(RewType t,float n) {
        type = t;
        num = n;
    }
}
