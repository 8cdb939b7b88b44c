/*
 * Keeps a hat object on this character and passes it between characters. Appear spawns a hat at
 * the placeholder. ThroughtHat detaches the hat and arms the target's MagicHat, whose Update pulls
 * the hat toward its own placeholder until CoughtHat reattaches it there. CoughtHat also turns the
 * component off again and sets up SquareMovement, so Update runs only while a hat is flying toward
 * this character; Start disables it for the same reason.
 */
using UnityEngine;

public class MagicHat : MonoBehaviour
{
    public GameObject magicHatPleaceHolder;
    public GameObject magicHatPref;
    public GameObject magicHat;
    GameObject target;
    public float speed;
    /// <summary>
    /// Set only by ThroughtHat on the receiving side and cleared by CoughtHat, so OnDestroy
    /// destroys the hat only if this character dies while the hat is still flying toward it.
    /// </summary>
    bool hatDestroyer;

    public void Appear()
    {
        magicHat = Instantiate(magicHatPref, magicHatPleaceHolder.transform.position, Quaternion.identity);
        magicHat.transform.parent = transform;
        CoughtHat(magicHat);
    }
    public void CoughtHat(GameObject hat)
    {
        enabled = false;
        magicHat = hat;
        magicHat.GetComponent<Animator>().enabled = true;
        magicHat.GetComponent<DepthColoring>().enabled = true;
        magicHat.transform.position = magicHatPleaceHolder.transform.position;
        magicHat.transform.rotation = Quaternion.identity;
        magicHat.transform.parent = transform;
        hatDestroyer = false;
        GetComponent<SquareMovement>().AddControled(Monster.MonsterType.sheep);
        GetComponent<SquareMovement>().SetStartSpeed(10);
        GetComponent<SquareMovement>().StartSpeed();
    }
    public bool DoesItHaveHatOn()
    {
        if (magicHat && magicHat.transform.parent == transform) return true;
        return false;
    }
    public void ThroughtHat(GameObject target)
    {
        magicHat.GetComponent<AudioSourcer>().Play();
        magicHat.transform.parent = null;
        magicHat.GetComponent<Animator>().enabled = true;
        magicHat.GetComponent<DepthColoring>().enabled = true;
        // Handing over the reference and enabling the target's component starts the target's
        // Update flight; the parameter named target shadows the field.
        target.GetComponent<MagicHat>().magicHat = magicHat;
        target.GetComponent<MagicHat>().enabled = true;
        target.GetComponent<MagicHat>().hatDestroyer = true;
    }
    void Start()
    {
        enabled = false;
    }

    void Update()
    {
        Vector3 from = magicHat.transform.position;
        Vector3 to = magicHatPleaceHolder.transform.position;
        // Vector2.Distance drops z, so arrival is judged in the x-y plane only, and anything under
        // 0.1 units counts as caught.
        float distance = Vector2.Distance(from, to);
        if (distance < 0.1f)
        {
            CoughtHat(magicHat);
        }
        else
        {
            // Each frame closes a fraction speed*deltaTime of the remaining gap, so the hat slows
            // as it nears; for example, speed 5 at deltaTime 0.02 moves it 10% closer per frame.
            magicHat.transform.position = new Vector3(Mathf.Lerp(from.x, to.x, speed * Time.deltaTime), Mathf.Lerp(from.y, to.y, speed * Time.deltaTime), Mathf.Lerp(from.z, to.z, speed * Time.deltaTime));
            magicHat.transform.rotation = Quaternion.Euler(magicHat.transform.rotation.x, magicHat.transform.rotation.y, Mathf.Lerp(magicHat.transform.rotation.z, Mathf.Sin(distance) * 30, 100 * Time.deltaTime));
        }
    }
    void OnDestroy()
    {
        if (hatDestroyer) Destroy(magicHat);
    }

}
