// Stand-in for the bullet kit (AS_*), which can't be had here: only the members that src/ calls. Its
// hit effect has no renderer here, so the base OnHit prints the hit.
using UnityEngine;

public class AS_Bullet : MonoBehaviour
{
    public int Damage;
    public float HitForce;
}

public class AS_BulletHiter : MonoBehaviour
{
    public GameObject RootObject;

    public virtual void OnHit(RaycastHit hit, AS_Bullet bullet)
    {
        Debug.Log("Hit " + this.name + ", damage " + bullet.Damage);
    }
}
