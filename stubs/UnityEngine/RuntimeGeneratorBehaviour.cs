// Stand-in for the level generator package's RuntimeGeneratorBehaviour: it holds the generator
// object that LevelGeneratorSelect picks; no level is generated.
using UnityEngine;

public class RuntimeGeneratorBehaviour : MonoBehaviour {
	public GameObject levelGenerator;
}
