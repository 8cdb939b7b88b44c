/*
 * Tracks a creature's team and kind, its two timed invulnerability windows and how it reacts to
 * hits. Demage with arguments is the entry point for a hit. It skips invulnerable creatures,
 * counts down bullet piercing, and routes player damage to needs and tutorial hooks while other
 * creatures lose health. It then opens a half-second grace window and pushes the creature away
 * from the attacker. Update expires both windows and rolls a random death for creatures with
 * deathWish set. The last attacker's position is kept so the parameterless Demage and OnDestroy
 * can aim gore away from it.
 */
using System.Collections.Generic;
using UnityEngine;

public class CreatureType : MonoBehaviour
{
    public enum State
    {
        normal, 
        immortal
    }

    public enum Team
    {
        player,
        sheep,
        wolf,
        ghost
    }

    public enum Type
    {
        player,
        sheep,
        farmer,
        shapheard,
        bullet
    }

    public State state;
    public Team team;
    public Type type;
    public HealthBar health;
    private float timer;
    private float immoratlTimer;
    public bool deathWish;
    private Vector2 positionOfLastDemager;

    private GameObject orange;

    public bool immortal;
    /// <summary>
    /// Returns true only when the team appears in immoratlTo.
    /// </summary>
    public bool IsItImmortalTo(Team team)
    {
        foreach(Team battler in immoratlTo)
        {
            if(battler == team)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Sets an absolute expiry, so a later call replaces rather than extends the window:
    /// ImmortalUp(2) at time 10 expires at 12, even if an earlier call had set 15.
    /// </summary>
    public void ImmortalUp(float time)
    {
        immortal = true;
        immoratlTimer = Time.time + time;
    }
    public List<Team> immoratlTo;

    // Start is called before the first frame update
    void Start()
    {
        orange = GameObject.Find("orange");

    }

    // Update is called once per frame
    void Update()
    {
        // Integer Random.Range excludes 50, so only 0 passes, giving about a 1 in 50 chance each
        // frame.
        if (deathWish && Random.Range(0, 50) < 1)
        {
            Destroy(gameObject);
        }
        if (state == State.immortal)
        {
            if (timer < Time.time)
            {
                state = State.normal;
            }
        }
        if (immortal)
        {
            if (immoratlTimer < Time.time)
            {
                immortal = false;
            }
        }
        // Without a current square the component disables itself, so Update stops running until
        // something enables it again.
        if (GetComponent<SquareMovement>().square)
        {

        }
        else
        {
            enabled = false;
        }
        
    }


    public void Demage(Vector3 demagerPose, float demagerSpeed, Square demagerSquare, Square demagerLastSquare, bool passImmortal)
    {
        // Either flag swallows the whole hit, including the push below.
        if(immortal || state == State.immortal)
        {
            return;
        }
        positionOfLastDemager = demagerPose;
        if(type == Type.bullet)
        {
            SquareBullet bullet = GetComponent<SquareBullet>();
            // With pircingCounter at 1, the first hit leaves 0 and the bullet survives; the second
            // hit leaves -1 and destroys it.
            bullet.pircingCounter--;
            if(bullet.pircingCounter >= 0)
            {
                return;
            }
            Destroy(gameObject);
            return;
        }
        // A sheep in a room that holds a shapheard takes no damage unless passImmortal is set, but
        // it still receives the push.
        if(passImmortal || 
            !(type == Type.sheep && GetComponent<SquareMovement>().square.room.IsThereMonsterOfType(Type.shapheard)))
        {
            if (health)
            {
                GetComponent<AudioSourcer>().PlayDamage();
                if (type == Type.player)
                {
                    GetComponent<PlayerNeeds>().Add(CollectableInfo.Name.hearth, -20);
                    GetComponent<PlayerMovement>().orange.GetComponent<PlayerSkills>().FullfillCondition(SkillBookPage.GainCondition.playerDamaged);
                    GetComponent<PlayerMovement>().orange.GetComponent<MainGameLoop>().tutorial.InitTut(Tutorial.EventName.OnDamage_Health, 0);
                }
                else
                {
                    health.Demage();
                }
            }
            else
            {
                Destroy(gameObject);
                return;
            }
            state = State.immortal;
            // Half-second grace window that Update clears once Time.time passes timer.
            timer = Time.time + 0.5f;
        }
        
        if (demagerLastSquare)
        {
            // Direction the attacker was travelling, from its previous square to its current one.
            Square.Dir pushDir = demagerLastSquare.ReturnDirOfNeighbour(demagerSquare);
            // If this creature is faster than the attacker and its own last square sees the
            // attacker in that same direction, the push is reversed.
            if (GetComponent<SquareMovement>().squareLast && demagerSpeed < GetComponent<SquareMovement>().speed)
            {
                if (pushDir == GetComponent<SquareMovement>().squareLast.ReturnDirOfNeighbour(demagerSquare))
                {
                    pushDir = GetComponent<SquareMovement>().GetOppositeDir(pushDir);
                }
            }
            GetComponent<SquareMovement>().Push(pushDir);
        }
    }

    public void Demage()
    {
        // Gore is aimed from the last attacker's position toward this creature.
        transform.GetChild(0).GetComponent<Gore>().Activate((positionOfLastDemager - (Vector2)transform.position).normalized, false, false);
        if (health) health.Demage();
        else Destroy(gameObject);
    }
    private void OnDestroy()
    {
        if (transform.GetChild(0).GetComponent<Gore>())
        {
            transform.GetChild(0).GetComponent<Gore>().Activate((positionOfLastDemager - (Vector2)transform.position).normalized, true, false);
        }
    }
}
