// Stand-in for 2D Toolkit's tk2dTextMesh: keeps its text and colour, draws nothing.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	public string text = string.Empty;
	public Color color = Color.white;
}
