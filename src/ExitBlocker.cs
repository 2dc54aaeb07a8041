/*
 * When ThePlayer02 enters, this checks the saved Level and that level's scare flag. If the floor's
 * task is not yet done, it adds a hint to QueryDisplay.foundNotes and disables the Elevator Door
 * collider. BlockerTrigger, and BlockerTrigger02 for level 4's second hint, stop this instance
 * from adding a hint twice.
 */
using UnityEngine;

public class ExitBlocker : MonoBehaviour {

	public bool BlockerTrigger;
		public bool BlockerTrigger02;
	
	
	void OnTriggerEnter(Collider other) {
		
		// Because of the else-if chain, only the block for the current saved Level is evaluated. A
		// level whose scare flag is not 0 adds nothing.
		if (PlayerPrefs.GetInt("Level") == 2 && PlayerPrefs.GetInt("Level2Scare") == 0)
		{
			if (other.transform.name == "ThePlayer02" && !GameObject.Find("GirlRun Trigger").GetComponent<GirlRun>().girlRunTrigger && BlockerTrigger == false)
			{
			BlockerTrigger = true;
			GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("What is in Room 313 I wonder...");
			GameObject.Find("Elevator Door").transform.GetComponent<Collider>().enabled = false;
			}
		}
		
		else if (PlayerPrefs.GetInt("Level") == 3 && PlayerPrefs.GetInt("Level3Scare") == 0)
		{
			if (other.transform.name == "ThePlayer02" && GameObject.Find("Ritual Trigger").GetComponent<RitualTrigger>().showOnce == false && BlockerTrigger == false)
			{
			BlockerTrigger = true;
			GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("I should check out Room 304 before I go down...");
			GameObject.Find("Elevator Door").transform.GetComponent<Collider>().enabled = false;
			}
		}
					
		else if (PlayerPrefs.GetInt("Level") == 4 && PlayerPrefs.GetInt("Level4Scare") == 0)
		{
			if (other.transform.name == "ThePlayer02" && GameObject.Find("Ghost Trigger").GetComponent<GhostSkullTrigger>().ghostSkullTrigger == false && BlockerTrigger == false)
			{
			BlockerTrigger = true;
			GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("I still have the key to Room 311...");
			GameObject.Find("Elevator Door").transform.GetComponent<Collider>().enabled = false;
			}
						
			// Level 4 has two stages: before the ghost skull trigger fires, and after it while
			// PowerSwitch's power is off. Example: ghostSkullTrigger true, powerOn false and
			// BlockerTrigger02 false add two notes and set BlockerTrigger02.
			if (other.transform.name == "ThePlayer02" && GameObject.Find("Ghost Trigger").GetComponent<GhostSkullTrigger>().ghostSkullTrigger == true && BlockerTrigger02 == false && GameObject.Find("PowerSwitch").GetComponent<StaffPower>().powerOn == false)
			{
			BlockerTrigger02 = true;
			GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("I need to restore power on this floor...");
			GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("Where's the Staff Room?");
			GameObject.Find("Elevator Door").transform.GetComponent<Collider>().enabled = false;
			}
		}
		
		else if (PlayerPrefs.GetInt("Level") == 5 && PlayerPrefs.GetInt("Level4Film") == 1 && PlayerPrefs.GetInt("Level5Scare") == 0)
		{
			// Level 5 requires Level4Film to be 1 before its block is entered, and level 6
			// likewise checks Level5Film.
			if (other.transform.name == "ThePlayer02" && BlockerTrigger == false)
			{
			BlockerTrigger = true;
			GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("I haven't viewed the film yet...");
			GameObject.Find("Elevator Door").transform.GetComponent<Collider>().enabled = false;
			}
		}
		
		else if (PlayerPrefs.GetInt("Level") == 6 && PlayerPrefs.GetInt("Level5Film") == 1 && PlayerPrefs.GetInt("Level6Scare") == 0)
		{
			if (other.transform.name == "ThePlayer02" && BlockerTrigger == false)
			{
			BlockerTrigger = true;
			GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("I should view this second film...");
			GameObject.Find("Elevator Door").transform.GetComponent<Collider>().enabled = false;
			}
		}
	}
}
