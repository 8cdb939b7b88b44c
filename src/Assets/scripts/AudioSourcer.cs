/*
 * Plays sounds taken from a SoundBoard found on the scene object "orange", with public flags
 * choosing when each sound fires. Play(index) copies the board's volume and clip for that index
 * into the AudioSource and plays it at a random pitch. For damage and destruction, nothing plays
 * locally: the board's sounder prefab is spawned at this position, and its start index is set to
 * the chosen sound.
 */
using UnityEngine;

public class AudioSourcer : MonoBehaviour {
	public bool playOnStart;
	public int soundsBoardIndexStart;

	public bool playOnDestroy;
	public int soundsBoardIndexDestory;

	public bool playOnRagular;
	public int regularSound;
	public float regularVolume;

	public bool playOnDamaged;
	public int demageSound;

	private SoundBoard soundsBoard;

	private void AudioSourcePlay(){
		// Pitch is drawn between 0.7 and 1, so repeated sounds vary slightly.
		GetComponent<AudioSource> ().pitch = Random.Range (0.7f, 1);
		GetComponent<AudioSource> ().Play ();
	}

	public void Play(int index){
		// Without a board, the AudioSource plays whatever clip and volume it already has.
		if(soundsBoard){
			GetComponent<AudioSource> ().volume = soundsBoard.volume[index];
			GetComponent<AudioSource> ().clip = soundsBoard.GetClip (index);
		}
		AudioSourcePlay ();
	}

	public void Play(){
		if (playOnRagular) {
			GetComponent<AudioSource> ().volume = soundsBoard.volume[regularSound];
			GetComponent<AudioSource> ().clip = soundsBoard.GetClip (regularSound);
			AudioSourcePlay ();
		}
	}

	public void PlayDamage(){
		if (playOnDamaged) {
			// The index is assigned right after Instantiate, before the new object's Start reads
			// it as its start sound.
			GameObject s = Instantiate(soundsBoard.sounder, transform.position, Quaternion.identity);
			s.GetComponent<AudioSourcer>().soundsBoardIndexStart = demageSound;
		}
	}

	// Use this for initialization
	void Start () {
		GameObject orange = GameObject.Find ("orange");
		if (orange) {
			soundsBoard = orange.GetComponent<SoundBoard>();
		}
		if(playOnStart){
			Play(soundsBoardIndexStart);
		}
	}

	void OnDestroy() {
		if(playOnDestroy){
			// Spawning a separate object lets the sound outlive this destroyed object.
			GameObject s = Instantiate(soundsBoard.sounder, transform.position, Quaternion.identity);
			s.GetComponent<AudioSourcer>().soundsBoardIndexStart = soundsBoardIndexDestory;
		}
	}
}
