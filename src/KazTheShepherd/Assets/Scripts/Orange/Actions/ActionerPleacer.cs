/*
 * Turns one anchor square into a trigger zone. PleaceActioners marks chosen nearby empty squares
 * as action squares that point back here. When a creature whose movement type is listed in
 * triggerers enters or leaves one of them, the configured actions run through the Action component
 * on the dungeon's orange object. A trigger may instead activate an NPC, give a collectable once,
 * or spawn a prefab once on the anchor square. One-shot outcomes turn their action squares back to
 * empty and destroy this component, and OnDestroy then swaps in the final sprite and removes the
 * Animator.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActionerPleacer : MonoBehaviour
{
    public bool spawner;
    public GameObject spawnPref;

    public bool collectable;
    public CollectableInfo.Name collectName;
    public Sprite onDestroy;
    public string onDestroyAnimName;

    public Square square;
    public Action.Name actionOnEnter;
    public Action.Name actionOnExit;
    public List<Vector2> positions;
    public List<Square.Type> triggerers;
    public List<Square> actioners;

    private CollectableInfo collect;
    private GetItemIconAnim getItem;

    public bool changeSprite;
    public Color squaresColor;

    public bool destroyWithAmount;
    public int amountOfPossibleUses;

    void Start()
    {
        // With changeSprite set, the animator and spent sprite come from the spawn prefab's
        // AnimationHolder, so spawnPref must be assigned even when spawner is off.
        if (changeSprite)
        {
            GetComponent<Animator>().runtimeAnimatorController = spawnPref.GetComponent<AnimationHolder>().anim;
            onDestroy = spawnPref.GetComponent<AnimationHolder>().sprite;
            if (!spawnPref.GetComponent<AnimationHolder>().wiggle)
            {
                Destroy(GetComponent<wiggle>());
            }
        }
        collect = GameObject.Find("orange").GetComponent<CollectableInfo>();
        getItem = GameObject.Find("orange").GetComponent<GetItemIconAnim>();
        // Registers this object's DepthColoring with the anchor square's pack holder.
        square.GetComponent<DepthColoringPackHolder>().depths.Add(GetComponent<DepthColoring>());
    }

    public void PleaceActioners()
    {
        actioners = new List<Square>();
        square.GetComponent<DepthColoring>().extraColor = squaresColor;
        // Each position is a grid offset walked through neighbour links, x first and then y; (2,
        // -1) steps xP twice, then yM once. A zero offset takes the else branch and makes no
        // steps.
        foreach (Vector2 position in positions)
        {
            Square squarePos = square;
            if (position.x > 0)
            {
                for (int x = 0; x < position.x; x++)
                {
                    squarePos = squarePos.xP;
                }
            }
            else
            {
                for (int x = 0; x < -position.x; x++)
                {
                    squarePos = squarePos.xM;
                }
            }
            if (position.y > 0)
            {
                for (int y = 0; y < position.y; y++)
                {
                    squarePos = squarePos.yP;
                }
            }
            else
            {
                for (int y = 0; y < -position.y; y++)
                {
                    squarePos = squarePos.yM;
                }
            }
            // Only empty squares are claimed, so an occupied target is skipped and never added to
            // actioners.
            if (squarePos.type == Square.Type.empty)
            {
                squarePos.type = Square.Type.action;
                squarePos.gameObject.AddComponent<SquareAction>();
                squarePos.GetComponent<SquareAction>().actionerPleacer = this;
                squarePos.GetComponent<DepthColoring>().extraColor = squaresColor;
                actioners.Add(squarePos);
            }
        }
    }

    public void ActionOnEnter(GameObject triggerer, Square actioner)
    {
        if (GetComponent<AudioSourcer>())
        {
            GetComponent<AudioSourcer>().Play();
        }
        if (IsThisTypeWalkable(triggerer.GetComponent<SquareMovement>().type))
        {
            
            if (GetComponent<NPCActivator>())
            {
                GetComponent<NPCActivator>().ActivateNPC();
            }
            else
            {
                // The triggerer is stored before Init so the action can read who set it off.
                actioner.GetComponent<Square>().room.transform.parent.GetComponent<DungeonGen>().orange.GetComponent<Action>().triggerer = triggerer;
                // A use-limited trigger with no uses left clears its squares and removes the whole
                // object instead of running the action.
                if(destroyWithAmount && amountOfPossibleUses <=0)
                {
                    foreach (Square actionSquare in actioners) actionSquare.type = Square.Type.empty;
                    Destroy(gameObject);
                    return;
                }
                actioner.GetComponent<Square>().room.transform.parent.GetComponent<DungeonGen>().orange.GetComponent<Action>().Init(actionOnEnter);
                if (collectable)
                {
                    collect.Add(collectName, 1);
                    getItem.Play(collectName, false, gameObject);
                    foreach (Square actionSquare in actioners)
                    {
                        if (actionSquare.type == Square.Type.action)
                        {
                            actionSquare.type = Square.Type.empty;
                        }
                    }
                    // Removes only this component, and the object stays. Destroy is deferred to
                    // the end of the frame, so the spawner check below still runs in this call.
                    Destroy(this);
                }
                if (spawner)
                {
                    Spawn();
                }
            }
        }
    }

    /// <summary>
    /// Spawns on the anchor square, then returns only the squares still typed action to empty
    /// before removing this component.
    /// </summary>
    public void Spawn()
    {
        square.SpawnMonster(spawnPref);
        foreach (Square actionSquare in actioners)
        {
            if (actionSquare.type == Square.Type.action)
            {
                actionSquare.type = Square.Type.empty;
            }
        }
        Destroy(this);
    }

    public void ActionOnExit(GameObject triggerer, Square actioner)
    {
        if (IsThisTypeWalkable(triggerer.GetComponent<SquareMovement>().type))
        {
            actioner.GetComponent<Square>().room.transform.parent.GetComponent<DungeonGen>().orange.GetComponent<Action>().Init(actionOnExit);
        }
    }

    /// <summary>
    /// Returns true only if the type appears in triggerers, so an empty list lets nothing trigger.
    /// </summary>
    public bool IsThisTypeWalkable(Square.Type type)
    {
        foreach (Square.Type triggerer in triggerers)
        {
            if (triggerer == type)
            {
                return true;
            }
        }
        return false;
    }

    private void OnDestroy()
    {
        // Swaps in the spent sprite and removes the Animator so animation no longer drives the
        // sprite.
        GetComponent<SpriteRenderer>().sprite = onDestroy;
        if (GetComponent<Animator>())
        {
            Destroy(GetComponent<Animator>());
        }
    }
}
