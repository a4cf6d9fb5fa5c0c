/*
 * Base platform actor whose empty collision hook subclasses override.
 */
using UnityEngine;

public class PlatFormBase:BaseActor
{
    protected virtual void OnCollisionEnter2D(Collision2D col)
    {

    }
}
