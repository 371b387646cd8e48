// Stand-in for Unity's UI (UnityEngine.UI): labels and images with a colour, buttons, the slider and the
// toggle. onValueChanged is called when the value changes, as the scene wires it. Nothing is drawn.
using System;

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
	}

	public class Button : MonoBehaviour
	{
		public bool interactable = true;
	}

	public class Slider : MonoBehaviour
	{
		float current;
		public Action<float> onValueChanged;

		public float value {
			get { return current; }
			set {
				if (current != value) {
					current = value;
					onValueChanged?.Invoke(value);
				}
			}
		}
	}

	public class Toggle : MonoBehaviour
	{
		bool on;
		public Action<bool> onValueChanged;

		public bool isOn {
			get { return on; }
			set {
				if (on != value) {
					on = value;
					onValueChanged?.Invoke(value);
				}
			}
		}
	}
}
