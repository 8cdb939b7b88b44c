/*
 * When destroyed above level zero, the sheep tries to split into sheepsNum copies of pref, one
 * level lower, on free squares of its own room. On start it adds heads so a level-n sheep shows
 * 2^n heads. Spawn uses the current square's squaresList as scratch space, so it clears that list
 * first.
 */
using UnityEngine;

public class MultiheadedSheep : MonoBehaviour
{
    public GameObject pref;
    public GameObject sheepHeadpref;
    public int sheepsNum;
    public int sheepLvl;
    public Vector2 minMaxHeadPoseX;
    public Vector2 minMaxHeadPoseY;
    private void Spawn()
    {
        GetComponent<SquareMovement>().square.squaresList.Clear();
        // The radius uses integer division; for example, 3 sheep give (3 + 5) / 4 = 2.
        GetComponent<SquareMovement>().square.ActionOnSquaresInRange( (sheepsNum + 5) / 4, Square.SquareAction.addToSquareList);
        print("squares list: " + GetComponent<SquareMovement>().square.squaresList.Count);
        for (int i = 0; i < GetComponent<SquareMovement>().square.squaresList.Count; i++)
        {
            Square square = GetComponent<SquareMovement>().square.squaresList[i];
            // This drops walls, doors, squares from other rooms and repeat entries; i-- keeps the
            // index on the element that shifts into place.
            if (square.type == Square.Type.wall || square.room != GetComponent<SquareMovement>().square.room || square.type == Square.Type.door || GetComponent<SquareMovement>().square.squaresList.IndexOf(square) < i)
            {
                GetComponent<SquareMovement>().square.squaresList.RemoveAt(i--);
                continue;
            }
        }
        // If fewer usable squares remain than sheepsNum, no copies spawn at all.
        if (GetComponent<SquareMovement>().square.squaresList.Count >= sheepsNum)
        {
            while (sheepsNum > 0)
            {
                --sheepsNum;
                // Each picked square leaves the list, so no two copies share one.
                Square square = GetComponent<SquareMovement>().square.squaresList[Random.Range(0, GetComponent<SquareMovement>().square.squaresList.Count)];
                GetComponent<SquareMovement>().square.squaresList.Remove(square);

                GameObject newShepp = Instantiate(pref, square.transform.position, Quaternion.identity);
                newShepp.GetComponent<SquareMovement>().squareLast = square;
                newShepp.GetComponent<SquareMovement>().squareCur = square;
                newShepp.GetComponent<SquareMovement>().square = square;
                newShepp.GetComponent<EnemyPortal>().control.Prepare();
                // Each copy is one level lower, so splitting stops at level zero.
                newShepp.GetComponent<MultiheadedSheep>().sheepLvl = sheepLvl - 1;
                square.objOnIt = newShepp;
                square.type = Square.Type.creature;
            }
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        AttacheHeads();
    }
    void AttacheHeads()
    {
        // -1 because of the initialy attached head
        int headNum = (int)Mathf.Pow(2, sheepLvl) - 1;
        for (int i = 0; i < headNum; ++i)
            AttacheHead();
    }
    void AttacheHead()
    {
        GameObject newHead = Instantiate(sheepHeadpref, transform.position + new Vector3(Random.Range(minMaxHeadPoseX.x, minMaxHeadPoseX.y), Random.Range(minMaxHeadPoseY.x, minMaxHeadPoseY.y), Random.Range(0, 100) > 50 ? 0.1f : -0.1f), Quaternion.identity);
        // Heads go under the second child, which must exist.
        newHead.transform.parent = transform.GetChild(1).transform;
    }
    private void OnDestroy()
    {
        if (sheepLvl > 0)
            Spawn();
    }
}
