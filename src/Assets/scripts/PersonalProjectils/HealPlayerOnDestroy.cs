using UnityEngine;

public class HealPlayerOnDestroy : MonoBehaviour
{
    private void OnDestroy()
    {
        GameObject.Find("player").GetComponent<Death>().Heal(1);
    }
}
