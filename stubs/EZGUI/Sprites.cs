// Stand-in for EZ GUI's sprites (ManualSprite, SpriteText): each keeps the colour and text it is given and draws nothing.
using UnityEngine;

public class SpriteRoot : MonoBehaviour
{
	public Color color = Color.white;

	public void SetColor(Color c) { color = c; }

	public void SetColor(float alpha) { color.a = alpha; }
}

public class ManualSprite : SpriteRoot { }

public class SpriteText : SpriteRoot
{
	public string Text = string.Empty;
}
