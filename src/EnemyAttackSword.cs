using UnityEngine;
using DG.Tweening;



public class EnemyAttackSword : EnemyAttack
{
    private bool attack;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// The hit resolves after a 0.3-second delay. The attack flag is set and cleared inside the
    /// same callback.
    /// </summary>
    public override void Attack(Player player, Vector3 hitDir, bool hit)
    {
        DOVirtual.DelayedCall(0.3f, () =>
        {
            if (!attack)
            {
                attack = true;

                if (hit)
                {
                    // A parried hit deals no damage and plays only the parry effect.
                    player.GetAnimator.SetTrigger("Parrying");
                    Functions.PlayEffect(EffectManager.EffectType.Hit, transform.position);
                }
                else
                {
                    // An unparried hit ends the run, unless the player is immortal.
                    player.OnPlayerDie();

                    Functions.PlayEffect(EffectManager.EffectType.BulletHit, transform.position);
                    player.GetAnimator.SetTrigger("Damaged");
                }
                attack = false;
            }
        });
    }
}
