/*
 * Tracks a cyborg's health; the hit that first takes it to zero or below adds one kill, saves the
 * game and destroys the cyborg.
 */
using UnityEngine;

public class Status : MonoBehaviour
{
    public int health = 100;

    public void ApplyDamage(int damage, Vector3 force, int variant)
    {
        // Once dead, further hits return here, so a kill is counted only once.
        if (this.health <= 0)
        {
            return;
        }
        this.health -= damage;
        if (this.health <= 0)
        {
            ControllerPlayer controller = FindObjectOfType<ControllerPlayer>();
            controller.CountKillCyborg++;
            controller.SaveGame();
            // 0 or 1 from a body hit, 2 from a head hit.
            Debug.Log("Cyborg killed, force " + force + ", variant " + variant);
            Destroy(this.gameObject);
        }
    }
}
