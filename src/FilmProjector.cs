/*
 * Runs a film projector in steps: the first projectorSwitch call with film collected shows the
 * reel meshes and adds notes, and later calls light the beam and screen and start a slide
 * coroutine chosen by level. If the projector is already playing, or no film has been found, the
 * same call turns everything off and, once per projector, adds a hint note. The slide coroutines
 * are created once in Start and kept, and each swaps the texture on the Photo renderer under the
 * projector camera.
 */
using UnityEngine;
using System.Collections;

public class FilmProjector : MonoBehaviour 
{
	public AudioClip onSound;
	public AudioClip offSound;
	public AudioClip projectorSwitchSound;
	public AudioClip fitReelSound;
	
	public bool on;
	
	public Texture2D[] filmSlides;
	
	public Texture2D[] filmSlide01;
	
	public Texture2D[] filmSlide02;
	
	public Texture2D[] filmSlide03;
	
	
	protected IEnumerator randomFilmCoroutine;
	
	protected IEnumerator film01Coroutine;
	
	protected IEnumerator film02Coroutine;
	
	protected IEnumerator film03Coroutine;
	
	protected int randomFilmChoice;
	
	protected bool showOnce;
	
	protected bool fitReel;
	
	protected int filmNumber;
	
	// Use this for initialization
	void Start () 
	{
		// Reflects whether the AudioSource is already playing at start.
		on = transform.GetComponent<AudioSource>().isPlaying;
		// The beam, cone and screen stay hidden until the projector is switched on.
		transform.FindChild("Projector Spotlight").GetComponent<Light>().enabled = false;
		transform.FindChild("Projector Spotlight").FindChild("Cone").GetComponent<Renderer>().enabled = false;
		transform.parent.FindChild("Projector Screen").GetComponent<Renderer>().enabled = false;
		
		// The stored enumerators keep their position, so a coroutine that is stopped and started
		// again continues from where it stopped instead of from the first slide.
		randomFilmCoroutine = randomFilm();
		film01Coroutine = film01();
		film02Coroutine = film02();
		film03Coroutine = film03();

	
	}
	
	public void projectorSwitch(){
			// The projector sound decides on or off: while it plays, this call switches the
			// projector off.
			if(!transform.GetComponent<AudioSource>().isPlaying && (PlayerPrefs.GetInt("Level4Film") == 1 || PlayerPrefs.GetInt("Level5Film") == 1)){
					// fitReel is false on the first call, so that call only fits the reel; this
					// block runs from the second call on.
					if(fitReel){	
						transform.GetComponent<AudioSource>().Play();
						transform.GetComponent<Animation>().Play();
						transform.FindChild("Projector Spotlight").GetComponent<Light>().enabled = true;
						transform.FindChild("Projector Spotlight").GetComponentInChildren<ParticleSystem>().Play();
						transform.FindChild("Projector Spotlight").FindChild("Cone").GetComponent<Renderer>().enabled = true;
						transform.parent.FindChild("Projector Screen").GetComponent<Renderer>().enabled = true;
						AudioSource.PlayClipAtPoint(onSound, transform.position);
						// Level 5 plays the first film and level 6 the second; other levels light
						// the screen without starting any slides.
						if(PlayerPrefs.GetInt("Level") == 5){
							StartCoroutine(film01Coroutine);
						}
						if(PlayerPrefs.GetInt("Level") == 6){
							StartCoroutine(film02Coroutine);
						}
					}
					if(!fitReel){
						AudioSource.PlayClipAtPoint(fitReelSound, transform.position);
						foreach(Transform child in transform.FindChild("Reel 01").transform){
							child.GetComponent<Renderer>().enabled = true;
						}	
						foreach(Transform child in transform.FindChild("Reel 02").transform){
							child.GetComponent<Renderer>().enabled = true;
						}
						foreach(Transform child in transform.FindChild("Mesh").FindChild("Film Group").transform){
							child.GetComponent<Renderer>().enabled = true;
						}
					GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("The film seems to fit perfectly...");
					GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("I should turn it on to view it");
					fitReel = true;
					}else{
						return;
					}
			}else{
				if(PlayerPrefs.GetInt("Level") == 3 || PlayerPrefs.GetInt("Level") == 4){
					// showOnce is shared by every hint branch, so at most one hint is shown per
					// projector.
					if(!showOnce){
						showOnce = true;
						GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("Looks like a film projector...");
						GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("If only I had some film to view...");
					}
				}
				if(PlayerPrefs.GetInt("Level4Film") == 0 && PlayerPrefs.GetInt("Level") == 5){
					if(!showOnce){
						showOnce = true;
						GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("I don't have any film to view...");
						GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("I should keep an eye out for some");
					}
				}
				if(PlayerPrefs.GetInt("Level5Film") == 0 && PlayerPrefs.GetInt("Level") == 6){
					if(!showOnce){
						showOnce = true;
						GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("There must be some film lying around...");
						GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("I need to look harder");
					}
				}
				if(PlayerPrefs.GetInt("Level6Film") == 0 && PlayerPrefs.GetInt("Level") == 7){
					if(!showOnce){
						showOnce = true;
						GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("I don't have any film on me to view...");
					}
				}
				// These off steps also run when only a hint was shown, so the off sound plays then
				// too.
				transform.GetComponent<AudioSource>().Pause();
				transform.GetComponent<Animation>().Stop();
				// Pauses the stored film coroutines; both filmNumber and the enumerators'
				// positions are kept.
				StopCoroutine(film01Coroutine);
				StopCoroutine(film02Coroutine);
				transform.FindChild("Projector Spotlight").GetComponent<Light>().enabled = false;
				transform.FindChild("Projector Spotlight").GetComponentInChildren<ParticleSystem>().Clear();
				transform.FindChild("Projector Spotlight").GetComponentInChildren<ParticleSystem>().Stop();
				transform.FindChild("Projector Spotlight").FindChild("Cone").GetComponent<Renderer>().enabled = false;
				transform.parent.FindChild("Projector Screen").GetComponent<Renderer>().enabled = false;
				AudioSource.PlayClipAtPoint(offSound, transform.position);
				return;
			}

	}
	
	/// <summary>
	/// Shows a random slide from filmSlides every 5 seconds with a click, without ending.
	/// </summary>
	IEnumerator randomFilm(){

		while(true)
		{
		transform.FindChild("Projector Spotlight").GetComponent<AudioSource>().PlayOneShot(projectorSwitchSound);
		transform.parent.FindChild("Projector Camera").FindChild("Photo").GetComponent<Renderer>().material.mainTexture = filmSlides[Random.Range(0, filmSlides.Length)];
		yield return new WaitForSeconds(5.0f);
		}
	}
	
	
	/// <summary>
	/// Records the level 5 scare, enables the elevator door collider, then shows filmSlide01 at 5
	/// seconds per slide. E.g. 3 slides take 15 seconds and play 3 clicks, after which the
	/// coroutine ends and starting it again shows nothing new.
	/// </summary>
	IEnumerator film01(){
		
			PlayerPrefs.SetInt("Level5Scare", 1);
			GameObject.Find("Elevator Door").transform.GetComponent<Collider>().enabled = true;
			yield return new WaitForSeconds(0.0f);

		while(filmNumber < filmSlide01.Length)
		{
			transform.parent.FindChild("Projector Camera").FindChild("Photo").GetComponent<Renderer>().material.mainTexture = filmSlide01[filmNumber];
			yield return new WaitForSeconds(5.0f);
			filmNumber++;
			AudioSource.PlayClipAtPoint(projectorSwitchSound, transform.position);
		}
	}
	
	/// <summary>
	/// Same setup for level 6; the loop re-applies filmSlide02 at the shared filmNumber index and
	/// clicks every 5 seconds, without ending.
	/// </summary>
	IEnumerator film02(){
		
			PlayerPrefs.SetInt("Level6Scare", 1);
			GameObject.Find("Elevator Door").transform.GetComponent<Collider>().enabled = true;
			yield return new WaitForSeconds(0.0f);

		while(true)
		{
			transform.parent.FindChild("Projector Camera").FindChild("Photo").GetComponent<Renderer>().material.mainTexture = filmSlide02[filmNumber];
			yield return new WaitForSeconds(5.0f);
			AudioSource.PlayClipAtPoint(projectorSwitchSound, transform.position);
		}
	}
	
	
	
	/// <summary>
	/// Replaces the slide with a random one from filmSlide03 every 0.01 seconds, which is about
	/// once per frame.
	/// </summary>
	IEnumerator film03(){
		
		while(true)
		{
		transform.parent.FindChild("Projector Camera").FindChild("Photo").GetComponent<Renderer>().material.mainTexture = filmSlide03[Random.Range(0, filmSlide03.Length)];
		yield return new WaitForSeconds(0.01f);
		}
	}
	
	/// <summary>
	/// Activates every child of House, then records the level 5 scare and enables the elevator door
	/// collider.
	/// </summary>
	IEnumerator Level05FilmCoroutine(){
		
		transform.FindChild("Projector Spotlight").GetComponent<AudioSource>().PlayOneShot(projectorSwitchSound);
		foreach(Transform child in GameObject.Find("House").transform){
			child.gameObject.SetActive(true);
		}
		
		PlayerPrefs.SetInt("Level5Scare", 1);
		GameObject.Find("Elevator Door").transform.GetComponent<Collider>().enabled = true;
		yield return new WaitForSeconds(0.0f);
		
	}
	
	/// <summary>
	/// Same as the level 5 version, for the Ghost Hallway children and the level 6 scare.
	/// </summary>
	IEnumerator Level06FilmCoroutine(){
		
		transform.FindChild("Projector Spotlight").GetComponent<AudioSource>().PlayOneShot(projectorSwitchSound);
		foreach(Transform child in GameObject.Find("Ghost Hallway").transform){
			child.gameObject.SetActive(true);
		}
		
		PlayerPrefs.SetInt("Level6Scare", 1);
		GameObject.Find("Elevator Door").transform.GetComponent<Collider>().enabled = true;
		yield return new WaitForSeconds(0.0f);
		
	}
}
