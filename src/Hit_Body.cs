/*
 * Body-hit receiver: hands bullet damage and a push along the bullet's flight direction to the
 * root Status, then runs base hit handling.
 */
using UnityEngine;

public class Hit_Body : AS_BulletHiter
{
    public override void OnHit(RaycastHit hit, AS_Bullet bullet)
    {
        if (RootObject.GetComponent<Status>())
        {
            // Integer Random.Range excludes its maximum, so the third argument is 0 or 1, never
            // the 2 used for head hits.
            RootObject.GetComponent<Status>().ApplyDamage(bullet.Damage, bullet.transform.forward * bullet.HitForce, Random.Range(0, 2));
        }
        base.OnHit(hit, bullet);
    }
}
