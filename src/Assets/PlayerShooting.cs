/*
 * Fires the player's square bullets on a cooldown, either toward the mouse cursor or along four
 * axis directions bound in ControlsSettings. Start caches the camera's hover tracker, the skills
 * on the object named orange and the key bindings, and Update uses them each frame.
 */
using UnityEngine;

public class PlayerShooting : MonoBehaviour
{
    public GameObject bulletPref;
    public float bulletSpeed;
    public float bulletRange;
    private float nextShootTimer;

    public float shootingSpeed;



    private PlayerSkills skills;
    private ControlsSettings control;
    private HoverObjHolder hoverHold;
	// Use this for initialization
    void Start()
    {
        hoverHold = Camera.main.GetComponent<HoverObjHolder>();
        skills = GameObject.Find("orange").GetComponent<PlayerSkills>();
        control = gameObject.GetComponent<ControlsSettings>();

    }
	
    void Update()
    {
        // Nothing fires until the time stored by the last shot has passed.
        if (nextShootTimer < Time.time)
        {
            float bulOfset = bulletSpeed + skills.GetSkillLevel(PlayerSkills.Skill.bulletSpeed) * 3;
            float shootingO = shootingSpeed + skills.GetSkillLevel(PlayerSkills.Skill.shootingSpeed) * 0.075f;
            // The cooldown shrinks by 0.09 s per shooting-speed level: level 5 gives 1 - 0.45 =
            // 0.55 s.
            float nextTimeToShoot = 1 - 0.09f * GetComponent<PlayerMovement>().orange.GetComponent<PlayerSkills>().GetSkillLevel(PlayerSkills.Skill.shootingSpeed);

            if (Input.GetMouseButton(0))
            {
                // A click over a buff icon under the cursor does not count as a shot.
                if (hoverHold.hover && hoverHold.hover.GetComponent<BuffIcon>())
                {
                    return;
                }
                
                // The cursor's offset from the screen center, plus the camera's offset from the
                // player, gives the aim vector.
                Vector2 dir = (Vector2)(Camera.main.transform.position - transform.position) + (Vector2)Input.mousePosition - new Vector2(Screen.width, Screen.height) / 2;
                dir.Normalize();
                    
                
                    GetComponent<SquareBulletShot>().Shot(GetComponent<SquareMovement>().square.DirFromRawVector(dir));
                    nextShootTimer = Time.time + nextTimeToShoot;
                    // Returning skips the key checks, so the mouse shot is the only shot that
                    // frame.
                    return;
                
            }

            else if (Input.GetKey(control.shotUp))
            {
                GetComponent<SquareBulletShot>().Shot(Square.Dir.yP);
                nextShootTimer = Time.time + nextTimeToShoot;
                
            }
                else if (Input.GetKey(control.shotDown))
                {
                    GetComponent<SquareBulletShot>().Shot(Square.Dir.yM);
                    nextShootTimer = Time.time + nextTimeToShoot;
                    
                }
            


            // Vertical and horizontal keys are checked separately, so one of each can fire in the
            // same frame.
            if (Input.GetKey(control.shotRight))
            {
                GetComponent<SquareBulletShot>().Shot(Square.Dir.xP);
                nextShootTimer = Time.time + nextTimeToShoot;

            }
                else if (Input.GetKey(control.shotLeft))
                {
                    GetComponent<SquareBulletShot>().Shot(Square.Dir.xM);
                    nextShootTimer = Time.time + nextTimeToShoot;
                    
                    
                }
            
        }
    }
}
