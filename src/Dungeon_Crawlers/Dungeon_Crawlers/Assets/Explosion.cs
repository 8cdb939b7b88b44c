/*
 * Spreads an explosion across neighbouring squares. Activate puts it over a square, registers it
 * there and damages it at once. After timerDur, if range is still positive, Explode notifies the
 * player's skills and spawns a new explosion on each neighbour that has none, passing range so
 * each ring has one less. On destroy it damages again and frees the square.
 */
using UnityEngine;

public class Explosion : MonoBehaviour
{
    float timer;
    public float timerDur;
    public Square square;
    public GameObject explosionPref;
    public bool exploded;
    public int range;
    public bool saveExplosion;

    public void Activate(Square square, int range, bool saveExplosion)
    {
        this.saveExplosion = saveExplosion;
        // Stored one lower: Activate with 2 gives 1, so this explosion spreads once and its
        // neighbours get 0 and stop.
        this.range = range - 1;
        transform.position = square.transform.position + new Vector3(0, 0, -1);
        square.explosion = this;
        this.square = square;
        Demage();
    }

    public void Demage()
    {
        // saveExplosion disables all damage. Otherwise players, doors, actions, walls and bullets
        // are spared, creatures take Demage and other objects are destroyed, leaving the square
        // empty.
        if (!saveExplosion)
        {
            if (square.objOnIt)
            {
                if (square.type != Square.Type.door && square.type != Square.Type.action && square.type != Square.Type.wall && square.type != Square.Type.bullet)
                {
                    if (square.objOnIt.GetComponent<CreatureType>())
                    {
                        if (square.objOnIt.tag != "Player")
                        {
                            square.objOnIt.GetComponent<CreatureType>().Demage();
                        }
                    }
                    else
                    {
                        Destroy(square.objOnIt);
                        square.objOnIt = null;
                        square.type = Square.Type.empty;
                    }
                }
            }
        }
    }
    public void Explode()
    {
        square.room.dungeon.orange.GetComponent<PlayerSkills>().FullfillCondition(SkillBookPage.GainCondition.explosion);

        exploded = true;
        foreach (Square neighbour in square.neighbours)
        {
            // Skipping squares that already hold an explosion keeps the wave from spreading back
            // over itself.
            if (!neighbour.explosion)
            {
                GameObject explosion = Instantiate(explosionPref, transform.position, Quaternion.identity);
                explosion.GetComponent<Explosion>().Activate(neighbour, range, false);
            }
        }
    }

    void Start()
    {
        timer = Time.time + timerDur;
        exploded = false;
    }

    void Update()
    {
        if (range > 0)
        {
            if (!exploded)
            {
                if (timer < Time.time)
                {
                    Explode();
                }
            }
        }
    }
    private void OnDestroy()
    {
        Demage();
        // Clearing the link lets later explosions cover this square again.
        square.explosion = null;
    }
}
