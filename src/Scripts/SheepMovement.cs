/*
 * Drives one sheep's movement state and reactions. Start caches the player, the "orange" object
 * and a farmer target, and the 2D trigger and collision callbacks switch the public state between
 * normal, follow, run and fly while setting speed, moveDirection, target and the physics layer.
 * TakeSheep makes the sheep follow a farmer-tagged body, Fly launches it for six seconds at double
 * speed, and a flying monsters-team sheep kills tagged bodies it hits. Each speed change here is
 * derived from startSpeed, the value captured in Start. On destruction a monsters-team sheep
 * removes itself from the player's sheep lists.
 */
using System.Collections.Generic;
using UnityEngine;

public class SheepMovement : MonoBehaviour
{
    public enum State
    {
        normal,
        follow,
        run,
        fly,
        eat
    }

    /// <summary>
    /// Multiplies the raw offset to a farmer or wolf on contact, so the shove grows with the
    /// distance between the two centres.
    /// </summary>
    public float pushPower;

    public Bullet.Team team;

    /// <summary>
    /// When false, Start and regrouping put the sheep on layer 20; when true the layer is left as
    /// it was set.
    /// </summary>
    public bool imNotLikeOtherGirls;

    /// <summary>
    /// Set together with immortal only when TakeSheep takes a sheep that is not player friendly.
    /// </summary>
    public bool taken;

    public bool playerFriendly;

    private GameObject orange;

    public bool fur;

    public bool immortal;

    private GameObject player;

    public State state;

    public float speed;

    /// <summary>
    /// Base speed captured in Start; run and fly speeds are multiples of it, so repeated boosts do
    /// not compound.
    /// </summary>
    private float startSpeed;

    /// <summary>
    /// Time.time stamp for the next movement change; fleeing pushes it 1 to 4 seconds out, flying 6
    /// seconds, and a wall hit while flying sets 0 so it is already due.
    /// </summary>
    private float nextMoveChange;

    /// <summary>
    /// Holds a direction when set by Fly or SetMoveDir, but an absolute world point when set by the
    /// trigger handler.
    /// </summary>
    private Vector3 moveDirection;

    public GameObject target;

    public Vector2 farmerShieldVec;

    private float eatTimer;

    public float dropMeatChance = 30f;

    public float mag;

    public bool GetImmortal()
    {
        return immortal;
    }

    public State GetState()
    {
        return state;
    }

    public void SetState(State state)
    {
        this.state = state;
    }

    public void SetMoveDir(Vector2 dir)
    {
        moveDirection = dir;
    }

    private void Start()
    {
        // Team is forced to monsters whatever the inspector says, so the monsters-only branches in
        // the collision and destroy handlers apply.
        team = Bullet.Team.monsters;
        player = GameObject.Find("player");
        orange = GameObject.Find("orange");
        immortal = false;
        if (!imNotLikeOtherGirls)
        {
            gameObject.layer = 20;
        }

        nextMoveChange = Time.time + 0.2f;
        startSpeed = speed;
        // Falls back to the name an instantiated copy gets; target stays null if neither object
        // exists.
        target = GameObject.Find("farmer");
        if (!target) target = GameObject.Find("farmer(Clone)");
    }

    private void Update()
    {
    }

    private void TryNotToRapeWalls()
    {
        // Probes the map block two units ahead along moveDirection; on a box or wall it picks a
        // new random vector with x and y in -100..99 and z of -5.
        if (orange.GetComponent<MapHolder>().GetBlockNearPosition(transform.position + moveDirection.normalized * 2f)
                .type == MapHolder.BlockType.box ||
            orange.GetComponent<MapHolder>().GetBlockNearPosition(transform.position + moveDirection.normalized * 2f)
                .type == MapHolder.BlockType.wall)
        {
            moveDirection = new Vector3(Random.Range(-100, 100), Random.Range(-100, 100), -5f);
        }
    }

    public void TakeSheep(GameObject body)
    {
        // && binds tighter than ||, so the sheep is taken when it is not player friendly, or when
        // the companion taker on the player's child 2 is active and the sheep has fur.
        if (!playerFriendly ||
            player.transform.GetChild(2).GetComponent<SheepCompanionsTaker>().active &&
            fur)
        {
            if (!playerFriendly)
            {
                immortal = true;
                taken = true;
            }

            gameObject.layer = 10;
            speed = startSpeed;
            if (!playerFriendly)
            {
                // Only sheep that are not player friendly get the skill boost: with startSpeed 2
                // and sheepShield level 1, speed becomes 2 + 2 * 1 * 8 = 18.
                speed += startSpeed * body.GetComponent<Skills>().GetLevelOfSkill(Skills.SkillName.sheepShield) * 8f;
            }

            state = State.follow;
            target = body.gameObject;
        }
    }

    private void OnTriggerEnter2D(Collider2D body)
    {
        if (state == State.normal && body.tag == "sheep")
        {
            // Stores the other sheep's position as a point; the sheep only latches onto it when
            // that sheep is not already following.
            moveDirection = body.transform.position;
            if (body.gameObject.GetComponent<SheepMovement>().GetState() != State.follow)
            {
                state = State.follow;
                immortal = false;
                if (!imNotLikeOtherGirls)
                {
                    gameObject.layer = 20;
                }

                target = body.gameObject;
            }
        }

        if (body.tag == "hay" && Random.Range(0, 5) < 1 && body.transform.position.y < transform.position.y)
        {
        }

        if (state != State.fly)
        {
            if (body.tag == "farmer")
            {
                TakeSheep(body.gameObject);
            }

            if (!playerFriendly && body.tag == "Player")
            {
                // Integer Random.Range excludes the upper bound, so the flee lasts 1 to 4 seconds;
                // speed is set to five times startSpeed only on entering run, not again while
                // already running.
                nextMoveChange = Time.time + Random.Range(1, 5);
                if (state != State.run)
                {
                    speed = startSpeed * 5f;
                    state = State.run;
                }

                // Half the time the flee point lies 10 units above or below the player on the
                // sheep's side, otherwise 10 units left or right; the other axis gets -10..9 of
                // jitter. E.g. a sheep below a player at (0,0) gets a point like (3,-10).
                if (Random.Range(0, 2) < 1)
                {
                    if (transform.position.y < body.transform.position.y)
                    {
                        moveDirection = (Vector2)body.transform.position +
                                        new Vector2(Random.Range(-10, 10), -10f);
                    }
                    else
                    {
                        moveDirection = (Vector2)body.transform.position + new Vector2(Random.Range(-10, 10), 10f);
                    }
                }
                else if (transform.position.x < body.transform.position.x)
                {
                    moveDirection = (Vector2)body.transform.position + new Vector2(-10f, Random.Range(-10, 10));
                }
                else
                {
                    moveDirection = (Vector2)body.transform.position + new Vector2(10f, Random.Range(-10, 10));
                }
            }
        }
    }

    private void OnCollisionEnter2D(Collision2D body)
    {
        if (team == Bullet.Team.monsters &&
            (body.gameObject.tag == "farmer" || body.gameObject.tag == "wolf") &&
            body.gameObject.GetComponent<Rigidbody2D>())
        {
            // The force is the unnormalized offset times pushPower, so a body twice as far away
            // gets twice the push.
            body.gameObject.GetComponent<Rigidbody2D>()
                .AddForce((body.transform.position - transform.position) * pushPower);
        }

        if (state == State.fly)
        {
            switch (body.gameObject.tag)
            {
                case "wall":
                    transform.GetChild(1).GetComponent<Animator>().Play("sheep animation");
                    state = State.follow;
                    // Zero makes the next movement change due at once after the sheep lands
                    // against a wall.
                    nextMoveChange = 0f;
                    break;
                case "Player":
                    if (team == Bullet.Team.monsters)
                    {
                        // Hitting the player kills both: the player by a wolf death caused by this
                        // sheep, and the sheep by a bullet death caused by the player.
                        body.gameObject.GetComponent<Death>()
                            .KillIt(Death.DeathType.wolf, gameObject);
                        GetComponent<Death>().KillIt(Death.DeathType.bullet, body.gameObject);
                    }

                    break;
                case "farmer":
                    if (team == Bullet.Team.monsters)
                    {
                        // Farmer, wolf and sheep hits kill the other body, but the sheep survives
                        // and goes back to following.
                        body.gameObject.GetComponent<Death>()
                            .KillIt(Death.DeathType.wolf, gameObject);
                        state = State.follow;
                    }

                    break;
                case "wolf":
                    if (team == Bullet.Team.monsters)
                    {
                        body.gameObject.GetComponent<Death>()
                            .KillIt(Death.DeathType.wolf, gameObject);
                        state = State.follow;
                    }

                    break;
                case "sheep":
                    if (team == Bullet.Team.monsters)
                    {
                        body.gameObject.GetComponent<Death>()
                            .KillIt(Death.DeathType.wolf, gameObject);
                        state = State.follow;
                    }

                    break;
            }
        }
        else if (body.gameObject.tag == "hay")
        {
        }
    }

    private void OnCollisionExit2D(Collision2D body)
    {
        if (body.gameObject.tag == "hay")
        {
        }
    }

    public void Fly(Vector2 dir)
    {
        transform.GetChild(1).GetComponent<Animator>().Play("sheep fly");
        state = State.fly;
        moveDirection = dir;
        // The flight lasts six seconds at double base speed; hitting a wall, farmer, wolf or sheep
        // ends it earlier by switching to follow.
        nextMoveChange = Time.time + 6f;
        speed = startSpeed * 2f;
    }

    private void OnDestroy()
    {
        if (team == Bullet.Team.monsters)
        {
            // Looks up the holder on the player's child 2, so the player found in Start must still
            // exist when the sheep is destroyed.
            player.transform.GetChild(2).GetComponent<PlayerSheepsHolder>().sheeps.Remove(this);
            player.transform.GetChild(2).GetComponent<PlayerSheepsHolder>().sheepsNear.Remove(this);
        }
    }
}
