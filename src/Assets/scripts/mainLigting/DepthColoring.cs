/*
 * Recolours a sprite by height, distance to the player and time of day to simulate lighting, fog
 * and glitches. Start registers the component with DepthColoringHolder on "orange", reads the map
 * height, and stores how far the sprite's colour is from white. Start destroys the object if
 * "orange" is missing, or if it is non-movable and sits at block (0,0). While a player exists,
 * Update calls UpdateIt, which throttles recolouring of nearby movable sprites and calls UpIt.
 * UpIt computes shadeValue and applies the current Action. Glitch and Blink switch to the glitch
 * action until its timer runs out or UnGlitch restores the action saved in Start.
 */
using UnityEngine;
public class DepthColoring : MonoBehaviour {
	public bool smoothAppearOff;
	public bool unenableOnStart;
	public bool inviniteGlitch;
	public float extraRed;
	public float extraDarkShader;
	public bool needToBeTriggered;
	public bool fogOfWar;
	public float durationSpeed;
	/// <summary>
	/// When true, the glitch uses the fixed glitchColor; otherwise it adds random jitter on every
	/// update.
	/// </summary>
	bool staticGlitch;
	Color glitchColor;
	public Color extraColor;
	public Action action;
	Action baseAction;
	public enum Action{fadeDark, glitch, tuinVisible}
	public bool movable;
	GameObject orange;
	DayTimeCounter dayTimeCounter;
	/// <summary>
	/// Map height minus 6. ResetIt recomputes it.
	/// </summary>
	float lenghtY;
	public Color baseColor;
	float shadeValueDay;
	float shadeValueNight;
	float  shadeValue;
	public GameObject body;
	GameObject player;
	GameObject camera;
	public DepthColoring grassBellowColoring;
	float nextColoringTimer;
	/// <summary>
	/// Subtracted from the shade, and alpha is 1 - startUpShader. At 1.5 the sprite starts dark and
	/// invisible, then fades in as the value falls.
	/// </summary>
	public float startUpShader;
	public float startUpShaderSpeed;
	float glitchTimer;
	public float extraDark;
	public bool door;
	// Use this for initialization
	void Start () {
		extraRed = 0.5f;
		baseAction = action;
		if (!smoothAppearOff)
			startUpShader = 1.5f;
		startUpShaderSpeed = 2.5f;
		orange = GameObject.Find ("orange");
		if (!orange) {
			Destroy (gameObject);
			return;
		}
		orange.GetComponent<DepthColoringHolder> ().dc.Add (this);
		dayTimeCounter = orange.GetComponent<DayTimeCounter> ();
	
		camera = GameObject.Find ("Main Camera");
		player = GameObject.Find ("player");
		lenghtY = -6 + orange.GetComponent<MapHolder> ().GetMapSize ().y;
		// Stores white minus the sprite colour. A colour of (0.8,0.6,1,1) gives (0.2,0.4,0,0), and
		// later colours subtract it so that white reproduces the original.
		baseColor = -1 * ((GetComponent<SpriteRenderer> ().color - new Color (1, 1, 1, 1)));
	
	
		if (!movable) {
			MapHolder.Block block = GameObject.Find ("orange").GetComponent<MapHolder> ().GetBlockNearPosition (transform.position);
			if (block.x == 0 && block.y == 0)
				Destroy (gameObject);
		}
		if(!needToBeTriggered)
			UpIt ();
		if (unenableOnStart) {
			GetComponent<SpriteRenderer> ().enabled = false;
			enabled = false;
		}
	}
	public void Trigger()
	{
		needToBeTriggered = false;
	}
	public void ResetIt()
	{
		lenghtY = -6 + orange.GetComponent<MapHolder> ().GetMapSize ().y;
	}
	public void Glitch(float duration)
	{
		action = Action.glitch;
		glitchTimer = Time.time + duration;
		durationSpeed = Random.Range (0f, 3f);
		// The glitch is static with chance 1 in 3.
		staticGlitch = Random.Range(0,3)<1;
		// Gives a random tint in [-0.25, 0.25] per channel. Alpha is 0 so that only the colour
		// shifts.
		glitchColor = new Color (Random.Range(-1f,1f), Random.Range(-1f,1f),Random.Range(-1f,1f),0)/4;
	}
	public void Blink(Color color)
	{
		action = Action.glitch;
		durationSpeed = 0.2f;
		staticGlitch = true;
		glitchColor = color*new Color (1,1,1,0);
	}
	public void UnGlitch()
	{
		durationSpeed = 0;
		action = baseAction;
		try{
		GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 1) - baseColor;
		}catch{}
	}
	public void SmoothApear()
	{
		startUpShader = 1f;
	}
	void UpIt()
	{
		if(movable && player){
			
			float distance = Vector2.Distance (player.transform.position, transform.position);
			shadeValueDay =
				((transform.position.y - player.transform.position.y/2 + 5)/1.7f+ lenghtY)/ 
				(9.5f + lenghtY );
		// Shade falls with distance relative to the light range, plus up to 7 extra units as the
		// counter drops. With range 5, counter 100 and distance 2, the shade is 1 - 2/5 = 0.6.
		shadeValueNight = 
			1-(distance
					/
					(orange.GetComponent<Properties>().GetLightRange() 
					+ 7f * (100f - dayTimeCounter.counter) / 100f)) ;
			// Blends the two shades by the counter: at 100 the result is purely distance-based,
			// and at 0 it is (dy + 20) * 0.025 from the height difference.
			shadeValueNight = (dayTimeCounter.counter*shadeValueNight + (100-dayTimeCounter.counter)*((transform.position.y - player.transform.position.y +20)*0.025f))/100;
			float actionShade = shadeValueNight - extraDarkShader;
			// Moves startUpShader toward 0 when the speed is positive, and toward 1.5 when it is
			// negative.
			if (startUpShader > 0 && startUpShaderSpeed > 0 || startUpShader < 1.5f && startUpShaderSpeed < 0)		
				startUpShader -= Time.deltaTime*startUpShaderSpeed;
			actionShade -= startUpShader;
			// With fog of war the shade can only rise, so revealed areas stay lit.
			if ((fogOfWar && actionShade > shadeValue) || !fogOfWar) {
				shadeValue = actionShade;}
		}
		else if(grassBellowColoring)
			shadeValue = grassBellowColoring.shadeValue;
		else
			Destroy (gameObject);
		switch (action)
		{
		case Action.fadeDark:
			FadeDarkAction ();
			break;
		
		case Action.tuinVisible:
			// The sprite is visible only after counter 50 while the depressed buff is active;
			// otherwise it is fully transparent.
			if (dayTimeCounter.counter > 50 && orange.GetComponent<Buffs> ().DoesItHasBuff (Buffs.Name.depressed))
				GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 0.7f - shadeValue) - baseColor;
			else
				GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 0);
			break;
		case Action.glitch:
			FadeDarkAction ();
			if (staticGlitch)
				GetComponent<SpriteRenderer> ().color = glitchColor + new Color (0, 0, 0, 1);
			else
				GetComponent<SpriteRenderer> ().color +=
						new Color (Random.Range (-1f, 1f),
						Random.Range (-1f, 1f),
						Random.Range (-1f, 1f), 0) / 4; 
			// When a timed glitch ends, it also resets the global Time.timeScale to 1.
			if (glitchTimer < Time.time && !inviniteGlitch) {
				Time.timeScale = 1;
				action = Action.fadeDark;
				durationSpeed = 0;
			}
			break;
		}
	}
	void FadeDarkAction()
	{
		extraRed = orange.GetComponent<Hunger> ().redShader;
		shadeValue -= extraDark;
		// The value read from Hunger is overwritten: it becomes 0.5 when starving and 0 otherwise.
		if(orange.GetComponent<Buffs>().DoesItHasBuff(Buffs.Name.starving))
		{
			extraRed = 0.5f;}else {extraRed = 0;}

		// The day tint at counter 100 is (0.3,0,1)/4, and at counter 0 it is (1.3,1,0)/4. The red
		// term adds to red and subtracts from green and blue.
		GetComponent<SpriteRenderer> ().color = new Color (shadeValue, shadeValue, shadeValue, Mathf.Clamp(1-startUpShader,0,1)) - baseColor + 
			new Color ((130f - dayTimeCounter.counter) / 100f, (100f-dayTimeCounter.counter)/100, dayTimeCounter.counter/100, 0)/4 +
			new Color (extraRed/3,-extraRed/3, -extraRed/3, 0)+ orange.GetComponent<DepthColoringHolder>().glitchColoring + extraColor;
	}
	/// <summary>
	/// The argument is replaced by the field after UpIt runs, and the current alpha is kept.
	/// </summary>
	public void FadeDarkAction(float shadeValue)
	{
		UpIt ();
		shadeValue = this.shadeValue;
		GetComponent<SpriteRenderer> ().color = new Color (shadeValue, shadeValue, shadeValue, GetComponent<SpriteRenderer> ().color.a) - baseColor + 
			new Color ((130f - dayTimeCounter.counter) / 100f, (100f-dayTimeCounter.counter)/100, dayTimeCounter.counter/100, 0)/4 +
			new Color (extraRed/3,-extraRed/3, -extraRed/3, 0)+ orange.GetComponent<DepthColoringHolder>().glitchColoring;
	}
	public void UpdateIt()
	{
		if (camera) {
			// Door overlays turn themselves off once the parent Square is no longer a door.
			if(door && transform.parent.GetComponent<Square>().type != Square.Type.door){
				enabled = false;
			}
			if (movable && !needToBeTriggered) {
					if ( nextColoringTimer < Time.time) {
				float distanceX = Mathf.Abs (camera.transform.position.x - transform.position.x);
				float distanceY = Mathf.Abs (camera.transform.position.y - transform.position.y);
				// Recolouring happens only within 30 units horizontally and 20 vertically of the
				// camera, and the next check comes after 0.1 - startUpShader + durationSpeed
				// seconds. Sprites farther away are blackened, hidden and checked again after 0.5
				// s.
				if (distanceX < 30 && distanceY < 20) {
					GetComponent<SpriteRenderer> ().enabled = true;
					nextColoringTimer = Time.time + 0.1f - startUpShader + durationSpeed;
					UpIt ();
				} else {
						GetComponent<SpriteRenderer> ().color = Color.black;
					GetComponent<SpriteRenderer> ().enabled = false;
					nextColoringTimer = Time.time + 0.5f;
				}
				}}
		}
	}
	// Update is called once per frame
	void Update () {
		if (player) {
			UpdateIt ();
		}
	}
}
