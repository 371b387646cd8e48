// Stand-in for SuperTextMesh: a label whose text keeps its markup as it is. Nothing is drawn.
public class SuperTextMesh : UnityEngine.MonoBehaviour
{
	public string Text = "";
}
