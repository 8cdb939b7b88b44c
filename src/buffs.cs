/*
 * Tracks the player's active buffs and shows each one as an icon parented to the camera, three per
 * row. Start builds parallel lookup lists (names, pages, sprites, strings, events) from the active
 * BuffPage children of buffsHolder and creates 30 icon slots. AddBuff rejects blocked or duplicate
 * buffs, spawns the icon, runs per-buff side effects and applies the page's blocks, event mods and
 * need modifiers. DeBuff reverses these and moves later icons up a slot, so buffs and bodys must
 * stay index-aligned. Update handles queued adds from buffToAdd, hover highlighting and click
 * descriptions.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class Buffs : MonoBehaviour {

	public enum Name
	{
		hungry,//0
		starving,
		sleepy,
		sad,
		depressed,

		insain,//5
		happy,
		feerOfTheDark,
		sheepsHunger,
		sheepsHappy,

		sheepsDeppresed,//10
		foodLess,
		ghostFollower,
		slowThinking,
		bulimia,

		insomnia,//15
		vampirism,
		gluttonous,
		smallEater,
		indigestion,

		anorexia,//20
		sleepyhead, 
		masochistic,
		toughGuy,
		weakling,

		aggressive,//25
		sadistic,
		ambitious,
		lazy,
		sheepLover, 
		antisocial,

		social,//31
		fearful,
		brave,//33
		aphenphosmphobia,
		nyctophobia,//35

		rapidRegeneration,
		slowRegeneration, 
		thickskin,
		overSensitive,
		athletic,//40
		skinny,//41

		psychosis, //42
		alzheimer, //43
		likanotropizm, //44
		Tourette, //45

		lonely,
		nightOwl,
		magician,
		christmasSpirit//49

		}

	public List<Name> buffs;
	/// <summary>
	/// Pseudo-buffs that DoesItHasBuff reports as held but that get no icon, page effects or slot.
	/// </summary>
	public List<Name> sudobuffs;
	public List<Name> positiveBuffs;
	public List<Name> negativeBuffs;
	public List<Name> evocablePossitiveBuffs;
	public List<Name> evocableNegativeBuffs;
	public List<Name> blockedBuffs;
	/// <summary>
	/// Icon objects, one per entry in buffs and at the same index; RemoveRandomSenityBuff and
	/// DeBuff read buffs[i] and bodys[i] together.
	/// </summary>
	public List<GameObject> bodys; 

	public List<BuffPage> pages;
	/// <summary>
	/// Together with pages, nameString, sprites, spritesLight and events, this forms a parallel
	/// table: index i in each list describes the same buff.
	/// </summary>
	public List<Name> names;
	public List<Name> curses;
	public List<string> nameString;
	public List<Sprite> sprites;
	public List<Sprite> spritesLight;
	public List<SingelEvent.Name> events;

	public GameObject iconPref;
	public GameObject frame;

	private int lineCounter;
	private Vector2 lastPose;
	public Vector2 startVector;

	public GameObject camera;
	private float hoverTimer;
	public float hoverDuration;
	private Texts textsEditor;

	public List<GameObject> pleaceHolders;
	public GameObject starPoseHolder;
	public GameObject buffsHolder;
	public GameObject prefGhostFollower;
	private PlayerNeeds needs;


	public Name buffToAdd;
	private HoverObjHolder hoverHold;
	public GameObject christmasSpiritPref;
	private GameObject christmassSpirit;

	/// <summary>
	/// Adds the pseudo-buff only if it is not already present, so the list holds no duplicates.
	/// </summary>
	public void AddSudoBuff(Name name)
	{
		for(int i = 0; i < sudobuffs.Count; i++)
		{
			if(sudobuffs[i] == name)
			{
				return;
			}
		}
		sudobuffs.Add(name);
	}

	/// <summary>
	/// Removes only the first match, which is the only one given AddSudoBuff's duplicate check.
	/// </summary>
	public void DeSudoBuff(Name name)
	{
		for(int i = 0; i < sudobuffs.Count; i++)
		{
			if(sudobuffs[i] == name)
			{
				sudobuffs.RemoveAt(i);
				break;
			}
		}
	}


	public void AddRandomCurse()
	{
		AddBuff(curses[UnityEngine.Random.Range(0,curses.Count)]);
	}

	/// <summary>
	/// Linear search of names; returns the page at the same index, or a freshly constructed
	/// BuffPage when the name is not registered.
	/// </summary>
	public BuffPage GetBuffPage(Name name)
	{
		for(int i = 0 ; i < names.Count; i++)
		{
			if(names[i] == name)
			{
				return pages[i];
			}
		}

		return new BuffPage();
	}

	private void HandleLikanotropy()
	{
		// Starts the sleep action and then shifts four needs: senity -30, stamina -20, fullnes
		// +60, hearth +20.
		GetComponent<Action>().Init(Action.Name.sleep);
		needs.Add(CollectableInfo.Name.senity,-30);
		needs.Add(CollectableInfo.Name.stamina, -20);
		needs.Add(CollectableInfo.Name.fullnes, 60);
		needs.Add(CollectableInfo.Name.hearth, 20);
	}

	public void RestetChristmasSpirit()
	{
		if(christmassSpirit)
		{
			Destroy(christmassSpirit);
		}
		
		ChristmasSpiritSpawn(true);
	}

	public void ChristmasSpiritSpawn()
	{
		ChristmasSpiritSpawn(false);
	}

	public void ChristmasSpiritSpawn(bool force)
	{
		// The skill level sets the companion's quality and its last spawn argument, 5 + 2 × level;
		// for example, level 3 gives 11.
		int quality = GetComponent<PlayerSkills>().GetSkillLevel(PlayerSkills.Skill.christmasPower);

		// Spawns only when no spirit exists or when forced, so the onRoomChange subscription does
		// not stack companions on every room change.
		if(!christmassSpirit || force)
		christmassSpirit = GetComponent<MainGameLoop>().player.GetComponent<PlayerActiveSkills>().SpawnCompanion(christmasSpiritPref, true, quality, 5 + (quality * 2));
	}

	public bool AddBuff(Name name)
	{
		if(IsThisInThis(name,blockedBuffs))
			return false;

		// Runs before the duplicate check, so the tutorial hint can fire even when the buff is
		// already held.
		if(GetBuffPage(name))
			GetComponent<MainGameLoop>().tutorial.InitTut(Tutorial.EventName.FistBuff_Buffs,1f);

		for(int i = 0 ;i < buffs.Count; i++)
		{
			if(buffs[i] == name)
			{
				return false;
			}
		}

		// Icons and slots are children of the camera, so the camera is switched to its default
		// size during placement and its saved size is restored at the end.
		camera.GetComponent<CameraMovement>().SaveSize();
		camera.GetComponent<CameraMovement>().DefaultSize();
		buffs.Add(name);


		// lastPose only sets the spawn position, because Pleace later moves the icon onto its
		// slot. Example: for the first buff lineCounter is 0 and 0 < 1, so a new row starts 1.5
		// lower. The second and third buffs each add 1.5 to x. The fourth gives 3 < 4, which opens
		// the next row.
		if(lineCounter*3 < buffs.Count)
		{
			lineCounter++;
			lastPose = new Vector2(startVector.x,lastPose.y-3f/2f);
		}
		else
		{
			lastPose += new Vector2(3f/2f,0f);
		}

		GameObject body = Instantiate(iconPref, camera.transform.position + (Vector3)lastPose + new Vector3(0,0,1), Quaternion.identity);

		switch(name)
		{
			case Name.starving:
				GetComponent<MainGameLoop>().tutorial.InitTut(Tutorial.EventName.onSturving,0f);
				break;
			case Name.sleepy :
				GetComponent<MainGameLoop>().tutorial.InitTut(Tutorial.EventName.onSleepy,0f);
				break;
			case Name.sad :
				GetComponent<MainGameLoop>().tutorial.InitTut(Tutorial.EventName.onSad,0f);
				break;
			case Name.Tourette:
				GetComponent<MainGameLoop>().player.AddComponent<Tuorret>();
				break;
			case Name.likanotropizm :
				break;
			case Name.feerOfTheDark:
				GetComponent<MainGameLoop>().tutorial.HandleEvent(Tutorial.EventName.NightStart);
				break;
			case Name.ghostFollower:
				// The ghost spawns on a random square of the first neighbour of the player's
				// current room, and it is stored on the icon so DeBuff can destroy it.
				Square spawnSquare = GetComponent<MainGameLoop>().player.GetComponent<SquareMovement>().square.room.neighbours[0].GetRandomSquare();
				if(spawnSquare)
				{
					body.GetComponent<BuffIcon>().creature = spawnSquare.SpawnMonster(prefGhostFollower);
				}
				break;
			case Name.slowThinking:
				// Sets the game speed to 1.5×; DeBuff sets it back to 1.
				Time.timeScale = 1.5f;
				break;
			case Name.christmasSpirit:
				// Subscribes so a spirit respawns on room change if it is gone; DeBuff
				// unsubscribes.
				GetComponent<MainGameLoop>().player.GetComponent<PlayerNeeds>().onRoomChange+=ChristmasSpiritSpawn;
				ChristmasSpiritSpawn();
				break;

		}

		Pleace(body, buffs.Count-1);

		body.transform.parent = camera.transform;

		int index;
		// Returns 0 for an unregistered name, so such a buff takes the first entry's sprite, page
		// and strings.
		index = GetIndexOfName(name);

		body.GetComponent<SpriteRenderer>().sprite = sprites[index];
		body.GetComponent<BuffIcon>().myBuffPage = pages[index];

		BuffPage page = body.GetComponent<BuffIcon>().myBuffPage;

		if(page)
		{
			page.Activate();

			foreach(Buffs.Name n in page.blocks)
			{
				// Blocked names are added as a list, not a set, so each page that blocks a name
				// adds one entry and DeBuff removes one per page.
				blockedBuffs.Add(n);
			}

			foreach(BuffEventMod m in page.eventMods)
			{
				needs.eventMods.Add(m);
			}

			for(int i = 0; i < page.modsNames.Count; i++)
			{
				// The final false distinguishes applying from DeBuff's call, which passes the same
				// values with true.
				needs.AddModyficator(page.modsNames[i], page.modificators[i], page.modUpOrDown[i] ,false);

			}

		}

		body.GetComponent<BuffIcon>().eventName = events[index];
		body.GetComponent<BuffIcon>().sprite = sprites[index];
		body.GetComponent<BuffIcon>().spriteLight = spritesLight[index];
		body.GetComponent<BuffIcon>().name.Add(nameString[index]);

		bodys.Add(body);

		camera.GetComponent<CameraMovement>().RestoreSize();


		return true;
	}

	public void RemoveRandomSenityBuff(BuffPage.BuffType type)
	{
		print("removing buff");
		List<Name> choice = new List<Name>();
		for(int i = 0; i < bodys.Count; i++)
		{
			// The two nested conditions both must hold: the page's type matches and its state is
			// notPermanent.
			if(bodys[i].GetComponent<BuffIcon>().myBuffPage && bodys[i].GetComponent<BuffIcon>().myBuffPage.type == type)
			if(bodys[i].GetComponent<BuffIcon>().myBuffPage && bodys[i].GetComponent<BuffIcon>().myBuffPage.state == BuffPage.BuffState.notPermanent)
			{
				// Takes the name from buffs at the icon's index, which depends on buffs and bodys
				// being aligned.
				choice.Add(buffs[i]);
			}
		}

		print(choice.Count);
		if(choice.Count > 0)
			DeBuff(choice[UnityEngine.Random.Range(0,choice.Count)]);

	}

	public void AddRandomSenityBuff(BuffPage.BuffType type)
	{
		List<BuffPage> choice = new List<BuffPage>();
		for(int i = 0; i < buffs.Count; i++)
		{
			// Only pages whose state is not notPermanent are candidates. One of them is picked at
			// random and told to evoke the requested type.
			if(bodys[i].GetComponent<BuffIcon>().myBuffPage && bodys[i].GetComponent<BuffIcon>().myBuffPage.state != BuffPage.BuffState.notPermanent)
			{
				choice.Add(bodys[i].GetComponent<BuffIcon>().myBuffPage);
			}
		}

		if(choice.Count > 0)
			choice[UnityEngine.Random.Range(0,choice.Count)].Evoke(type);
		
	}



	private bool IsThisInThis(Name n1, List<Name> l2)
	{
		foreach(Name n in l2)
		{
			if(n1 == n)
			{
				return true;
			}
		}

		return false;
	}

	public void UpBuffs()
	{
		// Calls UpIt on the registered page of each held buff, from the end of the list to the
		// start, and skips buffs whose page entry is null.
		for(int i = buffs.Count - 1; i >= 0; i--)
		{
			int index = GetIndexOfName(buffs[i]);
			if(pages[index])
				pages[index].UpIt();
		}
	}

	public int GetIndexOfName(Name name)
	{
		for(int i = 0 ;i < names.Count; i++)
		{
			if(names[i] == name)
			{
				return i;
			}

		}

		return 0;
	}

	/// <summary>
	/// Checks both real and pseudo-buffs, so a pseudo-buff counts as held here even though AddBuff
	/// would still add it.
	/// </summary>
	public bool DoesItHasBuff(Name name)
	{
		for(int i = 0 ;i < buffs.Count; i++)
		{
			if(buffs[i] == name)
			{
				return true;
			}

		}

		for(int i = 0 ;i < sudobuffs.Count; i++)
		{
			if(sudobuffs[i] == name)
			{
				return true;
			}

		}

		return false;
	}

	public void DeBuff(Name name)
	{


		camera.GetComponent<CameraMovement>().SaveSize();
		camera.GetComponent<CameraMovement>().DefaultSize();

		bool ende = false;

		for(int i = 0 ;i < buffs.Count; i++)
		{
			if(buffs[i] == name)
			{
				switch(name)
				{
					case Name.Tourette:
						Destroy(GetComponent<MainGameLoop>().player.GetComponent<Tuorret>());
						break;
					case Name.feerOfTheDark:
						GetComponent<MainGameLoop>().tutorial.HandleEvent(Tutorial.EventName.DayStart);
						break;
					case Name.ghostFollower:
						Destroy(bodys[i].GetComponent<BuffIcon>().creature);
						break;
					case Name.slowThinking:
						Time.timeScale = 1f;
						break;
					case Name.christmasSpirit:
						GetComponent<MainGameLoop>().player.GetComponent<PlayerNeeds>().onRoomChange-=ChristmasSpiritSpawn;
						break;
				}

				// Moves every later icon one slot back before this one is removed, so the grid
				// stays packed from slot 0.
				if(i < buffs.Count -1)
				{
					for(int j = i+1; j < buffs.Count; j++)
					{
						Pleace(bodys[j],j-1);
					}
				}

				BuffPage page = bodys[i].GetComponent<BuffIcon>().myBuffPage;

				if(page)
				{

					foreach(Buffs.Name n in page.blocks)
					{
						blockedBuffs.Remove(n);
					}

					foreach(BuffEventMod m in page.eventMods)
					{
						needs.eventMods.Remove(m);
					}

					for(int j = 0; j < page.modsNames.Count; j++)
					{
						needs.AddModyficator(page.modsNames[j], page.modificators[j], page.modUpOrDown[j] ,true);
					}
				}

				// The name and the icon are removed at the same index to keep the two lists
				// aligned.
				buffs.RemoveAt(i);
				Destroy(bodys[i]);
				bodys.RemoveAt(i);
				ende = true;

				break;
			}
		}

		if(ende)
		{
			// Moves the spawn cursor back a row when the remaining count fits in one row fewer;
			// otherwise it steps left.
			if((lineCounter-1)*3 >= buffs.Count){
				lineCounter--;
				lastPose = new Vector2(startVector.x,lastPose.y+1f);
			}
			else{
				lastPose -= new Vector2(1f,0f);
			}
		}

		UpdateFrame();
		camera.GetComponent<CameraMovement>().RestoreSize();
	}

	private void Pleace(GameObject body, int index)
	{
		// The slot index must be below the 30 slots built in Start.
		body.transform.position = pleaceHolders[index].transform.position;
		UpdateFrame();
	}

	private void UpdateFrame()
	{
		frame.GetComponent<PleaceHolder>().CenterToPleaceHolder();
		// Moves the frame down 1.5 for each full row beyond the first, using integer division.
		// Example: 4 buffs gives (3)/3 = 1, so the offset is -1.5 - 1 - 0.1 = -2.6, while 1 to 3
		// buffs gives -1.1.
		frame.transform.position = frame.transform.position + new Vector3(0,-1.5f*((buffs.Count-1)/3) -1f) + new Vector3(0,-0.1f);
	}

	private void AddBuffsFromHolder()
	{
		for(int i = 0 ; i < buffsHolder.transform.childCount; i++)
		{
			BuffPage page = buffsHolder.transform.GetChild(i).GetComponent<BuffPage>();

			// Inactive children are skipped entirely, so they never get an index in the parallel
			// lists.
			if(page.gameObject.active)
			{
				names.Add(page.name);
				if(page.curse)
					curses.Add(page.name);
				switch(page.type)
				{
					case BuffPage.BuffType.negative:
						negativeBuffs.Add(page.name);
						break;
					case BuffPage.BuffType.possitive:
						positiveBuffs.Add(page.name);
						break ; 
					// Neutral buffs are listed as both negative and positive.
					case BuffPage.BuffType.neutral:
						negativeBuffs.Add(page.name);
						positiveBuffs.Add(page.name);
						break;
				}
				nameString.Add(page.nameS);
				sprites.Add(page.sprite);
				spritesLight.Add(page.spriteLight);
				pages.Add(page);
				// Every registered buff gets the same askWho event on its icon.
				events.Add(SingelEvent.Name.askWho);
			}
		}
	}

	// Use this for initialization
	void Start () 
	{
		hoverHold = Camera.main.GetComponent<HoverObjHolder>();
		needs = GetComponent<MainGameLoop>().player.GetComponent<PlayerNeeds>();
		positiveBuffs = new List<Name>();
		negativeBuffs = new List<Name>();
		evocableNegativeBuffs = new List<Name>();
		evocablePossitiveBuffs = new List<Name>();
		blockedBuffs = new List<Name>();
		curses = new List<Name>();
		pages = new List<BuffPage>();

		//page array in first lay
		for(int i = 0 ;i < names.Count; i++)
		{
			// Seeds one null page for each name already set on the component, so the parallel
			// lists stay aligned before the holder's pages are appended.
			pages.Add(null);
		}

		AddBuffsFromHolder();

		lineCounter = 0;
		lastPose = startVector;
		pleaceHolders = new List<GameObject>();
		
		for(int j = 0 ; j < 10; j++) // Linien
		{
			for(int i = 0 ; i < 3; i++) // Elemente
			{
				GameObject ding = new GameObject();
				// Builds 10 rows of 3 slots, 1.1 apart, one unit in front of the camera on z.
				// Example: slot 4 is row 1, column 1, at offset (1.1, -1.1) from starPoseHolder.
				ding.transform.position = (Vector3)(Vector2)starPoseHolder.transform.position + new Vector3(1.1f*i, -1.1f*j, camera.transform.position.z+1);
				ding.transform.parent = camera.transform;
				pleaceHolders.Add(ding);
			}
		}
		
		textsEditor = GameObject.Find("Text").GetComponent<Texts>();
		
	}

	private void UnlightAll(GameObject expection)
	{
		for(int i = 0; i < bodys.Count; i++)
		{
			// Returns every icon except the given one to its normal look.
			if(bodys[i] != expection)
				bodys[i].GetComponent<BuffIcon>().Normal();
		}
	}
	
	// Update is called once per frame
	void Update () 
	{

		// sheepsDeppresed serves as the "nothing queued" value: any other value is added once and
		// then reset to it.
		if(buffToAdd != Name.sheepsDeppresed)
		{
			AddBuff(buffToAdd);
			buffToAdd = Name.sheepsDeppresed;
		}

		// Hover highlighting is refreshed at most once per hoverDuration seconds instead of every
		// frame.
		if(hoverTimer < Time.time)
		{
			if(hoverHold.hover != null && hoverHold.hover.tag == "icon")
			{
				hoverHold.hover.GetComponent<BuffIcon>().Light();
				UnlightAll(hoverHold.hover);
			}
			else
			{
				for(int i = 0; i < bodys.Count; i++)
				{
					bodys[i].GetComponent<BuffIcon>().Normal();
				}
			}

			hoverTimer = Time.time + hoverDuration;
		}

		// A click shows a description only while the last event is skillDes and the hovered object
		// has a BuffIcon.
		if(Input.GetMouseButtonDown(0) && GetComponent<EventsHolder>().GetLastEvent() == SingelEvent.Name.skillDes)
		{
			if(hoverHold.hover && hoverHold.hover.GetComponent<BuffIcon>())
			{
				hoverHold.hover.GetComponent<BuffIcon>().ShowDescript();
			}
		}
	}
}
