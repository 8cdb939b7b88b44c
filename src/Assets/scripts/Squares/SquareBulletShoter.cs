/*
 * Spawns bullets from the owner's square. Start caches the PlayerSkills on the object named orange
 * and sets speed and range to the current dungeon level. Each Shot uses the explosive prefab while
 * explosiveAmmo lasts, places the bullet half a square toward the target direction and half a unit
 * up, and passes piercing, speed and range to SquareBullet.StartSetUp.
 */
using UnityEngine;

public class SquareBulletShot : MonoBehaviour
{
    public GameObject bullet;
    public GameObject explosiveBullet;
    public int explosiveAmmo;

    public float speed;
    public int range;
    public int piercing;
    PlayerSkills playerSkills;

    // Start is called before the first frame update
    void Start()
    {
        explosiveAmmo = 0;
        playerSkills = GameObject.Find("orange").GetComponent<PlayerSkills>();
        int lvl = GameObject.Find("orange").GetComponent<MainGameLoop>().dungeonGen.currnetLvl;
        speed = lvl;
        range = lvl;

    }

    public void Shot(Square.Dir dir)
    {
        // Only a shooter with PlayerMovement replaces its stats with current skill levels; other
        // shooters keep the level-based values set in Start.
        if (GetComponent<PlayerMovement>())
        {
            piercing = playerSkills.GetSkillLevel(PlayerSkills.Skill.pircingShot);
            speed = playerSkills.GetSkillLevel(PlayerSkills.Skill.bulletSpeed);
            range = playerSkills.GetSkillLevel(PlayerSkills.Skill.shootingRange);
        }
        GameObject bulletPref = bullet;
        if (explosiveAmmo > 0)
        {
            explosiveAmmo--;
            bulletPref = explosiveBullet;
        }
        GameObject newBullet = Instantiate(bulletPref, transform.position + (Vector3)GetComponent<SquareMovement>().square.VectorFromDir(dir) * 0.5f + new Vector3(0f, 0.5f), Quaternion.identity);
        newBullet.GetComponent<SquareMovement>().squareCur = GetComponent<SquareMovement>().square;
        newBullet.GetComponent<SquareBullet>().dir = dir;
        newBullet.GetComponent<SquareBullet>().StartSetUp(piercing, speed, range);
    }

    public void Shot(Square square)
    {
        GameObject bulletPref = bullet;
        if (explosiveAmmo > 0)
        {
            explosiveAmmo--;
            bulletPref = explosiveBullet;
        }
        // A square that is not a neighbour gives xM; unlike the Dir overload, the bullet starts on
        // the target square rather than on the shooter's.
        Square.Dir dir = GetComponent<SquareMovement>().square.ReturnDirOfNeighbour(square);
        GameObject newBullet = Instantiate(bulletPref, transform.position + (Vector3)GetComponent<SquareMovement>().square.VectorFromDir(dir) * 0.5f + new Vector3(0f, 0.5f), Quaternion.identity);
        newBullet.GetComponent<SquareMovement>().squareCur = square;
        newBullet.GetComponent<SquareBullet>().dir = dir;
        newBullet.GetComponent<SquareBullet>().StartSetUp(piercing, speed, range);
    }

}
