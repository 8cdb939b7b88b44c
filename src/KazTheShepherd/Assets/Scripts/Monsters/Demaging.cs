/*
 * Each frame, checks the square this object occupies through its SquareMovement. It calls Demage
 * on an opposing creature or bullet found there, passing its own position, speed, current square
 * and previous square.
 */
using UnityEngine;

public class Demaging : MonoBehaviour
{
    public CreatureType.Team team;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Every SquareMovement field is read afresh through GetComponent on each access.
        if (GetComponent<SquareMovement>().square.type == Square.Type.creature)
        {
            // Same-team creatures are skipped. A sheep is also spared while its room still holds a
            // shapheard monster.
            if (GetComponent<SquareMovement>().square.objOnIt.GetComponent<CreatureType>().team != team 
                && !(GetComponent<SquareMovement>().square.objOnIt.GetComponent<CreatureType>().type == CreatureType.Type.sheep
                && GetComponent<SquareMovement>().square.room.IsThereMonsterOfType(CreatureType.Type.shapheard)))
            {
                GetComponent<SquareMovement>().square.objOnIt.GetComponent<CreatureType>().Demage(transform.position, 
                    GetComponent<SquareMovement>().speed, 
                    GetComponent<SquareMovement>().square, 
                    GetComponent<SquareMovement>().squareLast,
                    false);
            }
        }
        else if (GetComponent<SquareMovement>().square.type == Square.Type.bullet)
        {
            // For a bullet, the team is read from SquareBullet, but the damage call still goes to
            // a CreatureType on that same object.
            if(GetComponent<SquareMovement>().square.objOnIt.GetComponent<SquareBullet>().team != team)
            {
                GetComponent<SquareMovement>().square.objOnIt.GetComponent<CreatureType>().Demage(transform.position,
                    GetComponent<SquareMovement>().speed,
                    GetComponent<SquareMovement>().square,
                    GetComponent<SquareMovement>().squareLast, 
                    false);
            }
        }
        
    }
}
