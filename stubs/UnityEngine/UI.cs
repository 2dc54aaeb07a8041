// Stand-in for Unity's UI package: the Text element that QueryDisplay and TextDisplay write to.
namespace UnityEngine.UI {

	public class Text : Behaviour {
		Material ownMaterial;

		public string text = "";

		public Material material { get { return ownMaterial ?? (ownMaterial = new Material()); } }
	}
}
