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
                int attackDamage = Mathf.RoundToInt(damage);

                if (hit)
                {
                    // A parried hit deals no damage and plays only the parry effect.
                    player.view.animator.SetTrigger("Parrying");
                    PoolManager.GetPool("Effects").GetObject(effectPath).transform.position = transform.position;
                }
                else
                {
                    player.SetState(PlayerState.Excute, 3f);
                    player.DecreaseHealth(attackDamage);
                    // Contact with this enemy's parent is ignored after the hit. The retry
                    // handlers below restore it for the hit types that knock back or stop the
                    // player.
                    player.IgnoreCollider(transform.parent.gameObject);


                    // A hit that takes health to zero or below ends the round as a loss. No
                    // knockback and no retry handlers are added then.
                    if (player.currentHealth <= 0)
                        PlayManager.instance.GameResult(false);
                    else
                    {
                        if (hitType == HitType.Drop)
                        {
                            player.Drop(hitDir, 15f, 1.5f);
                            PlayManager.instance.OnRetryEvent += () => player.RemoveIgnoreCollider(transform.parent.gameObject);
                        }
                        else if (hitType == HitType.Meteor)
                        {
                            player.Drop(hitDir, 15f, 1.5f);
                            PlayManager.instance.OnRetryEvent += () => player.RemoveIgnoreCollider(transform.parent.gameObject);
                        }
                        else if (hitType == HitType.Floating)
                        {
                            player.Floting(hitDir, 15f, 1.5f);
                            PlayManager.instance.OnRetryEvent += () => player.RemoveIgnoreCollider(transform.parent.gameObject);
                        }
                        else if (hitType == HitType.Ground)
                        {
                            player.Stop();
                            PlayManager.instance.OnRetryEvent += () => player.RemoveIgnoreCollider(transform.parent.gameObject);
                        }
                        // A handler is added on every non-fatal hit, so repeated hits stack more
                        // retry callbacks.
                        PlayManager.instance.OnRetryEvent += () => player.SetState(PlayerState.Idle);
                    }

                    PoolManager.GetPool("Effects").GetObject(effectPath3).transform.position = transform.position;
                    player.view.animator.SetTrigger("Damaged");
                }
                attack = false;
            }
        });
    }
}
