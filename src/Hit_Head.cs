/*
 * Head-hit receiver: applies triple bullet damage with a fixed third argument of 2, then runs base
 * hit handling.
 */
using UnityEngine;

public class Hit_Head : AS_BulletHiter
{
    public override void OnHit(RaycastHit hit, AS_Bullet bullet)
    {
        if (RootObject.GetComponent<Status>())
        {
            // A bullet with Damage 25 deals 75 here.
            RootObject.GetComponent<Status>().ApplyDamage(bullet.Damage * 3, bullet.transform.forward * bullet.HitForce, 2);
        }
        base.OnHit(hit, bullet);
    }
}
