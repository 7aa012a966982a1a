using UnityEngine;

public class Buttons : MonoBehaviour
{
 
	// Position and size
	public int x = 10;
	public int y = 150;
	public int w = 220;
	public int h = 130;

	public int fontSize = 80;
	private GUIStyle customBox; // GUI Skin Style
	private GUIStyle customButton; // GUI Skin Style
	private Rect container; // Box Container

	/// <summary>
	/// OnGUI can run several times per frame, so the styles are rebuilt each call. The buttons sit
	/// at fixed offsets 30 and 80 px inside the box.
	/// </summary>
	void OnGUI ()
	{
		// Fetch Box (Style)
		customBox = new GUIStyle("box");
		// Set font size
		customBox.fontSize = fontSize;
 
		// Create Main Container
		GUI.Box (container = new Rect (x, y, w, h),"Menu", customBox);

		// Fetch Button (Style)
		customButton = new GUIStyle("button");
		// Set font size
		customButton.fontSize = fontSize;
 
		// Button 1
		if (GUI.Button (new Rect (container.x + 10,container.y + 30,200,40), "Start", customButton))
		{
      
		}

		// Button 2
		if (GUI.Button (new Rect (container.x + 10,container.y + 80,200,40), "Options", customButton))
		{
 
		}
	}
}
